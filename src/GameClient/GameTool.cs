using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace GameClient
{
    public static class GameTool
    {
        private static readonly uint[] _crcTable = new uint[256];

        static GameTool()
        {
            for (uint i = 0; i < 256; ++i)
            {
                uint c = i;
                for (int k = 0; k < 8; ++k)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                _crcTable[i] = c;
            }
        }

        /// <summary>
        /// The key appended to signed HTTP tickets, from the client config's HttpSecretKey.
        /// </summary>
        public static string HttpSecretKey
        {
            get { return GameConfig.GetClientConfig("HttpSecretKey", string.Empty); }
        }

        /// <summary>
        /// Unix time in seconds.
        /// </summary>
        public static long GetTimeStamp()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Lower-case hex MD5 of the UTF-8 text.
        /// </summary>
        public static string GetMD5(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
            }
        }

        /// <summary>
        /// CRC-32 (IEEE) register over the first length bytes, carried on from crc without a final
        /// inversion, so chunks chain from 0xffffffff; the standard CRC-32 of the whole is the
        /// result xor 0xffffffff.
        /// </summary>
        public static ulong GetCRC32(byte[] data, int length, ulong crc)
        {
            uint c = (uint)crc;
            for (int i = 0; i < length; ++i)
            {
                c = _crcTable[(c ^ data[i]) & 0xff] ^ (c >> 8);
            }
            return c;
        }

        /// <summary>
        /// The script bundle's decryption is not part of this program, so the data passes
        /// unchanged.
        /// </summary>
        public static void DecryptData(byte[] data, uint length, uint seed)
        {
        }

        /// <summary>
        /// Calls a method of the Android activity; elsewhere nothing is called.
        /// </summary>
        public static void CallAndroidFunc(string funcName, params object[] args)
        {
#if UNITY_ANDROID
            GetActivity().Call(funcName, args);
#endif
        }

        /// <summary>
        /// Calls a method of the Android activity for its result; elsewhere returns default.
        /// </summary>
        public static T CallAndroidFunc<T>(string funcName, params object[] args)
        {
#if UNITY_ANDROID
            return GetActivity().Call<T>(funcName, args);
#else
            return default(T);
#endif
        }

#if UNITY_ANDROID
        private static AndroidJavaObject GetActivity()
        {
            using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                return player.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
#endif
    }
}
