/*
 * Codes for messages passed between the host and the web view. Each has an explicit value, so the
 * numbers stay the same even if lines are reordered.
 */
namespace EvneVik.WebView.Enums
{
    public enum MessageType
    {
        /// <summary>
        /// Zero, so an unassigned MessageType field reads as Unknown.
        /// </summary>
        Unknown = 0,
        RpcCallSyncRet = 1,     
        SyncWindowHandle = 2,     
        WindowCreateFailed = 3,    
        CloseWindow = 4,     
        ShowWindow = 5,     
        NavigateToUrl = 6,     
        RpcCall = 7,     
        TitleChanged = 8,     
        DocumentReady = 9,
        ScriptObject = 10, 
        ScriptGetProperty = 11,    
        PaintBitUpdated = 12,      
        CursorChanged = 13,        
        /// <summary>
        /// Codes 14 to 19 carry mouse, wheel, key and resize input.
        /// </summary>
        FireMouseEventToMb = 14,        
        FireMouseWheelEventToMb = 15,        
        FireKeyDownEventToMb = 16,        
        FireKeyUpEventToMb = 17,        
        FireKeyPressEventToMb = 18,        
        FireResizeEventToMb = 19,
        ReloadUrl = 20, 
    }

}
