/*
 * Collects a user's feedback (an email address, two text answers and up to two picked images),
 * validates it, and sends it on a background task while a modal DialogMessageBox shows progress.
 * RefreshImgName mirrors imgNameFileList into two labels and two path fields, which the remove
 * handlers use. On submit, the requested logs and the images are copied into a temporary "logFile"
 * folder under the directory from CommonUrlAction.CompressLog and zipped by FeedBackCreateZipFile.
 * The zip and the text go to SendMail, and the result is posted back to the UI thread.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Media;
using System.Threading.Tasks;
using System.Windows.Controls;
using CommonRegister.Helpers;
using System.IO;
using System.Threading;
using System.Globalization;
using ICSharpCode.SharpZipLib.Zip;

namespace CommonRegister.Views
{
    public partial class FeedBackView : Window
    {
        public ScrollViewer ScrollViewer { get; set; }
        public int _pid;
        /// <summary>
        /// Only its two-letter language name is read, to flip the progress dialog to right-to-left
        /// for "ar".
        /// </summary>
        public System.Globalization.CultureInfo _language;
        /// <summary>
        /// Appended after "/INFO:" in the mail body.
        /// </summary>
        public string _info;
        
        /// <summary>
        /// Paths of the picked images, oldest first, at most two entries; read by the background
        /// send task and edited by the image buttons.
        /// </summary>
        ArrayList imgNameFileList = new ArrayList();
        /// <summary>
        /// Copies of list entries 0 and 1 as last shown by RefreshImgName, so each remove button
        /// knows which path its label stands for.
        /// </summary>
        private string imgNameFilePath1;
        private string imgNameFilePath2;
        public FeedBackView(System.Globalization.CultureInfo culture, int getPid, string info)
        {
            InitializeComponent();

            _pid = getPid;
            _language = culture;
            _info = info;
        }
        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        private void TitleBarGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                DragMove();
            }
            catch
            { }
        }

        private static bool IsEmail(string email)
        {
            if (string.IsNullOrEmpty(email)) return false;

            //x1@x2.x3[.x4][.x5]等
            //x5是域名后缀；.中的转义写法
            //域名后缀名[.x4][.x5]中的x4与x5是可选的
            var regex = new Regex(@"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
            email = email.Trim();
            return regex.IsMatch(email);
        }

        
        private void Btn_Submit_Click(object sender, RoutedEventArgs e)
        {
            var bc = new BrushConverter();
            Brush br = (Brush)bc.ConvertFromString("#FF841B");
            // Sending goes ahead only with a valid email and a non-empty second answer; the first
            // answer may be empty.
            if (IsEmail(emailTbox.Text) && !String.IsNullOrEmpty(feedBackContentTxt2.Text))
            {
                enterEmailErrorTxt.Visibility = Visibility.Hidden;
                emailTbox.BorderBrush = Brushes.Transparent;
                feedBackContentTxt2.BorderBrush = Brushes.Transparent;
                // These values must be read here on the UI thread, because WPF controls throw when
                // touched from the background task below.
                var ischeckLog=logsCheckBox.IsChecked.Value;
                string emailText =emailTbox.Text;
                // Body layout, e.g. answers "slow" and "crashes" with info "v2" give
                // "Q1:slow/Q2:crashes/INFO:v2".
                string contentext = "Q1:" + feedBackContentTxt1.Text + "/Q2:" + feedBackContentTxt2.Text + "/INFO:" + _info;
                // Disabled to block a second submit while one is in flight; the finally block
                // re-enables it whatever the outcome.
                btn_Submit.IsEnabled = false;
                var dialogMessageBox = new DialogMessageBox(FeedBackState.IsSending) { DataContext = ViewModels.MainViewModel.Instance };
                if (_language.TwoLetterISOLanguageName == "ar")
                {
                    dialogMessageBox.FlowDirection = System.Windows.FlowDirection.RightToLeft;
                }
                dialogMessageBox.Owner = this;

                // ShowDialog at the end blocks this handler, but its message loop still runs the
                // Dispatcher.Invoke posted from this task, which is how the task updates the open
                // dialog.
                Task.Factory.StartNew(() =>
                {   
                    Thread.Sleep(100);
                    bool isresult = false;
                    try
                    {
                        // Any exception thrown from here up to SendMail is discarded and leaves
                        // isresult false, so the dialog shows failure.
                        var compresslog = CommonUrlAction.CompressLog?.Invoke();
                        string logFilePath =Path.Combine(compresslog, "logFile");
                        // Clearing leftovers from an earlier send keeps stale files out of the new
                        // zip.
                        if (Directory.Exists(logFilePath))
                        {
                            Directory.Delete(logFilePath,true);
                        }
                        string filesPath = null;
                        // A zip is built when logs are requested or at least one image is picked;
                        // with neither, filesPath stays null and the mail is sent without an
                        // attachment.
                        if (ischeckLog)
                        {
                            DirectoryInfo dirInfo = new DirectoryInfo(compresslog);
                            dirInfo.CreateSubdirectory("logFile"); //创建文件夹
                            FeedBackHelper.CopyFile(compresslog, logFilePath, "log");
                            if (!imgNameFileList.Count.Equals(0))
                            {
                                foreach (string item in imgNameFileList)
                                {
                                    File.Copy(item, logFilePath + "\\" + Path.GetFileName(item), true);
                                }
                            }
                            FeedBackCreateZipFile(logFilePath, compresslog);

                            filesPath = compresslog + "\\attachement.zip";

                        }
                        else
                        {
                            if (!imgNameFileList.Count.Equals(0))
                            {
                                DirectoryInfo dirInfo = new DirectoryInfo(compresslog);
                                dirInfo.CreateSubdirectory("logFile"); //创建文件夹
                                foreach (string item in imgNameFileList)
                                {
                                    File.Copy(item, logFilePath +"\\"+ Path.GetFileName(item), true);
                                }
                                FeedBackCreateZipFile(logFilePath, compresslog);
                                filesPath = compresslog + "\\attachement.zip";
                            }
                            else
                            {
                                filesPath = null;
                            }
                        }
                        // The temporary folder is removed once zipping is done; the zip itself
                        // stays in the CompressLog directory.
                        if (Directory.Exists(logFilePath))
                        {
                            Directory.Delete(logFilePath, true);
                        }
                        isresult= DllWrapper.FeedBack.FeedBack.SendMail(_pid,  emailText, contentext, filesPath);
                }
                    catch  { }
                    finally
                    {
                        // The dialog and the button belong to the UI thread, so the outcome is
                        // applied through the dispatcher.
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            try
                            {
                                if (isresult)
                                {
                                    // On success the feedback form hides, and only the dialog
                                    // stays visible with the success panel.
                                    this.Hide();
                                    dialogMessageBox.FeedBackMessageBox(FeedBackState.SendSuccess);
                                }
                                else
                                {
                                    dialogMessageBox.FeedBackMessageBox(FeedBackState.SendFailed);
                                }
                            }
                            catch { }
                                btn_Submit.IsEnabled = true;   
                        });
                    }
                       
                    
                });

                dialogMessageBox.ShowDialog();
            }
            else
            {
                // Each field is marked on its own, so both can be flagged at once.
                if (IsEmail(emailTbox.Text))
                {
                    emailTbox.BorderBrush =Brushes.Transparent;
                    enterEmailErrorTxt.Visibility = Visibility.Hidden;
                }
                else
                {
                    emailTbox.BorderBrush = br;
                    // An invalid address is wiped, so the user types it again.
                    emailTbox.Text = "";
                    enterEmailErrorTxt.Visibility = Visibility.Visible;
                }
                if (!String.IsNullOrEmpty(feedBackContentTxt2.Text)) 
                {
                    feedBackContentTxt2.BorderBrush = Brushes.Transparent;
                }
                else
                {
                    feedBackContentTxt2.BorderBrush = br;
                }
            }

        }

        /// <summary>
        /// Zips the top-level files of filesPath (no subfolders) into targetPath\attachement.zip,
        /// replacing any old zip. A missing source folder is logged and no zip is made, and
        /// exceptions while zipping are logged and not rethrown.
        /// </summary>
        void FeedBackCreateZipFile(string filesPath, string targetPath)
        {
            if (!Directory.Exists(filesPath))
            {
                LogHelper.WriteLog("FeedBack : Cannot find directory " + filesPath);
                return;
            }
            string newFile = "\\attachement.zip";
            string zipFn = targetPath + newFile;
            if (File.Exists(zipFn))
            {
                File.Delete(zipFn);
            }
            try 
            { 
                string[] filenames = Directory.GetFiles(filesPath);
                using (ZipOutputStream s = new ZipOutputStream(File.Create(zipFn)))
                {

                    s.SetLevel(9);

                    byte[] buffer = new byte[51200];

                    foreach (string file in filenames)
                    {
                        ZipEntry entry = new ZipEntry(Path.GetFileName(file));

                        entry.DateTime = DateTime.Now;
                        s.PutNextEntry(entry);

                        using (FileStream fs = File.OpenRead(file))
                        {

                            int sourceBytes;
                            // Copies in 51,200-byte chunks: a 120,000-byte file takes reads of
                            // 51,200, 51,200 and 17,600 bytes, then a final read of 0 that writes
                            // nothing and ends the loop.
                            do
                            {
                                sourceBytes = fs.Read(buffer, 0, buffer.Length);
                                s.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }
                    s.Finish();
                    s.Close();
                }
            }
            catch(Exception ex) 
            {
                System.Console.WriteLine("Exception during processing {0}", ex);
                LogHelper.WriteExceptionLog("Compress Exception during processing {0}", ex);
            }
        }



        /// <summary>
        /// 邮件添加截图按钮
        /// </summary>
        private void AddImg_Click(object sender, RoutedEventArgs e)
        {
            // One image per pick; file types are limited to jpg, jpeg, gif and png.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            ofd.Filter = "(*.jpg;*.jpeg;*.gif;*.png)|*.jpg;*.jpeg;*.gif;*.png";
            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string imgNameTxt = ofd.FileName;
                // A path already in the list is not added twice; at two entries the oldest is
                // dropped, e.g. [a, b] plus c gives [b, c].
                if (!imgNameFileList.Contains(imgNameTxt))
                {
                    if (imgNameFileList.Count >= 2)
                    {
                        imgNameFileList.RemoveAt(0);
                    }
                    imgNameFileList.Add(imgNameTxt);
                }
                RefreshImgName();
            }
        }

        /// <summary>
        /// Rebuilds both labels and both path fields from the list; the add button is disabled at
        /// two images and re-enabled at one, and mostTwoImg shows only when the list is empty.
        /// </summary>
        private void RefreshImgName()
        {

            if (imgNameFileList.Count == 0)
            {
                imgName1Txt.Content = null;
                imgName1Txt.ToolTip = null;
                imgName2Txt.Content = null;
                imgName2Txt.ToolTip = null;
                imgNameFilePath1 = null;
                imgNameFilePath2 = null;
                mostTwoImg.Visibility = Visibility.Visible;
            }
            if (imgNameFileList.Count == 1)
            {
                imgName1Txt.Content = System.IO.Path.GetFileName(imgNameFileList[0].ToString());
                imgName1Txt.ToolTip = System.IO.Path.GetFileName(imgNameFileList[0].ToString());
                imgName2Txt.Content = null;
                imgName2Txt.ToolTip = null;
                imgNameFilePath1 = imgNameFileList[0].ToString();
                imgNameFilePath2 = null;
                addImg.IsEnabled = true;
                mostTwoImg.Visibility = Visibility.Collapsed;
            }

            if (imgNameFileList.Count == 2)
            {
                imgName1Txt.Content = System.IO.Path.GetFileName(imgNameFileList[0].ToString());
                imgName1Txt.ToolTip = System.IO.Path.GetFileName(imgNameFileList[0].ToString());
                imgName2Txt.Content = System.IO.Path.GetFileName(imgNameFileList[1].ToString());
                imgName2Txt.ToolTip = System.IO.Path.GetFileName(imgNameFileList[1].ToString());
                imgNameFilePath1 = imgNameFileList[0].ToString();
                imgNameFilePath2 = imgNameFileList[1].ToString();
                addImg.IsEnabled = false;
                mostTwoImg.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Removes the path last shown in the first label, then redraws, so the second image moves
        /// into the first slot.
        /// </summary>
        private void ImgName1Txt_Click(object sender, RoutedEventArgs e)
        {
            if (imgNameFileList.Contains(imgNameFilePath1))
            {
                imgNameFileList.Remove(imgNameFilePath1);
            }
            RefreshImgName();
        }

        /// <summary>
        /// When only one image is picked this path field is null, and the Contains check then skips
        /// the removal.
        /// </summary>
        private void ImgName2Txt_Click(object sender, RoutedEventArgs e)
        {
            if (imgNameFileList.Contains(imgNameFilePath2))
            {
                imgNameFileList.Remove(imgNameFilePath2);
            }
            RefreshImgName();
        }
    }
}
