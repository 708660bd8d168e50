/*
 * View helpers: a depth-first search of the visual tree for an element of a given type and name,
 * and an attached CornerRadius property with get and set accessors.
 */
using System.Windows;
using System.Windows.Media;

namespace CommonRegister.Helpers
{
    class ViewHelper
    {
        /// <summary>
        /// 可视化树中寻找子窗体
        /// </summary>
        internal static T GetChildElement<T>(DependencyObject parent, string childName = "") where T : FrameworkElement
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject obj = VisualTreeHelper.GetChild(parent, i);
                // A match needs the exact runtime type, so a subclass of T is not found, and an
                // empty childName accepts any name. A non-matching child is searched before its
                // next sibling, so the first match in depth-first pre-order wins. When nothing
                // matches, the method returns default(T), which is null.
                if (obj.GetType() == typeof(T) && ((obj as FrameworkElement).Name == childName || childName == ""))
                {
                    return obj as T;
                }
                else
                {
                    T item = GetChildElement<T>(obj, childName);
                    if (item != null)
                    {
                        return item;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// 附加属性
        /// </summary>
        internal class CommonAttachedHelper
        {
            /// <summary>
            /// 窗体圆角，对话框样式的边框与裁剪读取此值
            /// </summary>
            public static readonly DependencyProperty CornerRadiusProperty =
                DependencyProperty.RegisterAttached("CornerRadius", typeof(CornerRadius), typeof(CommonAttachedHelper), new PropertyMetadata(new CornerRadius()));

            /// <summary>
            /// Returns zero radii on any element where the property was never set, taken from the
            /// registered default.
            /// </summary>
            public static CornerRadius GetCornerRadius(DependencyObject obj)
            {
                return (CornerRadius)obj.GetValue(CornerRadiusProperty);
            }

            public static void SetCornerRadius(DependencyObject obj, CornerRadius value)
            {
                obj.SetValue(CornerRadiusProperty, value);
            }
        }
    }
}
