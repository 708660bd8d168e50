namespace CommonRegister
{
    /// <summary>
    /// Selects which view the shared registration window shows.
    /// </summary>
    public enum RegisterState
    {
        None,
        /// <summary>
        /// 可注册的
        /// </summary>
        CanRegister,
        /// <summary>
        /// 注册中
        /// </summary>
        IsRegisting,
        /// <summary>
        /// 注册成功
        /// </summary>
        RegisterSuccess,
        /// <summary>
        /// 未联网
        /// </summary>
        RegisterOutOffNetWork,
        /// <summary>
        /// 注册失败
        /// </summary>
        RegisterFailed,
        /// <summary>
        /// 黑名单或无卡
        /// </summary>
        BlackOrWithOutAccount
    }
}
