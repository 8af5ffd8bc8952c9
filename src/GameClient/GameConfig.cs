using System.Collections.Generic;
using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// Client config: a flat JSON object in StreamingAssets/config.json, read once by Init and
    /// changed only in memory. Server config: the keys of the server-info reply.
    /// </summary>
    public static class GameConfig
    {
        private const string ClientConfigFile = "config.json";

        public static Font DefaultFont;
        public static Sprite DefaultSprite;
        public static RuntimeAnimatorController DefaultAnimatorController;

        private static Dictionary<string, string> _clientConfig = new Dictionary<string, string>();
        private static Dictionary<string, string> _serverConfig = new Dictionary<string, string>();

        /// <summary>
        /// A missing or unreadable file only logs, and every key then gives its default.
        /// </summary>
        public static void Init()
        {
            _clientConfig = new Dictionary<string, string>();
            byte[] data = FileUtils.GetFileData(FileUtils.CombinePath(Application.streamingAssetsPath, ClientConfigFile));
            if (data == null || !JsonConverter.ParseJson(data, ref _clientConfig))
            {
                Debug.LogError("GameConfig: Load Client Config Error!");
            }
        }

        public static string GetClientConfig(string key, string defaultValue)
        {
            string value;
            return _clientConfig.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// "true"/"false" in any case; anything else gives the default.
        /// </summary>
        public static bool GetClientConfigBool(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(GetClientConfig(key, null), out value) ? value : defaultValue;
        }

        public static int GetClientConfigInt(string key, int defaultValue)
        {
            int value;
            return int.TryParse(GetClientConfig(key, null), out value) ? value : defaultValue;
        }

        public static void SetClientConfig(string key, string value)
        {
            _clientConfig[key] = value;
        }

        /// <summary>
        /// The game manager's server-info URL, the client config's RootUrl.
        /// </summary>
        public static string GetRootUrl()
        {
            return GetClientConfig("RootUrl", string.Empty);
        }

        public static void ClearServerConfig()
        {
            _serverConfig.Clear();
        }

        public static void AddServerConfig(string key, string value)
        {
            _serverConfig[key] = value;
        }

        /// <summary>
        /// Empty when the key is missing.
        /// </summary>
        public static string GetServerConfig(string key)
        {
            string value;
            return _serverConfig.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
