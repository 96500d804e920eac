using ZenterixFX.Log;

namespace ZenterixFX.Report
{
    /// <summary>
    /// Quality results of the update; with no report server here they are written to the log.
    /// </summary>
    public static class HyQualityReport
    {
        public enum UpdateResultStatu { kShowNotNeedUpdate, kNotEnoughSpace, kDownloadFail, kSuccess, kUnZipFail }

        public static void updateQuality(UpdateResultStatu eStatu, string sKey)
        {
            if (Metric.bDev)
                return;
            LogUtils.LogInfo(string.Format("quality {0} {1} version={2}", sKey, eStatu, Metric.sVersion), "Report");
        }
    }
}
