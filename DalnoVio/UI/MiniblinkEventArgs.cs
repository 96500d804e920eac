/*
 * Event-argument classes that carry the engine's raw handles from its callbacks to handlers.
 * String handles become text only when URL or Title is read. CreateViewEventArgs and
 * NavigateEventArgs hold a result a handler may set, and the callback that built them returns that
 * result to the engine. Only CreateViewEventArgs derives from MiniblinkEventArgs; the others keep
 * no view handle.
 */
using DalnoVio.Core;

namespace DalnoVio.UI
{
    /// <summary>
    /// The source view goes to the base class. The url and window features are kept as raw handles
    /// but are not exposed by any member.
    /// </summary>
    public class CreateViewEventArgs : MiniblinkEventArgs
    {
        private wkeNavigationType m_type;
        private System.IntPtr m_url;
        private System.IntPtr m_windowFeatures;
        /// <summary>
        /// This is the handle that OnWkeCreateViewHandler returns to the engine as the view for the
        /// new window.
        /// </summary>
        private System.IntPtr m_result;

        public CreateViewEventArgs(System.IntPtr webView, wkeNavigationType navigationType, System.IntPtr url, System.IntPtr windowFeatures)
            : base(webView)
        {
            this.m_type = navigationType;
            this.m_url = url;
            this.m_windowFeatures = windowFeatures;
            // The new view handle starts as the source view; a handler sets it to another view to
            // open a separate one.
            this.m_result = webView;
        }

        public wkeNavigationType NavigationType
        {
            get { return m_type; }
        }

        /// <summary>
        /// OnWkeCreateViewHandler sets this to the popup window's view when the popup is created.
        /// Otherwise the source view from the constructor is returned, and the page's own view
        /// takes the new window.
        /// </summary>
        public System.IntPtr NewWebViewHandle
        {
            get { return m_result; }
            set { m_result = value; }
        }

    }


    public class NavigateEventArgs
    {
        private wkeNavigationType m_type;
        private System.IntPtr m_url;
        /// <summary>
        /// The navigation callback turns this into its byte reply: true gives 0 and false gives 1.
        /// </summary>
        private bool m_result;

        public NavigateEventArgs(wkeNavigationType navigationType, System.IntPtr url)
        {
            this.m_type = navigationType;
            this.m_url = url;
        }

        public wkeNavigationType NavigationType
        {
            get { return m_type; }
        }

        /// <summary>
        /// This calls wkeGetStringW and reads the result as UTF-16 on every access, and nothing is
        /// cached.
        /// </summary>
        public string URL
        {
            get { return System.Runtime.InteropServices.Marshal.PtrToStringUni(MBApi.wkeGetStringW(m_url)); }
        }

        /// <summary>
        /// Set by a handler to stop the navigation; false unless it is changed.
        /// </summary>
        public bool Cancel
        {
            get { return this.m_result; }
            set
            {
                this.m_result = value;
            }
        }
    }

    public class TitleChangeEventArgs
    {
        private System.IntPtr m_title;

        public TitleChangeEventArgs(System.IntPtr title)
        {
            this.m_title = title;
        }

        public string Title
        {
            // As with NavigateEventArgs.URL, this converts through wkeGetStringW on each read.
            get { return System.Runtime.InteropServices.Marshal.PtrToStringUni(MBApi.wkeGetStringW(m_title)); }
        }
    }

    public class DocumentReadyEventArgs
    {
        /// <summary>
        /// The field is public, so Url does not protect it from being changed.
        /// </summary>
        public string m_url;
        private System.IntPtr m_frame;

        public DocumentReadyEventArgs(string url, System.IntPtr frame)
        {
            this.m_url = url;
            this.m_frame = frame;
        }


        public string Url
        {
            get { return this.m_url; }
        }

        /// <summary>
        /// The engine's frame handle is passed through unchanged.
        /// </summary>
        public System.IntPtr Frame
        {
            get { return m_frame; }
        }
    }

    public class LoadUrlBeginEventArgs
    {
        private System.IntPtr m_url;
        private System.IntPtr m_job;
        private bool m_cancel;

        /// <summary>
        /// The webView argument is not kept, and Cancel starts as false.
        /// </summary>
        public LoadUrlBeginEventArgs(System.IntPtr webView, System.IntPtr url, System.IntPtr job)
        {
            this.m_url = url;
            this.m_job = job;
        }

        public System.IntPtr Job
        {
            get { return this.m_job; }
        }

        /// <summary>
        /// Nothing in this class reads the value; it only carries what a handler sets.
        /// </summary>
        public bool Cancel
        {
            get { return this.m_cancel; }
            set { this.m_cancel = value; }
        }
    }

    public class LoadUrlEndEventArgs
    {
        private System.IntPtr m_url;
        private System.IntPtr m_job;
        private System.IntPtr m_buf;
        /// <summary>
        /// The byte count of the data that m_buf points to; neither field is exposed.
        /// </summary>
        private int m_len;

        public LoadUrlEndEventArgs(System.IntPtr url, System.IntPtr job, System.IntPtr buf, int len)
        {
            this.m_url = url;
            this.m_job = job;
            this.m_buf = buf;
            this.m_len = len;
        }

        public System.IntPtr Job
        {
            get { return this.m_job; }
        }
    }

    public class LoadingFinishEventArgs
    {
        private System.IntPtr m_url;
        private wkeLoadingResult m_loadingResult;
        private System.IntPtr m_failedReason;

        public LoadingFinishEventArgs(System.IntPtr url, wkeLoadingResult result, System.IntPtr failedReason)
        {
            this.m_url = url;
            this.m_loadingResult = result;
            this.m_failedReason = failedReason;
        }

        /// <summary>
        /// The title, failure reason and url handles are held, but only this result is exposed.
        /// </summary>
        public wkeLoadingResult LoadingResult
        {
            get { return m_loadingResult; }
        }
    }
}
