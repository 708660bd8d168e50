using System.Reflection;

namespace AppService.Core
{
    ///<summary>
    /// 資源裝配器.
    ///</summary>
    public static class AssemblySource
    {
        /// <summary>
        /// 資源實例.
        /// </summary>
        public static readonly IObservableCollection<Assembly> Instance = new BindableCollection<Assembly>();
    }
}
