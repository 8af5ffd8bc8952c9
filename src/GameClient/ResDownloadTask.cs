/*
 * Describes one file download: source URL, target path, expected CRC32 and size, plus the bytes
 * and save result that ResDownloader fills in.
 */
using SLua;

namespace GameClient
{
    [DoNotToLua]
    public class ResDownloadTask
    {
        public string _bundleName;
        public string _filePath;
        public string _url;
        public ulong _crc32;
        public int _fileSize;
        public int _priority;
        public bool _isDownloading;
        public int _tag = 0;
        public byte[] _data;
        public bool _result;
    }
}
