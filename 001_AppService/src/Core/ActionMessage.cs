using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Markup;

namespace AppService.Core
{
    /// <summary>
    /// 事件触发时按名称执行的方法及其参数，Invoke由派生类实现.
    /// </summary>
    [ContentProperty("Parameters")]
    public abstract class ActionMessage : TriggerAction<FrameworkElement>
    {
        private static readonly DependencyProperty ParametersProperty =
            DependencyProperty.Register("ShadowParameters", typeof(FreezableCollection<Parameter>), typeof(ActionMessage));

        protected ActionMessage()
        {
            SetValue(ParametersProperty, new FreezableCollection<Parameter>());
        }

        /// <summary>
        /// 执行的方法名称.
        /// </summary>
        public string MethodName { get; set; }

        /// <summary>
        /// 方法参数，按位置对应方法的参数.
        /// </summary>
        public FreezableCollection<Parameter> Parameters
        {
            get { return (FreezableCollection<Parameter>)GetValue(ParametersProperty); }
        }

        /// <summary>
        /// Turns a parameter value into the method parameter's type: null gives the type's default,
        /// an assignable value is kept, otherwise the type's converter or Convert.ChangeType is used.
        /// </summary>
        protected static object CoerceValue(Type destinationType, object providedValue)
        {
            if (providedValue == null)
            {
                return destinationType.IsValueType ? Activator.CreateInstance(destinationType) : null;
            }
            if (destinationType.IsInstanceOfType(providedValue))
            {
                return providedValue;
            }
            var converter = TypeDescriptor.GetConverter(destinationType);
            if (converter.CanConvertFrom(providedValue.GetType()))
            {
                return converter.ConvertFrom(providedValue);
            }
            return Convert.ChangeType(providedValue, destinationType);
        }
    }
}
