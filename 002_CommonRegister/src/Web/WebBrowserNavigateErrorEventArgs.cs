using System;

namespace CommonRegister.Web
{
    /// <summary>
    /// The top navigation of the browser failed.
    /// </summary>
    public class WebBrowserNavigateErrorEventArgs : EventArgs
    {
    }
}
