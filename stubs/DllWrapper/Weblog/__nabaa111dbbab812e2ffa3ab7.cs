// Stand-in for the vendor's licence client DllWrapper (its native library and licence server
// can't be had). It always refuses: no registration succeeds, and every check answers NotExist.
// Device ids are only kept in memory.
using System.Collections.Generic;
using System.Threading.Tasks;
using DllWrapper.Register;

namespace DllWrapper.Weblog
{
    public class __nabaa111dbbab812e2ffa3ab7
    {
        private static readonly __nabaa111dbbab812e2ffa3ab7 _instance = new __nabaa111dbbab812e2ffa3ab7();

        private readonly List<string> _deviceIds = new List<string>();

        public static __nabaa111dbbab812e2ffa3ab7 Instance()
        {
            return _instance;
        }

        public event CheckRegisterValidEventHandler CheckRegisterValidEvent;

        public bool Register(string email, string code)
        {
            return false;
        }

        public bool IsRegsitered()
        {
            return false;
        }

        /// <summary>
        /// The answer arrives on a worker task, as the server's would.
        /// </summary>
        public void CheckRegisterInfoValid(bool isRegister)
        {
            Task.Run(() => CheckRegisterValidEvent?.Invoke(this, RegisterResult.NotExist));
        }

        public void RemoveRegisterInfo()
        {
            lock (_deviceIds)
            {
                _deviceIds.Clear();
            }
        }

        public string GetRegEmail()
        {
            return string.Empty;
        }

        public string GetRegCode()
        {
            return string.Empty;
        }

        public LicenceInfo GetLicenceInfo()
        {
            return new LicenceInfo();
        }

        public ulong GetExpiresTime()
        {
            return 0;
        }

        public int GetRecordPCCount()
        {
            return 0;
        }

        public void AddDeviceID(string id)
        {
            lock (_deviceIds)
            {
                _deviceIds.Add(id);
            }
        }

        public bool ExistDeviceID(string id)
        {
            lock (_deviceIds)
            {
                return _deviceIds.Contains(id);
            }
        }

        public int GetUsedDeviceCount()
        {
            lock (_deviceIds)
            {
                return _deviceIds.Count;
            }
        }

        public WebPage CheckWebPageUrlOnStart()
        {
            return null;
        }
    }
}
