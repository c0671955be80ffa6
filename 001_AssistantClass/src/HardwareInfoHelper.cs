/*
 * Gathers machine identification details from WMI classes, environment variables and the native
 * ARP call. Instance() creates one shared object on first use, and its constructor finds a local
 * IPv4 address, resolves that address to a MAC through SendARP, and joins both into HardWareInfo.
 * The remaining getters are private and are not called by the constructor, so fields such as CpuID
 * or DiskID keep their initial values on that object. Every WMI getter catches exceptions and
 * returns "unknow" instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Management;
using System.Xml.Serialization;

namespace AssistantClass
{
    /// <summary>
    /// 硬件信息类
    /// </summary>
    [Serializable]
    public class HardwareInfoHelper
    {
        /// <summary>
        /// Created on the first Instance() call and returned by every later call.
        /// </summary>
        private static HardwareInfoHelper _instance;

        /// <summary>
        /// SendARP resolves an IPv4 address to a hardware address. inet_addr turns a dotted string
        /// into the 32-bit network-order value SendARP expects.
        /// </summary>
        [DllImport("Iphlpapi.dll")]
        private static extern int SendARP(Int32 DestIP, Int32 SrcIP, ref Int64 MacAddr, ref Int32 PhyAddrLen);
        [DllImport("Ws2_32.dll")]
        private static extern Int32 inet_addr(string ipaddr);

        /// <summary>
        /// Uses "≈" as the separator inside HardWareInfo.
        /// </summary>
        public static HardwareInfoHelper Instance()
        {
            if (_instance == null)
                _instance = new HardwareInfoHelper("≈");
            return _instance;
        }

        #region 构造函数
        protected HardwareInfoHelper(string encrypt = "≈")
        {
            // The IP is read first because the MAC lookup takes it as its target.
            IpAddress = GetIpAddress();
            MacAddress = GetMacAddrRemote(IpAddress);
            string hardWareInfo = MacAddress + "{0}" + IpAddress + "{0}";
            hardWareInfo = string.Format(hardWareInfo, encrypt);
            this.HardWareInfo = hardWareInfo;
        }
        #endregion

        #region 硬件信息

        //cpu序列号
        public string CpuID = null;

        public string MacAddress = null;//mac地址
        public string DiskID = null;//硬盘ID
        public string IpAddress = null;//IP地址
        public string LoginUserName = null;//登录用户名
        public string ComputerName = null;//计算机名
        public string SystemType = null;//系统类型
        public string TotalPhysicalMemory = null; //物理内存 
        public string BiosNumber; //BIOS编号
        /// <summary>
        /// The only composite value the constructor fills in.
        /// </summary>
        public string HardWareInfo = null;//硬件指纹

        /// <summary>
        /// Walks every Win32_Processor instance and keeps the ProcessorId of the last one, so on a
        /// machine with several processors only the last one counts.
        /// </summary>
        string GetCpuID()
        {
            try
            {
                string cpuInfo = "";//cpu序列号
                ManagementClass cimobject = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = cimobject.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                }
                moc = null;
                cimobject = null;
                return cpuInfo;
            }
            catch
            {
                return "unknow";
            }
        }

        /// <summary>
        /// Keeps only adapters with IPEnabled set and skips those whose ServiceName contains any of
        /// the listed substrings. From the rest it collects addresses, and the first one in WMI
        /// enumeration order is returned.
        /// </summary>
        string GetIpAddress()
        {
            try
            {
                List<string> list = new List<string>();

                ManagementClass mc;//ManagementClass类支持从Windows Management Instrumentation (WMI)管理对象获取已注册管理类信息的能力
                mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                  string name=  mo["ServiceName"] as string;
                    #region
                        if ((bool)mo["IPEnabled"] == false)
                        {
                            continue;
                        }
                        // The service name is lower-cased before each test, so the match ignores
                        // case.
                        if (name.ToLower().Contains("vmnetadapter") 
                            || name.ToLower().Contains("ppoe") 
                            || name.ToLower().Contains("bthpan") 
                            || name.ToLower().Contains("tapvpn")
                            || name.ToLower().Contains("ndisip")
                            || name.ToLower().Contains("sinforvnic")
                        )
                        {
                            continue;
                        }
                        // IPAddress is a string array that may be missing. When the cast yields
                        // null, the adapter adds nothing.
                        string[] ipAddresses = mo["IPAddress"] as string[];
                        if (ipAddresses != null)
                        {
                            foreach (string ip in ipAddresses)
                            {
                                if (ip != "0.0.0.0" && !ip.Contains("::"))
                                {
                                    list.Add(ip);
                                }
                            }
                        }
                        mo.Dispose();
                    #endregion
                }
                // If no adapter passes the filters, the result is "unknow" and not an empty
                // string.
                return list.Count > 0 ? list[0] : "unknow"; 
            }
            catch (Exception ex)
            {
                return "unknow";
            }
        }

        /// <summary>
        /// SendARP writes up to six bytes into the low end of the 64-bit MacAddr, and its return
        /// code is not checked. If it fills nothing, MacAddr stays 0 and the method returns
        /// "00-00-00-00-00-00".
        /// </summary>
        public static string GetMacAddrRemote(string RemoteIP)//求对方(目标)的网卡物理地址,要求RemoteIP与本地IP属于一个网段
        {
            StringBuilder m = new StringBuilder("");  //定义为local类型  
            try
            {
                int rec = inet_addr(RemoteIP);  //把"x.x.x.x"这样的RemoteIP转换为4字节整数  
                long MacAddr = 0; //Mac地址  
                int length = 6;  //长度,读取6个字节为mac地址（为物理地址）  
                SendARP(rec, 0, ref MacAddr, ref length); //动态链接库，获取  
                // On a little-endian machine the first MAC byte is the lowest-order byte, so it
                // ends up as the last two hex digits. Padding to 12 digits keeps leading zero
                // bytes.
                string tmp = Convert.ToString(MacAddr, 16).PadLeft(12, '0');  //转换为字符串，并用'0'补齐12位长度的字符串  
                tmp = tmp.ToUpper(); //字母转换成相应大写  
                // Pairs are read from the right end backwards to put the bytes back in wire order.
                // For example, hex "1A2B3C4D5E6F" becomes "6F-5E-4D-3C-2B-1A".
                int x = 12;//下面的代码，将12个字符每2个之间插入“-”字符  
                for (int i = 0; i < 6; i++)
                {
                    if (i == 5)
                    {
                        m.Append(tmp.Substring(x - 2, 2));  //最后两位直接加到字符串尾部  
                    }
                    else
                    {
                        m.Append(tmp.Substring(x - 2, 2) + "-"); //i < 5时, +"-", 如 x = 12时，结果可以为AF-12-20-3C-FF-1A  
                    }
                    x -= 2;
                }
                return m.ToString();

            }
            catch
            {
                return "unknow";
            }
        }

        /// <summary>
        /// Returns the Model text of the last Win32_DiskDrive instance, not a serial number.
        /// </summary>
        string GetDiskID()
        {
            try
            {
                string diskInfo = "";//hdd序列号
                ManagementClass cimobject = new ManagementClass("Win32_DiskDrive");
                ManagementObjectCollection moc = cimobject.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    diskInfo = (string)mo.Properties["Model"].Value;
                }
                moc = null;
                cimobject = null;
                return diskInfo;
            }
            catch
            {
                return "unknow";
            }
        }

        /// <summary>
        /// Takes UserName from Win32_ComputerSystem. If WMI reports no user, ToString throws and
        /// the method returns "unknow".
        /// </summary>
        string GetUserName()
        {
            try
            {
                string userName = "";
                ManagementClass cimobject = new ManagementClass("Win32_ComputerSystem");
                ManagementObjectCollection moc = cimobject.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    userName = mo["UserName"].ToString();
                }
                moc = null;
                cimobject = null;
                return userName;
            }
            catch
            {
                return "unknow";
            }
        }

        string GetSystemType()
        {
            try
            {
                string systemType = "";
                ManagementClass cimobject = new ManagementClass("Win32_ComputerSystem");
                ManagementObjectCollection moc = cimobject.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    systemType = mo["SystemType"].ToString();
                }
                moc = null;
                cimobject = null;
                return systemType;
            }
            catch
            {
                return "unknow";
            }
        }

        /// <summary>
        /// WMI reports TotalPhysicalMemory in bytes, and the value is returned as a decimal string.
        /// </summary>
        string GetTotalPhysicalMemory()
        {
            try
            {
                string totalPhysicalMemory = "";
                ManagementClass cimobject = new ManagementClass("Win32_ComputerSystem");
                ManagementObjectCollection moc = cimobject.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    totalPhysicalMemory = mo["TotalPhysicalMemory"].ToString();
                }
                moc = null;
                cimobject = null;
                return totalPhysicalMemory;
            }
            catch
            {
                return "unknow";
            }
        }

        string GetComputerName()
        {
            try
            {
                // GetEnvironmentVariable returns null when the variable is not set, so the result
                // can be null as well as "unknow".
                return System.Environment.GetEnvironmentVariable("ComputerName");
            }
            catch
            {
                return "unknow";
            }
        }

        #endregion
    }
}
