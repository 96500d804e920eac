/*
 * Holds one flag, WindowCloseAllowed, which starts true and is writable.
 */
namespace DalnoVio.UI
{
    public class WindowClosingEventArgs
    {
        public bool WindowCloseAllowed { get; set; } = true;
    }
}
