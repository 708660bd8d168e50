/*
 * Gives each type T one lazily created, shared instance, built with double-checked locking on the
 * first GetInstance call.
 */
namespace AppService.Core
{
    public abstract class Singleton<T> where T : class
    {
        //设置为static，只有第一次会创建
        private static T _instance = default(T);
        private static readonly object _lock = new object();

        public static T GetInstance()
        {
            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        // Activator.CreateInstance<T> needs a public parameterless constructor on
                        // T.
                        _instance = System.Activator.CreateInstance<T>();
                    }
                }
            }
            return _instance;
        }

        protected Singleton()
        {

        }
    }
}
