using System;
using System.Collections.Generic;
using System.Management;

namespace Voco.Shared
{
    /// <summary>
    /// Machine facts read through WMI for feedback and metrics. Each returns "" when the query
    /// fails (or WMI is not there); several values are joined with ";".
    /// </summary>
    public static class ManagentTools
    {
        private static string Query(string sClass, string sProperty)
        {
            try
            {
                List<string> vValue = new List<string>();
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT " + sProperty + " FROM " + sClass))
                {
                    foreach (ManagementBaseObject obj in searcher.Get())
                    {
                        vValue.Add(obj[sProperty]?.ToString().Trim());
                    }
                }
                return string.Join(";", vValue);
            }
            catch
            {
                return "";
            }
        }

        public static string GetOsVersion()
        {
            return Query("Win32_OperatingSystem", "Caption") + " " + Environment.OSVersion.Version.ToString();
        }

        public static string GetMachineId()
        {
            return Query("Win32_ComputerSystemProduct", "UUID");
        }

        public static string GetCPU()
        {
            return Query("Win32_Processor", "Name");
        }

        public static string GetGraphicsCard()
        {
            return Query("Win32_VideoController", "Name");
        }

        /// <summary>
        /// Total physical memory in bytes.
        /// </summary>
        public static string GetPhysicalMemory()
        {
            return Query("Win32_ComputerSystem", "TotalPhysicalMemory");
        }
    }
}
