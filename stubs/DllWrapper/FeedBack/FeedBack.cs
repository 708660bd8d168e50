// Stand-in for the vendor's feedback sender in DllWrapper (its feedback server can't be had): the
// message and a copy of its attachment are written into a FeedbackOutbox folder under the
// program's base directory instead of being sent.
using System;
using System.IO;

namespace DllWrapper.FeedBack
{
    public static class FeedBack
    {
        /// <summary>
        /// False when an attachment is named and no file is there; true once written.
        /// </summary>
        public static bool SendMail(int pid, string email, string content, string attachmentPath)
        {
            bool hasAttachment = !string.IsNullOrEmpty(attachmentPath);
            if (hasAttachment && !File.Exists(attachmentPath))
            {
                return false;
            }
            var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FeedbackOutbox");
            Directory.CreateDirectory(folder);
            var name = "feedback-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff");
            var attachmentName = hasAttachment ? Path.GetFileName(attachmentPath) : string.Empty;
            File.WriteAllText(Path.Combine(folder, name + ".txt"),
                "pid: " + pid + Environment.NewLine +
                "email: " + email + Environment.NewLine +
                "content: " + content + Environment.NewLine +
                "attachment: " + attachmentName + Environment.NewLine);
            if (hasAttachment)
            {
                File.Copy(attachmentPath, Path.Combine(folder, name + "-" + attachmentName), true);
            }
            return true;
        }
    }
}
