namespace DalnoVio.Core
{
    /// <summary>
    /// Marks the log lines of the browser classes. Logging takes the mark where its stack depth
    /// goes, so the mark is the default depth.
    /// </summary>
    public class TraceMark
    {
        public const int GaldalioWeb = 3;
    }
}
