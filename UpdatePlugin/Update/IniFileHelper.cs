using System.Text;

namespace Zenterix.UpdatePlugin.Update
{
    /// <summary>
    /// The paths in the update argument are written as hex of their UTF-8 bytes, two digits a byte.
    /// </summary>
    public static class IniFileHelper
    {
        /// <summary>
        /// "433A5C56" gives "C:\V"; null gives "".
        /// </summary>
        public static string HexString2String(string sHex)
        {
            return Encoding.UTF8.GetString(System.Convert.FromHexString(sHex ?? ""));
        }
    }
}
