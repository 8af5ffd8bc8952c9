/*
 * Builds two base folder paths once, on first use of the class, each ending in a slash: an android
 * subfolder of streaming assets and the persistent data folder.
 */
using UnityEngine;

namespace GameClient
{
    public static class AssetConfig
    {
        public static string StreamingAssetsPath { get; private set; }
        public static string PersistentDataPath { get; private set; }

        static AssetConfig()
        {
            StreamingAssetsPath = Application.streamingAssetsPath + "/android/";
            PersistentDataPath = Application.persistentDataPath + "/";
        }
    }
}
