namespace ZenterixFX.Report
{
    /// <summary>
    /// Version and environment that every report of this process carries.
    /// </summary>
    public static class Metric
    {
        internal static string sVersion = "";

        /// <summary>
        /// A development environment drops every report.
        /// </summary>
        internal static bool bDev;

        public static void UsingMetric(string sAppVersion, bool bIsDev)
        {
            sVersion = sAppVersion;
            bDev = bIsDev;
        }
    }
}
