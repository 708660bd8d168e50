// Stand-in for the vendor's licence client DllWrapper (its native library and licence server
// can't be had): the answers the licence server can give.
namespace DllWrapper.Register
{
    public enum RegisterResult
    {
        Success,
        Failed,
        NotExist,
        Outdated,
        MachineNumError,
        Error,
        Empty,
        NoNetWork,
        OutOfDevice,
        RegisterSuccess,
        InvaliedRegisterCode,
        InvaliedPrefixCode,
        BlackRegisterCode,
        ExceededPCCount,
        ExceededDeviceCount,
        CannotFindRegisterCode,
        RegisterOutOffNetWork,
        ExceededDeviceCountOnRegister
    }

    public delegate void CheckRegisterValidEventHandler(object sender, RegisterResult result);
}
