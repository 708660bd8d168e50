namespace AppService.Core
{
    /// <summary>
    /// 后台执行过程事件
    /// </summary>
    public interface IExecuteWithObject
    {
        /// <summary>
        /// Gets 当前有关连接的目标对象
        /// </summary>
        object Target { get; }

        /// <summary>
        /// 执行当前方法
        /// </summary>
        /// <param name="parameter">委托参数</param>
        void ExecuteWithObject(object parameter);

        /// <summary>
        /// 标记委托为可删除的
        /// </summary>
        void MarkForDeletion();
    }
}
