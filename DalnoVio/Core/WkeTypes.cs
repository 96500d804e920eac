/*
 * Mirrors the miniblink types that cross into node.dll: enums whose numbers have to equal the
 * engine's, the wkeRect and jsData structs in native field order, and delegates for the engine's
 * callbacks. Most enums take the default numbering from zero in declaration order, so inserting or
 * moving a member shifts every later number the engine sees. Delegates marshal as function
 * pointers and must stay referenced while the engine holds them.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoVio.Core
{
    // The enums, structs and callbacks of the miniblink API (wke.h) that the host uses. Callbacks are cdecl.

    public enum wkeNavigationType
    {
        /// <summary>
        /// Numbered from 0 in this order, LINKCLICK 0 up to OTHER 5.
        /// </summary>
        WKE_NAVIGATION_TYPE_LINKCLICK,
        WKE_NAVIGATION_TYPE_FORMSUBMITTE,
        WKE_NAVIGATION_TYPE_BACKFORWARD,
        WKE_NAVIGATION_TYPE_RELOAD,
        WKE_NAVIGATION_TYPE_FORMRESUBMITT,
        WKE_NAVIGATION_TYPE_OTHER
    }

    public enum wkeLoadingResult
    {
        /// <summary>
        /// SUCCEEDED is 0, FAILED 1, CANCELED 2.
        /// </summary>
        WKE_LOADING_SUCCEEDED,
        WKE_LOADING_FAILED,
        WKE_LOADING_CANCELED
    }

    public enum wkeWindowType
    {
        /// <summary>
        /// POPUP 0, TRANSPARENT 1, CONTROL 2, the raw ints the int overload of
        /// MBApi.wkeCreateWebWindow also accepts.
        /// </summary>
        WKE_WINDOW_TYPE_POPUP,
        WKE_WINDOW_TYPE_TRANSPARENT,
        WKE_WINDOW_TYPE_CONTROL
    }

    /// <summary>
    /// The engine's cursor kinds; the main process maps these numbers to its cursors.
    /// </summary>
    public enum wkeCursorInfo
    {
        /// <summary>
        /// Numbered from 0 across all five lines: Pointer 0, Hand 2, EastResize 6, MiddlePanning
        /// 20, Move 29, Custom 43.
        /// </summary>
        Pointer, Cross, Hand, IBeam, Wait, Help,
        EastResize, NorthResize, NorthEastResize, NorthWestResize, SouthResize, SouthEastResize, SouthWestResize, WestResize,
        NorthSouthResize, EastWestResize, NorthEastSouthWestResize, NorthWestSouthEastResize, ColumnResize, RowResize,
        MiddlePanning, EastPanning, NorthPanning, NorthEastPanning, NorthWestPanning, SouthPanning, SouthEastPanning, SouthWestPanning, WestPanning,
        Move, VerticalText, Cell, ContextMenu, Alias, Progress, NoDrop, Copy, None, NotAllowed, ZoomIn, ZoomOut, Grab, Grabbing, Custom
    }

    public enum wkeConsoleLevel
    {
        /// <summary>
        /// Starts at 1, so a 0 from the engine has no named member, though the enum still holds it.
        /// </summary>
        Log = 1,
        Warning = 2,
        Error = 3,
        Debug = 4,
        Info = 5,
        RevokedError = 6,
    }

    public enum jsType
    {
        /// <summary>
        /// NUMBER 0 through NULL 7; JsValueTranslator.ToObject returns null for UNDEFINED, NULL and
        /// any number outside this list.
        /// </summary>
        JSTYPE_NUMBER,
        JSTYPE_STRING,
        JSTYPE_BOOLEAN,
        JSTYPE_OBJECT,
        JSTYPE_FUNCTION,
        JSTYPE_UNDEFINED,
        JSTYPE_ARRAY,
        JSTYPE_NULL,
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct wkeRect
    {
        /// <summary>
        /// Four ints in x, y, w, h order, 16 bytes, laid out to read the rect pointer a paint
        /// callback receives.
        /// </summary>
        public int x;
        public int y;
        public int w;
        public int h;
    }

    /// <summary>
    /// A script object or function made by the host: the engine calls these back for it and
    /// finalize when the script no longer holds it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct jsData
    {
        /// <summary>
        /// ByValTStr with Ansi embeds a fixed 100-char buffer in the struct; a longer name is cut
        /// to fit with its terminator, so at most 99 characters survive.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
        public string typeName;
        /// <summary>
        /// Delegate fields marshal as function pointers, a null delegate as a null pointer;
        /// JsExternalObject leaves the property pair null for functions and callAsFunction null for
        /// objects.
        /// </summary>
        public jsGetPropertyCallback propertyGet;
        public jsSetPropertyCallback propertySet;
        public jsFinalizeCallback finalize;
        public jsCallAsFunctionCallback callAsFunction;
    }

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate IntPtr wkeCreateViewCallback(IntPtr webView, IntPtr param, wkeNavigationType navigationType, IntPtr url, IntPtr windowFeatures);

    /// <summary>
    /// The byte stands for a C bool; nonzero lets the navigation go on.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate byte wkeNavigationCallback(IntPtr webView, IntPtr param, wkeNavigationType navigationType, IntPtr url);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    public delegate bool wkeWindowDestroyCallback(IntPtr webWindow, IntPtr param);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    public delegate bool wkeWindowClosingCallback(IntPtr webWindow, IntPtr param);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void wkeTitleChangedCallback(IntPtr webView, IntPtr param, IntPtr title);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void wkeDocumentReady2Callback(IntPtr webView, IntPtr param, IntPtr frame);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate byte wkeLoadUrlBeginCallback(IntPtr webView, IntPtr param, IntPtr url, IntPtr job);

    /// <summary>
    /// buf holds len bytes of the loaded content.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void wkeLoadUrlEndCallback(IntPtr webView, IntPtr param, IntPtr url, IntPtr job, IntPtr buf, int len);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void wkeLoadingFinishCallback(IntPtr webView, IntPtr param, IntPtr url, wkeLoadingResult result, IntPtr failedReason);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate byte wkeNetResponseCallback(IntPtr webView, IntPtr param, IntPtr url, IntPtr job);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void wkeConsoleCallback(IntPtr webView, IntPtr param, wkeConsoleLevel level, IntPtr message, IntPtr sourceName, uint sourceLine, IntPtr stackTrace);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void wkeDidCreateScriptContextCallback(IntPtr webView, IntPtr param, IntPtr frame, IntPtr context, int extensionGroup, int worldId);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void wkePaintBitUpdatedCallback(IntPtr webView, IntPtr param, IntPtr buf, IntPtr rect, int width, int height);

    /// <summary>
    /// propertyName is a UTF-8 C string, which JsExternalObject reads with PtrToStringUTF8; the
    /// result is a value handle.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate long jsGetPropertyCallback(IntPtr es, long obj, IntPtr propertyName);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.I1)]
    public delegate bool jsSetPropertyCallback(IntPtr es, long obj, IntPtr propertyName, long value);

    /// <summary>
    /// args points at argCount value handles stored as longs; RpcJsExternalObject copies them out
    /// with Marshal.Copy.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate long jsCallAsFunctionCallback(IntPtr es, long obj, IntPtr args, int argCount);

    /// <summary>
    /// Receives the jsData block's pointer, which JsExternalObject frees here with FreeHGlobal.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void jsFinalizeCallback(IntPtr data);
}
