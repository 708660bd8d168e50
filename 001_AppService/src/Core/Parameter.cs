/*
 * Holds one bindable argument value for ActionMessage. As a Freezable kept in a
 * FreezableCollection, its Value can take bindings.
 */
using System.Windows;

namespace AppService.Core
{
    /// <summary>
    /// ActionMessage的方法参数，Value可以绑定.
    /// </summary>
    public class Parameter : Freezable
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(object), typeof(Parameter));

        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Freezable calls this to create the blank instance it fills when cloning.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new Parameter();
        }
    }
}
