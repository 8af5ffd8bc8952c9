/*
 * Compresses and expands data with SharpZipLib: whole byte arrays as BZip2 in memory, files and
 * folder trees into zip archives on disk, zip archives back into a folder, and single entries out
 * of an in-memory zip. Archive writing opens a ZipOutputStream on the save path, optionally sets a
 * password, and feeds items to _ZipFile and _ZipDir, which walk folders recursively and report
 * failure as false. Extraction walks the entries in order and refuses any whose resolved path
 * leaves the target folder. Each written entry gets one fixed timestamp instead of the file's own
 * time.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

namespace GameClient
{
    public static class ZipUtility
    {
        private static DateTime _defaultDateTime;

        /// <summary>
        /// Runs before the class is first used. ZipConstants.DefaultCodePage is a static of the
        /// library, so UTF-8 entry-name encoding also applies to other SharpZipLib zip code in the
        /// app.
        /// </summary>
        static ZipUtility()
        {
            _defaultDateTime = DateTime.MinValue;
            ZipConstants.DefaultCodePage = System.Text.Encoding.UTF8.CodePage;
        }

        /// <summary>
        /// Returns null on any failure, such as null input or data that is not valid BZip2, after
        /// logging the exception, so an empty array is a real result and not an error.
        /// </summary>
        public static byte[] UnzipData(byte[] data)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {  //解压后的流
                    using (MemoryStream source = new MemoryStream(data))
                    {  //bzip2压缩的流
                        using (BZip2InputStream bs = new BZip2InputStream(source))
                        { //需要解压的流
                            byte[] byteArray = new byte[1024];
                            int readSize = 0;
                            // Copies in 1024-byte chunks until Read returns 0 at the end of the
                            // decompressed data.
                            while ((readSize = bs.Read(byteArray, 0, byteArray.Length)) > 0)
                            {
                                ms.Write(byteArray, 0, readSize);
                            }
                        }

                    }
                    return ms.ToArray();
                }

            }
            catch (Exception e)
            {
                Debug.LogError("[ZipUtility.UnzipData]: " + e);
            }
            return null;
        }
        /// <summary>
        /// 压缩的方法
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static byte[] ZipData(byte[] data)
        {
            // Unlike UnzipData, this catches nothing, so null input throws to the caller.
            using (MemoryStream ms = new MemoryStream())
            {
                using (BZip2OutputStream bs = new BZip2OutputStream(ms))
                {
                    bs.Write(data, 0, data.Length);
                    // Closing the BZip2 stream writes its last block and end marker into ms, which
                    // would be missing from a ToArray taken earlier, and ToArray still works if ms
                    // was closed along with it.
                    bs.Close();
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns true to leave an item out. The name is only the last path component, isDir tells
        /// folders from files, and excluding a folder also excludes everything under it.
        /// </summary>
        public delegate bool ZipFilter(string name, bool isDir);

        /// <summary>
        /// 压缩文件序列
        /// </summary>
        /// <param name="fileList">Paths of the files and directories to add</param>
        /// <param name="savePath">Path where the generated zip file will be</param>
        /// <param name="psw">[Optional] Password</param>
        /// <returns></returns>
        public static bool ZipFileList(string[] fileList, string savePath, string psw = null, ZipFilter filterFunc = null)
        {
            // File.Create replaces any existing file at savePath, and each listed item goes in at
            // the archive root, a folder under its own name.
            ZipOutputStream outStream = new ZipOutputStream(File.Create(savePath));
            // Deflate level on SharpZipLib's 0 to 9 scale.
            outStream.SetLevel(6);
            if (!string.IsNullOrEmpty(psw))
            {
                outStream.Password = psw;
            }

            for (int i = 0; i < fileList.Length; i++)
            {
                bool hasSuccess = false;
                var filePath = fileList[i];
                if (Directory.Exists(filePath))
                {
                    hasSuccess = _ZipDir(filePath, string.Empty, filterFunc, outStream);
                }
                else if (File.Exists(filePath))
                {
                    hasSuccess = _ZipFile(filePath, string.Empty, filterFunc, outStream);
                }

                // A path that is neither an existing file nor a folder also counts as failure and
                // stops the whole list; the archive keeps what was written before it.
                if (!hasSuccess)
                {
                    outStream.Close();
                    return false;
                }
            }

            outStream.Finish();
            outStream.Close();

            return true;
        }


        /// <summary>
        /// 压缩一个文件夹
        /// </summary>
        /// <param name="dirPath">压缩源路径</param>
        /// <param name="savePath">压缩生成后的保存Zip的路径</param>
        /// <param name="pwd">[可选]压缩时加密密码.如果不需要添加密码,可不填或随便填写</param>
        /// <param name="filterFunc">[可选]过滤条件]</param>
        public static bool ZipDir(string dirPath, string savePath, string pwd = null, ZipFilter filterFunc = null)
        {
            ZipOutputStream outStream = new ZipOutputStream(File.Create(savePath));
            outStream.SetLevel(6);
            if (!string.IsNullOrEmpty(pwd))
            {
                outStream.Password = pwd;
            }
            bool hasSuccess = false;
            // A missing folder still leaves an empty, finished archive at savePath and returns
            // false.
            if (Directory.Exists(dirPath))
            {
                hasSuccess = _ZipDir(dirPath, string.Empty, filterFunc, outStream);
            }
            outStream.Finish();
            outStream.Close();
            return hasSuccess;
        }

        /// <summary>
        /// 压缩单个文件
        /// </summary>
        /// <param name="filePath">压缩源文件路径</param>
        /// <param name="savePath">生成压缩文件保存路径</param>
        /// <param name="pwd">[可选]压缩时加密密码.如果不需要添加密码,可不填或随便填写</param>
        public static bool ZipFile(string filePath, string savePath, string pwd = null)
        {
            ZipOutputStream outStream = new ZipOutputStream(File.Create(savePath));
            outStream.SetLevel(6);
            if (!string.IsNullOrEmpty(pwd))
            {
                outStream.Password = pwd;
            }

            bool hasSuccess = false;
            if (File.Exists(filePath))
            {
                // No filter is applied to a single file.
                hasSuccess = _ZipFile(filePath, string.Empty, null, outStream);
            }

            outStream.Finish();
            outStream.Close();
            return hasSuccess;
        }


        private static bool _ZipFile(string filePath, string parentPath, ZipFilter filterFunc, ZipOutputStream zipStream)
        {
            ZipEntry entry = null;
            FileStream fs = null;
            string fileName = Path.GetFileName(filePath);
            // The entry path is the file name joined under parentPath with FileUtils.CombinePath,
            // and at the top level parentPath is empty.
            string entryName = FileUtils.CombinePath(parentPath, fileName);
            try
            {
                //Filter 过滤条件，返回一个bool值
                if (filterFunc != null && filterFunc(fileName, false))
                {
                    // A filtered-out file counts as success, so it never aborts ZipFileList.
                    return true;
                }

                entry = new ZipEntry(entryName);
                // DosTime 0 followed by DateTime.MinValue gives every entry the same stored time,
                // so the archive does not depend on when the files were modified.
                entry.DosTime = 0;
                // 设置datetime信息，保证外部程序的调用
                entry.DateTime = _defaultDateTime;
                entry.CompressionMethod = CompressionMethod.Deflated;

                fs = File.OpenRead(filePath);
                // The whole file is loaded into one buffer sized from its length, so memory use
                // follows the largest file.
                byte[] buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
                fs.Close();

                entry.Size = buffer.Length;
                zipStream.PutNextEntry(entry);
                zipStream.Write(buffer, 0, buffer.Length);
            }
            catch (Exception e)
            {
                // Any failure, such as an unreadable file, is logged and reported as false, and
                // the finally block still releases the file handle.
                Debug.LogError("[ZipUtility.ZipFile]: " + e);
                return false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// 压缩目录
        /// </summary>
        /// <param name="filePath">文件或文件夹的路径</param>
        /// <param name="parentPath">压缩包内的相对路径</param>
        /// <param name="filterFunc">过滤条件，当返回True时，过滤文件；返回False时不过滤</param>
        /// <param name="zipStream">Zip Stream</param>
        private static bool _ZipDir(string filePath, string parentPath, ZipFilter filterFunc, ZipOutputStream zipStream)
        {
            ZipEntry entry = null;
            string[] directories = null;
            string fileName = Path.GetFileName(filePath);
            string entryName = FileUtils.CombinePath(parentPath, fileName);
            try
            {
                //Filter 过滤条件，返回一个bool值
                if (filterFunc != null && filterFunc(fileName, true))
                {
                    return true;
                }

                // The trailing slash marks a folder entry, which is written even for an empty
                // folder so it comes back on extraction.
                entry = new ZipEntry(entryName + '/');
                entry.DosTime = 0;
                // 设置datetime信息，保证外部程序的调用
                entry.DateTime = _defaultDateTime;
                entry.Size = 0;
                entry.CompressionMethod = CompressionMethod.Deflated;
                zipStream.PutNextEntry(entry);
                zipStream.Flush();


                string[] files = Directory.GetFiles(filePath);
                for (int i = 0; i < files.Length; i++)
                {
                    // The result is ignored, so a file that fails is logged inside _ZipFile while
                    // the folder goes on and can still report success.
                    _ZipFile(files[i], entryName, filterFunc, zipStream);
                }

                // Subfolders are listed only after this level's files are written, so each
                // folder's files precede its subfolders in the archive.
                directories = Directory.GetDirectories(filePath);
            }
            catch (Exception e)
            {
                Debug.LogError("[ZipUtility.ZipDirectory]: " + e);
                return false;
            }

            // One failed subfolder stops the rest.
            for (int i = 0; i < directories.Length; i++)
            {
                // directories is non-null here because the catch block returns before reaching
                // this loop, and each subfolder nests under this folder's entry name.
                if (!_ZipDir(directories[i], entryName, filterFunc, zipStream))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 解压一个zip文件。
        /// </summary>
        /// <param name="filePath">要解压的zip文件路径</param>
        /// <param name="savePath">解压保存的路径</param>
        /// <param name="psw">zip压缩文件的密码。如果不需密码可随便填写</param>
        public static bool UnzipFile(string filePath, string savePath, string psw = null)
        {
            // Errors from opening the file or thrown inside _UnzipFile, such as a corrupt archive,
            // are logged and become false.
            try
            {
                using (FileStream inStream = File.OpenRead(filePath))
                {
                    return _UnzipFile(inStream, savePath, psw);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("[ZipUtility.UnzipFile]: " + e);
                return false;
            }
        }

        private static bool _UnzipFile(Stream inStream, string savePath, string psw = null)
        {
            // A null stream or an empty target returns false before anything is created.
            if (inStream == null || string.IsNullOrEmpty(savePath))
            {
                return false;
            }

            if (!Directory.Exists(savePath))
            {
                // Creates the target folder along with any missing parent folders.
                Directory.CreateDirectory(savePath);
            }

            ZipEntry entry = null;
            using (ZipInputStream zipStream = new ZipInputStream(inStream))
            {
                if (!string.IsNullOrEmpty(psw))
                {
                    zipStream.Password = psw;
                }
                // Entries are handled in archive order, and a failing entry stops extraction while
                // files already written stay in place.
                while ((entry = zipStream.GetNextEntry()) != null)
                {
                    if (string.IsNullOrEmpty(entry.Name))
                    {
                        continue;
                    }

                    string filePath = FileUtils.CombinePath(savePath, entry.Name);
                    if (!_IsInsideDir(filePath, savePath))
                    {
                        Debug.LogError("[ZipUtility.UnzipFile]: entry outside of target folder: " + entry.Name);
                        return false;
                    }
                    if (entry.IsDirectory)
                    {
                        Directory.CreateDirectory(filePath);
                        continue;
                    }

                    try
                    {
                        // File.Create overwrites an existing file and needs the parent folder to
                        // exist, which holds when folder entries come before their files, as
                        // _ZipDir writes them.
                        using (FileStream fileStream = File.Create(filePath))
                        {
                            byte[] data = new byte[1024];
                            while (true)
                            {
                                // Read returns 0 at the end of the current entry, not of the whole
                                // archive.
                                int len = zipStream.Read(data, 0, data.Length);
                                if (len > 0)
                                {
                                    fileStream.Write(data, 0, len);
                                }
                                else
                                {
                                    break;
                                }
                            }

                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("[ZipUtility.UnzipFile]: " + e);
                        return false;
                    }
                }
            }
            return true;
        }

        private static bool _IsInsideDir(string path, string baseDir)
        {
            try
            {
                char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
                // Both sides end in exactly one separator, so base /data/out matches
                // /data/out/a.txt and /data/out itself, but not /data/outside/a.txt. GetFullPath
                // also resolves . and .. segments before the comparison.
                string fullBase = Path.GetFullPath(baseDir).TrimEnd(separators) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path).TrimEnd(separators) + Path.DirectorySeparatorChar;
                // The ordinal comparison is case-sensitive.
                return fullPath.StartsWith(fullBase, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                // A path GetFullPath cannot resolve counts as outside.
                return false;
            }
        }

        [SLua.DoNotToLua]
        public static ZipFile CreateZipFile(byte[] zipData, string psw = null)
        {
            // The returned ZipFile reads from a MemoryStream over zipData and is returned open,
            // and a null psw means no password.
            ZipFile file = new ZipFile(new MemoryStream(zipData));
            file.Password = psw;
            return file;
        }

        [SLua.DoNotToLua]
        public static byte[] GetUnzipData(ZipFile zipFile, string fileName, string psw = null)
        {
            // Lookup is by exact entry name, and an unknown name returns null.
            ZipEntry zipEntry = zipFile.GetEntry(fileName);
            if (zipEntry != null)
            {
                // The buffer is sized from the entry's uncompressed Size.
                byte[] data = new byte[zipEntry.Size];
                using (Stream stream = zipFile.GetInputStream(zipEntry))
                {
                    // A single Read may return less, so the buffer is read until full.
                    StreamUtils.ReadFully(stream, data);
                }
                return data;
            }
            return null;
        }
    }
}
