/*
 * Result codes. A few members carry explicit values, some of them negative, and the members after
 * Default take consecutive values from it.
 */
namespace CommonRegister.Enums
{
    internal enum EnumResultType
    {
        Success = 0,
        NotLogonApp = -7,
        BackNoData = -100,
        FailedAndRetry = 12,
        Cancelled = 19,
        DeviceDisconnect = 20,
        DeviceNoSpace = 23,
        DiskNoSpace = 33,
        /// <summary>
        /// Members after Default count up from it: NoDevice is 100001, NoIntrust is 100002, and so
        /// on to Cracked at 100036. Inserting a member here shifts every later value.
        /// </summary>
        Default = 100000,
        NoDevice,
        NoIntrust,
        NoUnlock,
        NoInstall,
        NotRegister,
        ITunesOFFICIALVersionTooLow,
        ITunesMICROSOFTVersionTooLow,
        GetInfoError,
        NullReference,
        FileNotExist,
        UnkownException,
        GetRestoredFilesError,
        UpdateOpenFileError,
        UpdateEditFileError,
        UpdateFileError,
        OpenFailed,
        CreateFileFailed,
        CreateFolderFailed,
        NotEqual,
        NotEnableStart,
        AllFailed,
        IsRunningNow,
        NetworkError,
        Incorrect,
        VertifyCodeError,
        VertifyFailed,
        Missing,
        Too_Recent,
        AgentError,
        Forbidden,
        TwoVertify,
        PartSuccess,
        StatusError,
        NotLegal,
        BlackList,
        Cracked
    }
}
