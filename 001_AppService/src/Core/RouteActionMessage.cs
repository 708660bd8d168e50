/*
 * When the attached trigger fires, finds a public method named MethodName and calls it. The search
 * starts at the associated element: first its own type, then its DataContext's type, then the same
 * two checks on each logical Parent in turn, stopping at the first match. The object on which the
 * match was found becomes the call target, and each method parameter is filled from Parameters by
 * position.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace AppService.Core
{
    /// <summary>
    /// 執行一個View的事件觸發VM方法執行.
    /// </summary>
    public class RouteActionMessage : ActionMessage
    {
        /// <summary>
        /// Returns the first public method named MethodName on the element or its DataContext,
        /// recursing up Parent links; belong receives the object to invoke it on, or null with a
        /// null result when the chain ends without a match.
        /// </summary>
        MethodInfo FindMethod(DependencyObject usercontrol, out object belong)
        {
            MethodInfo method = null;
            object dataContext = null;
            method = usercontrol.GetType().GetMethod(MethodName);
            //查找是否.XAML中是否有Method;
            if (method == null)
            {
                DependencyObject parent = null;
                // An element that is neither kind keeps dataContext and parent null, so the search
                // ends at this level with no method.
                if (usercontrol is FrameworkElement)
                {
                    dataContext = (usercontrol as FrameworkElement).DataContext;
                    parent = (usercontrol as FrameworkElement).Parent;
                }
                else if (usercontrol is FrameworkContentElement)
                {
                    dataContext = (usercontrol as FrameworkContentElement).DataContext;
                    parent = (usercontrol as FrameworkContentElement).Parent;
                }


                // With no DataContext there is nothing more to check at this level, so the search
                // moves straight to the parent.
                if (dataContext == null)
                {
                    //如果找到根元素還沒有發現，就說明沒有了.
                    if (parent != null)
                    {
                        method = FindMethod(parent, out belong);
                    }
                    else
                    {
                        belong = null;
                        return null;
                    }
                }
                else
                {
                    method = dataContext.GetType().GetMethod(MethodName);
                    if (method == null)
                    {
                        if (parent != null)
                        {
                            method = FindMethod(parent, out belong);
                        }
                        else
                        {
                            belong = null;
                            return null;
                        }
                    }
                    else
                    {
                        belong = dataContext;
                    }
                }
                // Here method may still be null after a failed recursion, and belong was then set
                // to null by that call.
                return method;
            }
            else
            {
                belong = usercontrol;
                return method;
            }
        }
        protected override void Invoke(object eventArgs)
        {
            object target = null;
            // If no method is found anywhere up the chain, the event is ignored without error.
            var method = FindMethod(this.AssociatedObject, out target);
            if (method != null)
            {
                var methodParameterInfos = method.GetParameters();
                if (methodParameterInfos.Length == 0)
                {
                    method.Invoke(target, null);
                }
                else
                {
                    // Each method parameter takes the Parameters entry at the same index,
                    // converted to that parameter's type by CoerceValue; one without an entry
                    // gets its type's default.
                    var values = new object[methodParameterInfos.Length];
                    for (int i = 0; i < methodParameterInfos.Length; i++)
                    {
                        var outputType = methodParameterInfos[i].ParameterType;
                        var inputValue = i < Parameters.Count ? Parameters[i].Value : null;
                        values[i] = CoerceValue(outputType, inputValue);
                    }
                    method.Invoke(target, values);
                }
            }
        }
    }
}
