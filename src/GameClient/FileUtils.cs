using System.IO;

namespace GameClient
{
    public static class FileUtils
    {
        /// <summary>
        /// An empty first part gives the second; a rooted second part replaces the first.
        /// </summary>
        public static string CombinePath(string path1, string path2)
        {
            return string.IsNullOrEmpty(path1) ? path2 : Path.Combine(path1, path2);
        }

        /// <summary>
        /// Returns null when the file does not exist.
        /// </summary>
        public static byte[] GetFileData(string path)
        {
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }
    }
}
