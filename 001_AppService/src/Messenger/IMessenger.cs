namespace AppService.Messenger
{
    using System;

    /// <summary>
    /// 进程间消息传递接口
    /// </summary>
    public interface IMessenger
    {
        /// <summary>
        /// 注册发布数据接收事件
        /// </summary>
        /// <typeparam name="TMessage">传输消息</typeparam>
        /// <param name="recipient">指定注册接收类</param>
        /// <param name="action">发布数据传输</param>
        void Register<TMessage>(object recipient, Action<TMessage> action);

        /// <summary>
        /// 注册发布数据接收事件
        /// </summary>
        /// <typeparam name="TMessage">传输对象的类型</typeparam>
        /// <param name="recipient">指定注册接收类</param>
        /// <param name="token">匹配记号值</param>
        /// <param name="action">发布数据传输</param>
        void Register<TMessage>(object recipient, object token, Action<TMessage> action);

        /// <summary>
        /// 注册发布数据接收事件
        /// </summary>
        /// <typeparam name="TMessage">泛型类型</typeparam>
        /// <param name="recipient">指定注册接收类</param>
        /// <param name="token">匹配记号值</param>
        /// <param name="receiveDerivedMessagesToo">指定为TRUE时允许传输子分量,如派生类型.</param>
        /// <param name="action">发布数据传输</param>
        void Register<TMessage>(object recipient, object token, bool receiveDerivedMessagesToo, Action<TMessage> action);

        /// <summary>
        /// 注册发布数据接收事件
        /// </summary>
        /// <typeparam name="TMessage">泛型类型</typeparam>
        /// <param name="recipient">指定注册接收类</param>
        /// <param name="receiveDerivedMessagesToo">指定为TRUE时允许传输子分量,如派生类型.</param>
        /// <param name="action">发布数据传输</param>
        void Register<TMessage>(object recipient, bool receiveDerivedMessagesToo, Action<TMessage> action);

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <typeparam name="TMessage">泛型类型</typeparam>
        /// <param name="message">消息对象</param>
        void Send<TMessage>(TMessage message);

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <typeparam name="TMessage">泛型类型</typeparam>
        /// <typeparam name="TTarget">目标类型</typeparam>
        /// <param name="message">消息对象</param>
        void Send<TMessage, TTarget>(TMessage message);

        /// <summary>
        /// 发送多个目标的消息
        /// </summary>
        /// <typeparam name="TMessage">泛型类型</typeparam>
        /// <param name="message">消息对象</param>
        /// <param name="token">传递token值</param>
        void Send<TMessage>(TMessage message, object token);

        /// <summary>
        /// 销毁注册对象.
        /// 成功后打断所有的注册.
        /// </summary>
        /// <param name="recipient">移除的类.</param>
        void Unregister(object recipient);

        /// <summary>
        /// 销毁注册对象
        /// 成功后打断所有的注册.
        /// </summary>
        /// <typeparam name="TMessage">泛型类型</typeparam>
        /// <param name="recipient">移除的类.</param>
        void Unregister<TMessage>(object recipient);

        /// <summary>
        /// 销毁注册对象
        /// 成功后打断所有的注册.
        /// </summary>
        /// <typeparam name="TMessage">泛型类型</typeparam>
        /// <param name="recipient">移除的类.</param>
        /// <param name="token">匹配记号值.</param>
        void Unregister<TMessage>(object recipient, object token);

        /// <summary>
        /// 销毁注册对象
        /// 成功后打断所有的注册.
        /// </summary>
        /// <typeparam name="TMessage">泛型类型</typeparam>
        /// <param name="recipient">移除的类.</param>
        /// <param name="action">指定的消息类型</param>
        void Unregister<TMessage>(object recipient, Action<TMessage> action);

        /// <summary>
        /// 销毁注册对象
        /// 成功后打断所有的注册.
        /// </summary>
        /// <typeparam name="TMessage">泛型类型</typeparam>
        /// <param name="recipient">移除的类.</param>
        /// <param name="token">匹配记号值.</param>
        /// <param name="action">移除目标Action项</param>
        void Unregister<TMessage>(object recipient, object token, Action<TMessage> action);
    }
}
