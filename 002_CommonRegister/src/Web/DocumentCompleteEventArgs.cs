using System;

namespace CommonRegister.Web
{
    /// <summary>
    /// The top document of the browser has completed loading.
    /// </summary>
    public class DocumentCompleteEventArgs : EventArgs
    {
        public DocumentCompleteEventArgs(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }
}
