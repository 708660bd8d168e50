namespace AppService.VVM.DataVirtualization
{
    using System.Collections.Generic;

    /// <summary>
    /// 可替换的数据提供者 
    /// 虚拟化接口
    /// </summary>
    /// <typeparam name="T">泛型类型</typeparam>
    public interface IItemsProvider<T>
    {
        /// <summary>
        /// 返回总行数
        /// </summary>
        /// <returns>返回数据统计个数</returns>
        int FetchCount();

        /// <summary>
        /// 返回制定某一范围的数据集合
        /// </summary>
        /// <param name="startIndex">起始位置</param>
        /// <param name="count">提取个数</param>
        /// <returns> 指定范围内的数据 </returns>
        IList<T> FetchRange(int startIndex, int count);
    }
}
