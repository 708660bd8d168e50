using System;
using System.Runtime.InteropServices;

namespace CommonRegister.Web.JSObj
{
    /// <summary>
    /// The object that the purchase page's script reaches as window.external.
    /// </summary>
    [ComVisible(true)]
    public class BuyObjForScript
    {
        /// <summary>
        /// Given the order's JSON when the page reports it.
        /// </summary>
        public Action<string> ActionGetScriptInfo { get; set; }

        /// <summary>
        /// Called by the purchase page with the order's JSON, e.g. {"Email":"...","Code":"..."}.
        /// </summary>
        public void GetScriptInfo(string info)
        {
            ActionGetScriptInfo?.Invoke(info);
        }
    }
}
