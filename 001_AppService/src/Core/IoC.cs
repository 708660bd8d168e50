/*
 * Static service locator whose resolver delegates the host must assign before Get is called; Get
 * casts the resolved object to T.
 */
using System;
using System.Collections.Generic;

namespace AppService.Core
{
    public static class IoC
    {
        public static Func<Type, string, object> GetInstance;
        public static Func<Type, IEnumerable<object>> GetAllInstances;

        public static T Get<T>()
        {
            return (T)GetInstance(typeof(T), null);
        }

        public static T Get<T>(string key)
        {
            return (T)GetInstance(typeof(T), key);
        }
    }
}
