/*
 * Reports update outcomes as HTTP GET requests to two fixed telemetry endpoints, each tagged with
 * a machine id. Building a reporter first queries WMI for the first IP-enabled adapter's MAC
 * address, a processor id, a base board serial number and the first disk drive's signature. It
 * then appends the current Windows account name and replaces the whole string with its MD5 hex
 * digest. ReportUpdateResult lazily creates one shared reporter and builds the event key.
 * NormalEvent adds the machine id and sends the key to both endpoints through HttpReport, and
 * failures in the WMI queries, the hashing and the requests are swallowed.
 */
using System;

using System.IO;

using Microsoft.Win32;




using System.Xml.XPath;


using System.Management;

using System.Text;

using System.Net;



namespace Zenterix.UpdatePlugin.Report

{
    public class SingleInstance

    {
        /// <summary>
        /// The hardware fragments are static and shared, so every construction re-runs the WMI
        /// queries into these same fields, and sMachineId holds the id computed last.
        /// </summary>
        static string sMacString = "";

        static string sCpuString = "";

        static string sBordString = "";

        static string sDiskString = "";

        static string sMachineId = "";


        /// <summary>
        /// Endpoint templates that already carry their query string, which is why NormalEvent
        /// appends further parameters with a leading ampersand.
        /// </summary>
        string _reporthuyapc = "http://ylog.telemetry.example/c.gif?act=/event&pro=zenterix_pcexe&dty=live";

        string _newReportZenterixPC = "http://ylog2.telemetry.example/d.gif?act=/event&pro=zenterix_pcexe&dty=live&rid=ods_action_log";


        public SingleInstance()
        {
            // Must run before the concatenation below. A fragment whose query failed keeps its
            // earlier value, which is empty on first use, and so adds nothing to the id.
            _initMidString();
            sMachineId = sMacString + sCpuString + sDiskString + sBordString + System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            // The MD5 digest turns the variable-length fragments into a fixed 32-character
            // lowercase hex id.
            sMachineId = GetStringMD5(sMachineId);
        }

        /// <summary>
        /// All four queries share one try block. An exception in an earlier query skips the later
        /// ones: a null MacAddress on an IP-enabled adapter throws in ToString and leaves the CPU,
        /// board and disk fragments unset.
        /// </summary>
        private static void _initMidString()
        {
            try
            {
                //获取网卡硬件地址
                {
                    ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");

                    if(null != mc)
                    {
                        ManagementObjectCollection moc = mc.GetInstances();

                        if(null != moc)
                        {
                            foreach(ManagementObject mo in moc)
                            {
                                // Only adapters with IP enabled are considered, and the first one
                                // with a non-empty MAC address wins.
                                if((bool)mo["IPEnabled"] == true)
                                {
                                    sMacString = mo["MacAddress"].ToString();
                                    if(sMacString.Length > 0)
                                    {
                                        break;
                                    }
                                }

                            }
                        }
                    }      
                }

                //获取CPU序列号
                {
                    ManagementClass mc = new ManagementClass("win32_processor");

                    if(null != mc)
                    {
                        ManagementObjectCollection moc = mc.GetInstances();

                        if(null != moc)
                        {
                            foreach(ManagementObject mo in moc)
                            {
                                // The first processor reporting a non-empty id is used, so on
                                // multi-processor machines the later ones are ignored.
                                sCpuString = mo["processorid"].ToString();
                                if(sCpuString.Length > 0)
                                {
                                    break;
                                }
                            }
                        }
                    }       
                }

                //获取主板序列号
                {
                    ManagementClass mc = new ManagementClass("Win32_BaseBoard");

                    if(null != mc)
                    {
                        ManagementObjectCollection moc = mc.GetInstances();

                        if(null != moc)
                        {
                            foreach(ManagementObject mo in moc)
                            {
                                // The serial is appended to whatever sBordString already holds,
                                // and the loop stops as soon as the string is non-empty.
                                sBordString += mo.Properties["SerialNumber"].Value.ToString();
                                if(sBordString.Length > 0)
                                {
                                    break;
                                }

                            }
                        }
                    }     
                }

                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher();

                    if(null != searcher)
                    {
                        // An empty condition selects every disk drive, while the property list
                        // limits the data fetched to PNPDeviceID and Signature.
                        searcher.Query = new SelectQuery("Win32_DiskDrive", "", new string[] { "PNPDeviceID", "Signature" });

                        ManagementObjectCollection vols = searcher.Get();

                        if(null != vols)
                        {
                            ManagementObjectCollection.ManagementObjectEnumerator emu = vols.GetEnumerator();

                            if(null != emu)
                            {
                                // The result of MoveNext is not checked, and only the first drive
                                // returned is read.
                                emu.MoveNext();

                                ManagementBaseObject vol = emu.Current;

                                // 获取磁盘物理ID  
                                if(null != vol)
                                {
                                    // Both the property and its value are checked, so a drive
                                    // whose signature value is null leaves sDiskString unchanged.
                                    if(null != vol.Properties["signature"] && null != vol.Properties["signature"].Value)
                                    {
                                        sDiskString = vol.Properties["signature"].Value.ToString().Trim();
                                    }
                                }
                            }
                        }
                    } 
                }
            }
            catch(Exception ex)
            {
                
            }
        }


        /// <summary>
        /// string.Format writes the member's name, so a result such as DownloadFaild becomes the
        /// first segment of the event key.
        /// </summary>
        public enum UpdateResult { Success, DownloadFaild, SetupSuccess, SetupFaild }

        /// <summary>
        /// Created on the first ReportUpdateResult call, so later reports reuse its machine id
        /// without repeating the WMI queries.
        /// </summary>
        private static SingleInstance _updateReporter;

        /// <summary>
        /// 上报更新结果: one event named by the result, carrying the rule, environment and user.
        /// </summary>
        public static void ReportUpdateResult(UpdateResult eResult, int iRuleId, int iIsTestEnv, string sZenterixUA, string sGuid, long lUid)
        {
            if (_updateReporter == null)
                _updateReporter = new SingleInstance();
            // Only the UA is escaped, and a null UA becomes empty. For example, Success, rule 12,
            // test 0, UA "a b", guid g and uid 7 give
            // "Success&ruleid=12&test=0&ua=a%20b&guid=g&uid=7".
            _updateReporter.NormalEvent(string.Format("{0}&ruleid={1}&test={2}&ua={3}&guid={4}&uid={5}", eResult, iRuleId, iIsTestEnv, Uri.EscapeDataString(sZenterixUA ?? ""), sGuid, lUid));
        }


        public void NormalEvent(string sEventKey)
        {
            try
            {
                // HttpReport catches its own exceptions, so a failed first request still lets the
                // second run. The calling thread waits for both in turn, each GetResponse bounded
                // by three seconds.
                HttpReport(_reporthuyapc + "&mid=" + sMachineId + "&eid=UpdateVersion/" + sEventKey);

                HttpReport(_newReportZenterixPC + "&mid=" + sMachineId + "&eid=UpdateVersion/" + sEventKey);

            }
            catch(Exception ex)
            {
                
            }
        }


        /// <summary>
        /// Sends one GET to the given URL, reads the response body to the end and discards it, then
        /// closes the response. Null or empty input sends nothing.
        /// </summary>
        public static void HttpReport(string sReport)
        {
            try
            {
                if(string.IsNullOrEmpty(sReport))
                {
                    return;
                }

                HttpWebRequest kWebRequest = (HttpWebRequest)WebRequest.Create(sReport);
                kWebRequest.Method = "GET";
                kWebRequest.Timeout = 3000;
                HttpWebResponse kResponse = (HttpWebResponse)kWebRequest.GetResponse();
                StreamReader kResponseStream = new StreamReader(kResponse.GetResponseStream());
                kResponseStream.ReadToEnd();
                kResponse.Close();
                kResponseStream.Close();
            }
            catch(Exception err)
            {
                
            }
        }


        /// <summary>
        /// Hashes the UTF-8 bytes and writes each byte as two lowercase hex digits, so byte 0x0A
        /// becomes "0a" and the 16-byte digest becomes 32 characters. Empty input returns an empty
        /// string, and any exception returns the input unhashed.
        /// </summary>
        private static string GetStringMD5(string OriString)
        {
            try
            {
                if(OriString.Length == 0)
                    return "";

                System.Security.Cryptography.MD5CryptoServiceProvider m5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                byte[] src = System.Text.Encoding.UTF8.GetBytes(OriString);
                byte[] dest = m5.ComputeHash(src);
                System.Text.StringBuilder md5 = new System.Text.StringBuilder();
                for(int i = 0; i < dest.Length; i++)
                {
                    md5.Append(dest[i].ToString("x2"));
                }
                return md5.ToString();
            }
            catch(Exception e)
            {
                
            }
            return OriString;
        }
    }

}
