/*
 * Carries the new and the previous language selection for a language-change notification. Both are
 * set once in the constructor and exposed read-only.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Resources;
using System.Windows;
using System.Windows.Controls;


namespace AppService.Component
{
    public class LanguageChangedEventArgs : EventArgs
    {
        private LanguageItemInfo _newValue;

        private LanguageItemInfo _oldValue;

        public LanguageItemInfo NewValue
        {
            get
            {
                return this._newValue;
            }
        }

        public LanguageItemInfo OldValue
        {
            get
            {
                return this._oldValue;
            }
        }

        /// <summary>
        /// The new value comes first and the old one second; neither is checked, so either may be
        /// null.
        /// </summary>
        public LanguageChangedEventArgs(LanguageItemInfo newValue, LanguageItemInfo oldValue)
        {
            this._newValue = newValue;
            this._oldValue = oldValue;
        }
    }
}
