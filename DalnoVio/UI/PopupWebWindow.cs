/*
 * Opens a native web view popup window for pages that ask for a new window, and keeps every popup
 * it spawns alive. Create makes the window, then SetEventHandlers registers the title and
 * new-window callbacks before the view is configured and shown. Each new-window request from a
 * popup builds another PopupWebWindow through the same path, so popups can nest. The static cookie
 * path is computed once per process, when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DalnoVio.Core;
using DalnoVio.Util;

namespace DalnoVio.UI
{
    internal partial class PopupWebWindow
    {
        /// <summary>
        /// Computed once by the static initializer, which has no try/catch, so a folder-creation
        /// failure surfaces as a TypeInitializationException on first use of the class.
        /// </summary>
        private static readonly string CookieJarPath = GetCookieJarFullPath();

        public PopupWebWindow()
        {
        }

        public IntPtr _wkeView;
        /// <summary>
        /// Delegates are held in fields so they stay reachable for as long as the native view may
        /// call them.
        /// </summary>
        private wkeTitleChangedCallback _wkeTitleChangedCallback;
        private wkeCreateViewCallback _wkeCreateViewCallback;
        /// <summary>
        /// Holds every popup spawned from this window so those objects and their callback delegates
        /// are not collected.
        /// </summary>
        private readonly List<PopupWebWindow> _popupWebWindows = new List<PopupWebWindow>();

        public bool Create(IntPtr hWndParent, int width, int height)
        {
            // On failure _wkeView stays IntPtr.Zero and nothing is configured or shown.
            if (!CreateWebViewWindow(hWndParent, width, height))
            {
                return false;
            }
            SetEventHandlers();
            MBApi.wkeSetOverlayScrollbarsEnabled(_wkeView, false);
            MBApi.wkeSetNavigationToNewWindowEnable(_wkeView, true);
            MBApi.wkeSetCspCheckEnable(_wkeView, false);
            MBApi.wkeSetWindowTitle(_wkeView, "");
            MBApi.wkeShowWindow(_wkeView, true);
            return true;
        }

        private void SetEventHandlers()
        {
            _wkeTitleChangedCallback = OnWkeTitleChangedHandler;
            MBApi.wkeOnTitleChanged(_wkeView, _wkeTitleChangedCallback, IntPtr.Zero);

            // Runs for each new-window request: the child gets no parent and the default size, and
            // its view handle is returned so the new page loads there; if the child's Create
            // failed, that handle is IntPtr.Zero.
            _wkeCreateViewCallback = (webView, param, navigationType, url, windowFeatures) =>
            {
                PopupWebWindow popupWebWindow = new PopupWebWindow();
                _popupWebWindows.Add(popupWebWindow);
                popupWebWindow.Create(IntPtr.Zero, WindowDefaultAttributes.DefaultWindowWidth,
                        WindowDefaultAttributes.DefaultWindowHeight);
                return popupWebWindow._wkeView;
            };

            MBApi.wkeOnCreateView(_wkeView, _wkeCreateViewCallback, IntPtr.Zero);
        }

        private bool CreateWebViewWindow(IntPtr hWndParent, int width, int height)
        {
            IntPtr handle = MBApi.wkeCreateWebWindow(wkeWindowType.WKE_WINDOW_TYPE_POPUP, hWndParent, 0, 0, width, height);
            if (handle == IntPtr.Zero)
            {
                return false;
            }
            _wkeView = handle;
            return true;
        }

        private void SetFileSystemPath()
        {
            try
            {
                if (!string.IsNullOrEmpty(CookieJarPath))
                {
                    Logging.Info("Set Cookie Jar Path. path=" + CookieJarPath, TraceMark.GaldalioWeb);
                    MBApi.wkeSetCookieJarFullPath(_wkeView, CookieJarPath);
                }
                string localStoragePath = GetFileSystemFullPath("localStorage");
                if (!string.IsNullOrEmpty(localStoragePath))
                {
                    Logging.Info("Set Local Storage Path. path=" + localStoragePath, TraceMark.GaldalioWeb);
                    MBApi.wkeSetLocalStorageFullPath(_wkeView, localStoragePath);
                }
            }
            catch (Exception e)
            {
                Logging.Exception($"Set Cookie Path Failed! exception=>{e}", TraceMark.GaldalioWeb);
            }
        }

        private static string GetCookieJarFullPath()
        {
            string folder = GetFileSystemFullPath("cookie");

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            // Up to 1000 random GUID names are tried for a file that does not exist yet; if all
            // are taken the empty string is returned, which SetFileSystemPath treats as no cookie
            // path.
            for (int i = 0; i < 1000; i++)
            {
                string guid = $"{Guid.NewGuid()}.tmp";
                string cookieFullPath = Path.Combine(folder, guid);
                if (!File.Exists(cookieFullPath))
                {
                    return cookieFullPath;
                }
            }
            return "";
        }

        private static string GetFileSystemFullPath(string name)
        {
            return Path.Combine(Path.Combine(Path.GetTempPath(), @"huyapc/webview"), name);
        }
    }
}
