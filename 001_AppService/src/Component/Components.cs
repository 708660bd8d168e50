/*
 * Exposes the language service as a static shortcut, resolved from IoC on every access.
 */
using AppService.Core;
using System.Windows;
using System.Windows.Markup;

namespace AppService.Component
{
    public static class Components
    {
        public static ILanguageService LanSer
        {
            get
            {
                return IoC.Get<ILanguageService>();
            }
        }
    }
}
