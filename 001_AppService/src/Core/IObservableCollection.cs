namespace AppService.Core
{
    using System.Collections.Generic;
    using System.Collections.Specialized;

    /// <summary>
    /// 可注视集合接口
    /// </summary>
    /// <typeparam name="T">泛型</typeparam>
    public interface IObservableCollection<T> : IList<T>, INotifyPropertyChangedEx, INotifyCollectionChanged
    {
        /// <summary>
        /// 添加数组
        /// </summary>
        /// <param name="items">集合</param>
        void AddRange(IEnumerable<T> items);

        /// <summary>
        /// 移除数组
        /// </summary>
        /// <param name="items">集合</param>
        void RemoveRange(IEnumerable<T> items);
    }
}
