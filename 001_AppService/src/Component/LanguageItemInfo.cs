/*
 * Describes one selectable language by an identifying name, a display text and its culture; every
 * property is freely settable.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Resources;
using System.Windows;
using System.Windows.Controls;

namespace AppService.Component
{
    public class LanguageItemInfo
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public CultureInfo Culture { get; set; }

        public LanguageItemInfo()
        {
        }
    }
}
