using System;

namespace CommonRegister.Web
{
    /// <summary>
    /// The top document of the browser has completed loading.
    /// </summary>
    public class DocumentCompleteEventArgs : EventArgs
    {
    }
}
