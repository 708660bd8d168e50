/*
 * Shows a feedback dialog on the UI thread after loading its language strings, and packs the files
 * of a folder into a zip archive. The static constructor runs the shared resource setup before any
 * member is used. In CreateZipFile, when copy is set, the matching top-level files are first
 * copied into a "logFile" subfolder. That copy is zipped and then deleted. On a failure, the copy
 * and the partial archive are removed and the exception is rethrown to the caller. FileZipEntry
 * streams one file into the open archive, and CopyFile does the filtered copying.
 */
using CommonRegister.ViewModels;
using CommonRegister.Views;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Globalization;

namespace CommonRegister.Helpers
{
    public class FeedBackHelper
    {
        /// <summary>
        /// Runs before the first use of any member, so the merged brushes and styles are in
        /// application resources before a window is built.
        /// </summary>
        static FeedBackHelper()
        {
            ResourceDictionaryHelper.Init();
        }

        /// <summary>
        /// Because the error flag is true, any code that references Instance fails to compile, so
        /// the getter is never reached from compiled callers.
        /// </summary>
        [Obsolete("此方法已无效，该对象的方法已全部改成静态方法，将解决方案中所有的FeedBackHelper.Instance替换成FeedBackHelper即可", true)]
        public static FeedBackHelper Instance
        {
            get { return null; }
        }

        internal static void WriteLog(string log)
        {
            LogHelper.WriteLog("FeedBackHelper Log:" + log);
        }

        /// <summary>
        /// 显示反馈窗口
        /// </summary>
        public static void ShowFeedBackWin(System.Globalization.CultureInfo culture,int pid,string info="",Window owner=null)
        {
            // Strings are loaded before the window is constructed, so its resource lookups already
            // find the text for this culture.
            ResourceDictionaryHelper.InitLanguageResource(culture);
            // Invoke is synchronous and ShowDialog is modal, so the caller is blocked until the
            // dialog closes.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                try
                {
                    var win = new FeedBackView(culture,pid,info);
                    // The view model is one shared instance. Its language and images are reset on
                    // every call, and other bindings to the same instance see that change.
                    win.DataContext = MainViewModel.Instance;
                    MainViewModel.Instance.CurrentLanguage = culture;
                    MainViewModel.Instance.InitImages();
                    // Only Arabic switches to right-to-left layout. Every other culture keeps the
                    // default direction.
                    if (culture.TwoLetterISOLanguageName == "ar")
                    {
                        win.FlowDirection = System.Windows.FlowDirection.RightToLeft;
                    }

                    if(owner!=null)
                    {
                        win.Owner = owner;
                    }

                    win.ShowDialog();
                }
                catch (Exception ex)
                {
                    // The exception is logged and swallowed, so the caller gets no sign that the
                    // dialog failed.
                    WriteLog("ShowFeedBackWin exception:" + ex.Message);
                }
            });
        }

        /// <summary>
        /// fileType is matched as a substring of the lower-cased extension, dot included. For
        /// example, "log" matches ".log" and ".logx", and an upper-case fileType never matches.
        /// </summary>
        public static void CreateZipFile(string filesPath, bool copy, string targetPath = "", string fileZipName = "", string fileType = "*")
        {
            if (!Directory.Exists(filesPath))
            {
                Console.WriteLine("Cannot find directory '{0}'", filesPath);
                return;
            }

            if (string.IsNullOrEmpty(targetPath))
            {
                targetPath = filesPath;
            }
            if (string.IsNullOrEmpty(fileZipName))
            {
                // The name gets a leading backslash and is appended to targetPath as it is. For
                // example, "C:\logs" becomes "C:\logs\fileZip.zip".
                fileZipName = "\\fileZip.zip";
            }
            else
            {
                fileZipName = "\\" + fileZipName;
            }
            var zipFileName = targetPath + fileZipName;
            //存在就删除
            if (File.Exists(zipFileName))
            {
                // An old archive is removed so it cannot be listed and zipped again when the
                // target folder is the source folder.
                File.Delete(zipFileName);
            }

            if (copy)
            {
                DirectoryInfo dir = new DirectoryInfo(filesPath);
                // Nothing happens if the subfolder already exists. CopyFile skips files already
                // present there, so leftovers from an earlier run are zipped too.
                dir.CreateSubdirectory("logFile");
                var targetLogFilePath = Path.Combine(filesPath, "logFile");
                CopyFile(filesPath, targetLogFilePath, fileType);
                // From here on filesPath names the copy, so the deletes below remove the copy and
                // never the source folder.
                filesPath = targetLogFilePath;
            }

            try
            {
                // Only top-level files are listed. The list is taken before the archive is
                // created, so the new zip is never added to itself.
                string[] filenames = Directory.GetFiles(filesPath);

                using (ZipOutputStream s = new ZipOutputStream(File.Create(zipFileName)))
                {
                    // 9 is the highest compression level.
                    s.SetLevel(9);

                    // One 50 KB buffer is reused for every entry.
                    byte[] buffer = new byte[51200];

                    foreach (string file in filenames)
                    {
                        if (fileType != "*")
                        {
                            if (Path.GetExtension(file).ToLower().Contains(fileType))
                            {
                                FileZipEntry(file, s, buffer);
                            }
                        }
                        else
                        {
                            FileZipEntry(file, s, buffer);
                        }
                    }
                    // Finish writes the archive's central directory. Without it the zip cannot be
                    // read.
                    s.Finish();
                    s.Close();
                }

                if (copy)
                {
                    Directory.Delete(filesPath,true);
                }
            }
            catch (System.Exception ex)
            {
                // The copy folder and the partial archive are removed, and the caller gets the
                // error.
                WriteLog("CreateZipFile exception:" + ex.Message);
                if (copy)
                {
                    Directory.Delete(filesPath, true);
                }
                File.Delete(zipFileName);
                throw;
            }
        }

        private static void FileZipEntry(string file, ZipOutputStream s, byte[] buffer)
        {
            // Entries use the bare file name, so the archive is flat.
            ZipEntry entry = new ZipEntry(Path.GetFileName(file));
            // The entry is stamped with the time of zipping, not the file's own modification time.
            entry.DateTime = DateTime.Now;
            s.PutNextEntry(entry);
            using (FileStream fs = File.OpenRead(file))
            {
                int sourceBytes;
                // The last pass reads 0 bytes and writes nothing, which ends the loop.
                do
                {
                    sourceBytes = fs.Read(buffer, 0, buffer.Length);
                    s.Write(buffer, 0, sourceBytes);
                } while (sourceBytes > 0);
            }
        }

        /// <summary>
        /// Copies only top-level files that are not yet in saveFilePath, with the same extension
        /// filter as CreateZipFile. A file already in the target keeps its old content.
        /// </summary>
        public static void CopyFile(string src, string saveFilePath, string fileType = "*")
        {
            string[] filenames = Directory.GetFiles(src);
            foreach (string file in filenames)
            {
                if (fileType != "*")
                {
                    if (Path.GetExtension(file).ToLower().Contains(fileType))
                    {
                        var target = saveFilePath + "\\" + Path.GetFileName(file);
                        if (!File.Exists(target))
                        {
                            File.Copy(file, target, true);
                        }
                    }
                }
                else
                {
                    var target = saveFilePath + "\\" + Path.GetFileName(file);
                    if (!File.Exists(target))
                    {
                        File.Copy(file, target, true);
                    }
                }
            }
        }
    }
}
