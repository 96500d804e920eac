namespace DalnoVio.Enum
{
    /// <summary>
    /// Why the web host ended; passed to Application.Shutdown.
    /// </summary>
    public enum AppShutdownCode
    {
        EmptyParam = 1,
        InvalidParam = 2,
        InitFailed = 3,
        StartFailed = 4,
        ExceptionOccured = 5,
        MainProcessExit = 6,
    }
}
