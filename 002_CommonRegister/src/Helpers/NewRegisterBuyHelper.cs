/*
 * Opens a purchase page in an embedded browser dialog and registers the product once the page
 * reports an order. ShowCNBuy wires the script object's callback, loads the URL and then shows the
 * modal dialog. When the page passes order JSON, registration runs on a background task, and its
 * result is sent back to the page through the "activeState" script function.
 */
using CommonRegister.Views;
using CommonRegister.Views.ViewControls;
using System;
using System.Threading.Tasks;
using System.Windows;
using CommonRegister.Web;
using Newtonsoft.Json;
using CommonRegister.Web.JSObj;
using CommonRegister.Enums;

namespace CommonRegister.Helpers
{
    public class NewRegisterBuyHelper
    {
        /// <summary>
        /// Runs before the first use of this class, so the resources the dialog factories read are
        /// initialized before any dialog is built.
        /// </summary>
        static NewRegisterBuyHelper()
        {
            ResourceDictionaryHelper.Init();
        }

        public class OrderInfoJson
        {
            public string Email { get; set; }
            public string Code { get; set; }
        }

        public static void ShowCNBuy(string url, Window owner)
        {
            ExtendedWebBrowser.SetBrowserEmulation(6);
            try
            {
                LogHelper.WriteLog($"ShowCNBuy website:url={url}");
                BuyObjForScript js = new BuyObjForScript();
                var win = new BrowserView(js);
                js.ActionGetScriptInfo = (s) =>
                {
                    // The page is expected to pass JSON with Email and Code properties matching
                    // OrderInfoJson.
                    var orderInfo = JsonConvert.DeserializeObject<OrderInfoJson>(s);

                    LogHelper.WriteLog("CNBuy get order info:" + s);
                    // Registration runs off the callback's thread so the page call returns at
                    // once; if it throws, the exception is only logged and the page gets no
                    // activeState call.
                    Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            bool registerSucceed = DllWrapper.Weblog.__nabaa111dbbab812e2ffa3ab7.Instance().Register(orderInfo.Email, orderInfo.Code);

                            LogHelper.WriteLog($"CNBuy register result:{registerSucceed}");
                            win.InvokeScript("activeState", registerSucceed);
                        }
                        catch (Exception exf)
                        {
                            LogHelper.WriteExceptionLog("ShowCNBuy Register", exf);
                        }
                    });
                };
                win.OpenUrl(url);
                // Blocks until the dialog closes, so the callback and URL must be set up before
                // this call.
                DialogHelper.ShowNoTransparencyDialog(win, 670, "产品购买");
            }
            catch (Exception ex)
            {
                LogHelper.WriteExceptionLog("ShowCNBuy", ex);
            }
        }
    }
}
