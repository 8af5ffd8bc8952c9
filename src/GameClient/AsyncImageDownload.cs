using System.IO;
using SLua;

namespace GameClient
{
    [DoNotToLua]
    public class AsyncImageDownload : Singleton<AsyncImageDownload>
    {
        /// <summary>
        /// Makes sure the folder for downloaded images exists under the persistent data path.
        /// </summary>
        public void Start()
        {
            Directory.CreateDirectory(AssetConfig.PersistentDataPath + "ImageCache/");
        }
    }
}
