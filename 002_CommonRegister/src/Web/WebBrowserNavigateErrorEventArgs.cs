using System;

namespace CommonRegister.Web
{
    /// <summary>
    /// A navigation of the browser failed with the given status code.
    /// </summary>
    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        public WebBrowserNavigateErrorEventArgs(string url, int statusCode)
        {
            Url = url;
            StatusCode = statusCode;
        }

        public string Url { get; }

        public int StatusCode { get; }
    }
}
