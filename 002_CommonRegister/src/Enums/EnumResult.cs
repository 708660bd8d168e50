namespace CommonRegister.Enums
{
    /// <summary>
    /// Result codes of the view model runs; each is the value of its EnumResultType counterpart,
    /// so ViewData.ResultType reads them back as that type.
    /// </summary>
    internal enum EnumResult
    {
        OPERATE_SUCCEED = (int)EnumResultType.Success,
        OPERATE_CANCELED = (int)EnumResultType.Cancelled,
        CANCELED = (int)EnumResultType.Cancelled,
        EXCEPTION = (int)EnumResultType.UnkownException
    }
}
