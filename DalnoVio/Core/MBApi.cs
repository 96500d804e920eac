/*
 * Declares the cdecl entry points of node.dll that the host calls, grouped into view and window
 * setup, off-screen input, event callbacks and script values. Views, windows and execution states
 * pass as IntPtr handles, and every script value is a 64-bit long handle that the js functions
 * create, read and take back. Text crosses the boundary in the encoding each declaration sets:
 * UTF-16 for CharSet.Unicode, UTF-8 for LPUTF8Str, ANSI for LPStr. A callback reaches the engine
 * only as a function pointer, so its delegate has to stay referenced on the managed side for as
 * long as the engine may call it.
 */
using System;
using System.Runtime.InteropServices;

namespace DalnoVio.Core
{
    /// <summary>
    /// The functions of node.dll (miniblink's wke API) the host calls. App.Initialize loads the
    /// dll from the program's folder first, so these bind to that copy.
    /// </summary>
    public static class MBApi
    {
        /// <summary>
        /// Every import below names this one module, so all bindings resolve to the same loaded
        /// copy and a rename here moves them together.
        /// </summary>
        private const string Dll = "node.dll";

        // --- engine and views

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeInitialize();

        /// <summary>
        /// Returns a view handle; wkeResize and the off-screen input functions further down take
        /// such a handle.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkeCreateWebView();

        /// <summary>
        /// Takes the window type as a raw int: 0 popup, 1 transparent, 2 control, the same numbers
        /// wkeWindowType declares.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkeCreateWebWindow(int type, IntPtr parent, int x, int y, int width, int height);

        /// <summary>
        /// Reaches the same native function as the int overload, since the enum marshals as its
        /// underlying int.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkeCreateWebWindow(wkeWindowType type, IntPtr parent, int x, int y, int width, int height);

        /// <summary>
        /// Gives the native window handle of a web window, the kind of handle Help.DestroyWindow
        /// takes.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkeGetWindowHandle(IntPtr webWindow);

        /// <summary>
        /// I1 sends the bool as a single byte, the size of a C bool, rather than the default
        /// four-byte Win32 BOOL.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeShowWindow(IntPtr webWindow, [MarshalAs(UnmanagedType.I1)] bool show);

        /// <summary>
        /// The title goes as UTF-8 here; wkeSetWindowTitleW below passes the same text as UTF-16.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetWindowTitle(IntPtr webWindow, [MarshalAs(UnmanagedType.LPUTF8Str)] string title);

        /// <summary>
        /// CharSet.Unicode marshals the title as UTF-16, the form the W-suffixed functions take.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void wkeSetWindowTitleW(IntPtr webWindow, string title);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetHandle(IntPtr webView, IntPtr wnd);

        /// <summary>
        /// Sets the view's width and height in pixels.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeResize(IntPtr webView, int w, int h);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetTransparent(IntPtr webView, [MarshalAs(UnmanagedType.I1)] bool transparent);

        /// <summary>
        /// Drag and drag-and-drop have separate switches, this one and wkeSetDragDropEnable below.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetDragEnable(IntPtr webView, [MarshalAs(UnmanagedType.I1)] bool b);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetDragDropEnable(IntPtr webView, [MarshalAs(UnmanagedType.I1)] bool b);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetOverlayScrollbarsEnabled(IntPtr webView, [MarshalAs(UnmanagedType.I1)] bool b);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetNavigationToNewWindowEnable(IntPtr webView, [MarshalAs(UnmanagedType.I1)] bool b);

        /// <summary>
        /// Switches the view's content-security-policy checks on or off.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetCspCheckEnable(IntPtr webView, [MarshalAs(UnmanagedType.I1)] bool b);

        /// <summary>
        /// debugString goes as ANSI; param passes as a pointer to the array's first byte with no
        /// length beside it.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetDebugConfig(IntPtr webView, [MarshalAs(UnmanagedType.LPStr)] string debugString, byte[] param);

        /// <summary>
        /// Full file path as UTF-16 for the view's cookie storage.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void wkeSetCookieJarFullPath(IntPtr webView, string path);

        /// <summary>
        /// Full path as UTF-16 for the view's localStorage data.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void wkeSetLocalStorageFullPath(IntPtr webView, string path);

        /// <summary>
        /// The user agent goes as UTF-16.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void wkeSetUserAgentW(IntPtr webView, string userAgent);

        /// <summary>
        /// Returns no status; how the load ends is reported through wkeOnLoadingFinish.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void wkeLoadURLW(IntPtr webView, string url);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeReload(IntPtr webView);

        /// <summary>
        /// The page's url as UTF-8.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkeGetURL(IntPtr webView);

        /// <summary>
        /// The text of a wkeString the engine passes to a callback, as UTF-16.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkeGetStringW(IntPtr wkeString);

        /// <summary>
        /// Returns the view's cursor as a wkeCursorInfo number, so that enum's member order has to
        /// follow the engine's numbering.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern wkeCursorInfo wkeGetCursorInfoType(IntPtr webView);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeSetCursorInfoType(IntPtr webView, wkeCursorInfo type);

        // --- input (off-screen)

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool wkeFireMouseEvent(IntPtr webView, uint message, int x, int y, uint flags);

        /// <summary>
        /// x and y are the pointer position in the view; delta is the wheel amount and flags the
        /// key and button state.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool wkeFireMouseWheelEvent(IntPtr webView, int x, int y, int delta, uint flags);

        /// <summary>
        /// Key up and key down take a virtual-key code; each result is a one-byte C bool.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool wkeFireKeyUpEvent(IntPtr webView, uint virtualKeyCode, uint flags, [MarshalAs(UnmanagedType.I1)] bool systemKey);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool wkeFireKeyDownEvent(IntPtr webView, uint virtualKeyCode, uint flags, [MarshalAs(UnmanagedType.I1)] bool systemKey);

        /// <summary>
        /// Key press takes a character code, not a virtual-key code.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool wkeFireKeyPressEvent(IntPtr webView, uint charCode, uint flags, [MarshalAs(UnmanagedType.I1)] bool systemKey);

        // --- callbacks

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnCreateView(IntPtr webView, wkeCreateViewCallback callback, IntPtr param);

        /// <summary>
        /// param is handed back as the second argument of every call of the callback.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnNavigation(IntPtr webView, wkeNavigationCallback callback, IntPtr param);

        /// <summary>
        /// Window callbacks take the web window handle, not a view handle.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnWindowDestroy(IntPtr webWindow, wkeWindowDestroyCallback callback, IntPtr param);

        /// <summary>
        /// The callback's one-byte result is the host's answer on whether the window may close.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnWindowClosing(IntPtr webWindow, wkeWindowClosingCallback callback, IntPtr param);

        /// <summary>
        /// The title arrives as a wkeString and is read with wkeGetStringW.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnTitleChanged(IntPtr webView, wkeTitleChangedCallback callback, IntPtr param);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnDocumentReady2(IntPtr webView, wkeDocumentReady2Callback callback, IntPtr param);

        /// <summary>
        /// Called as a request starts, with its url and job; the callback's byte result stands for
        /// a C bool.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnLoadUrlBegin(IntPtr webView, wkeLoadUrlBeginCallback callback, IntPtr param);

        /// <summary>
        /// The callback gets the loaded bytes as buf with their count in len.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnLoadUrlEnd(IntPtr webView, wkeLoadUrlEndCallback callback, IntPtr param);

        /// <summary>
        /// The callback learns the outcome as a wkeLoadingResult; failedReason is a wkeString.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnLoadingFinish(IntPtr webView, wkeLoadingFinishCallback callback, IntPtr param);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeNetOnResponse(IntPtr webView, wkeNetResponseCallback callback, IntPtr param);

        /// <summary>
        /// Console messages come with their level, source name, line and stack trace.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnConsole(IntPtr webView, wkeConsoleCallback callback, IntPtr param);

        /// <summary>
        /// The callback gets the frame and its new script context.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnDidCreateScriptContext(IntPtr webView, wkeDidCreateScriptContextCallback callback, IntPtr param);

        /// <summary>
        /// The callback gets the pixel buffer, a pointer to the changed wkeRect, and the bitmap's
        /// width and height.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void wkeOnPaintBitUpdated(IntPtr webView, wkePaintBitUpdatedCallback callback, IntPtr param);

        // --- script

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr wkeGlobalExec(IntPtr webView);

        /// <summary>
        /// The script goes as UTF-16; its result comes back as a value handle.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern long wkeRunJSW(IntPtr webView, string script);

        /// <summary>
        /// Needs no execution state: the handle alone carries the type.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern jsType jsTypeOf(long v);

        /// <summary>
        /// JsValueTranslator calls this only after jsTypeOf reports a number.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern double jsToDouble(IntPtr es, long v);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool jsToBoolean(IntPtr es, long v);

        /// <summary>
        /// UTF-16 text the engine keeps only until the next call.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr jsToTempStringW(IntPtr es, long v);

        /// <summary>
        /// jsInt, jsBoolean, jsUndefined and jsNull make values without an execution state.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsInt(int n);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsBoolean([MarshalAs(UnmanagedType.I1)] bool b);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsUndefined();

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsNull();

        /// <summary>
        /// Copies str, marshalled as UTF-16, into a new script string.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern long jsStringW(IntPtr es, string str);

        /// <summary>
        /// Returns an empty array that jsSetAt fills index by index.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsEmptyArray(IntPtr es);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsGetAt(IntPtr es, long obj, int index);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void jsSetAt(IntPtr es, long obj, int index, long v);

        /// <summary>
        /// The length sizes the reads done through jsGetAt.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern int jsGetLength(IntPtr es, long obj);

        /// <summary>
        /// Property names go as UTF-8.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsGet(IntPtr es, long obj, [MarshalAs(UnmanagedType.LPUTF8Str)] string prop);

        /// <summary>
        /// jsGetGlobal and jsSetGlobal read and write properties of the page's global object, names
        /// as UTF-8.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsGetGlobal(IntPtr es, [MarshalAs(UnmanagedType.LPUTF8Str)] string prop);

        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern void jsSetGlobal(IntPtr es, [MarshalAs(UnmanagedType.LPUTF8Str)] string prop, long v);

        /// <summary>
        /// args points at the value handles and argCount says how many; argCount must not exceed
        /// args.Length.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsCall(IntPtr es, long func, long thisObject, long[] args, int argCount);

        /// <summary>
        /// The message goes as UTF-8.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsThrowException(IntPtr es, [MarshalAs(UnmanagedType.LPUTF8Str)] string exception);

        /// <summary>
        /// A script object whose properties the host answers; data stays the caller's until finalize.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsObject(IntPtr es, IntPtr data);

        /// <summary>
        /// Like jsObject, but the script calls the value, which runs data's callAsFunction.
        /// </summary>
        [DllImport(Dll, CallingConvention = CallingConvention.Cdecl)]
        public static extern long jsFunction(IntPtr es, IntPtr data);
    }
}
