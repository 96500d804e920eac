/*
 * Static logging entry points by severity. Every method body here is empty, so calls such as those
 * from App and HostProcessMonitor record nothing.
 */
using System;

namespace DalnoVio
{
    class Logging
    {
        public static void Exception(string Info, int iSatck = 3 )
        {
        }
        public static void Error(string Info, int iSatck = 3)
        {
        }
        public static void Info(string Info, int iSatck = 3)
        {
        }
        public static void Fatal(string Info, int iSatck = 3)
        {
        }
        public static void Warning(string Info, int iSatck = 3)
        {
        }
        public static void Debug(string Info, int iSatck = 3)
        {
        }


    }
}
