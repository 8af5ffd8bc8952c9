/*
 * Unity download handler that copies each received chunk into a memory stream presized to the
 * expected file size. It keeps a running CRC32 over all chunks and reports each chunk's length
 * with the task tag through an optional callback. ResDownloader compares GetCrc with the expected
 * checksum and takes GetDownloadData only when they match. Progress is bytes received over
 * Content-Length, and 0 until that length arrives.
 */
using SLua;
using System;
using System.IO;
using UnityEngine.Networking;

namespace GameClient
{
    [DoNotToLua]
    public class ResDownloadHandler : DownloadHandlerScript
    {
        private Action<int, int> _receiveCallback;
        private int _receiveLength = 0;
        private int _expectLength = -1;
        private bool _isCanceled = false;
        /// <summary>
        /// Seed passed to GameTool.GetCRC32 for the first chunk; every later chunk continues from
        /// the previous result.
        /// </summary>
        private ulong _crc = 0xffffffff;
        private MemoryStream _receiveBuffer;
        private int _tag = 0;

        public ResDownloadHandler(byte[] buffer, int fileSize, int tag) : base(buffer)
        {
            _tag = tag;
            _receiveBuffer = new MemoryStream(fileSize);
        }

        ~ResDownloadHandler()
        {
            if (_receiveBuffer != null)
            {
                _receiveBuffer.Close();
                _receiveBuffer.Dispose();
                _receiveBuffer = null;
            }
        }

        public ulong GetCrc()
        {
            return _crc;
        }

        public byte[] GetDownloadData()
        {
            return _receiveBuffer.ToArray();
        }

        protected override bool ReceiveData(byte[] data, int dataLength)
        {
            // Returning false tells Unity to abort the request.
            if (data == null || data.Length <= 0)
            {
                return false;
            }

            _receiveLength += dataLength;

            _receiveBuffer.Write(data, 0, dataLength);

            if (_receiveCallback != null)
            {
                _receiveCallback(dataLength, _tag);
            }
            // Chunks are folded into the checksum in arrival order, so the final value covers the
            // whole body.
            _crc = GameTool.GetCRC32(data, dataLength, _crc);

            return true;
        }

        protected override float GetProgress()
        {
            if (_expectLength < 0)
            {
                return 0f;
            }

            // 25,000 bytes received of 100,000 expected gives 0.25.
            return (float)_receiveLength / (float)_expectLength;
        }

        protected override void CompleteContent()
        {

        }

        protected override void ReceiveContentLength(int contentLength)
        {
            _expectLength = contentLength;
        }

        public void Cancel()
        {
            _isCanceled = true;
        }

        public void RegisterReceiveDataCallback(Action<int, int> callback)
        {
            _receiveCallback = callback;
        }
    }
}
