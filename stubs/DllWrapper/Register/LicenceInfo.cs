// Stand-in for the vendor's licence client DllWrapper (its native library and licence server
// can't be had): the limits of a licence; 0 means unlimited.
namespace DllWrapper.Register
{
    public class LicenceInfo
    {
        public int DeviceLimit { get; set; }

        public int PCLimit { get; set; }

        public string Key { get; set; }

        public ulong ExpireTime { get; set; }

        public ulong TimeLimit { get; set; }
    }
}
