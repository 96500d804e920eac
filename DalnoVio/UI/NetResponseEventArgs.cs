/*
 * Holds a URL pointer and a job pointer for one network response. Job is read-only, and the
 * writable Cancel flag starts false.
 */
using System;
using DalnoVio.Core;

namespace DalnoVio.UI
{
    public class NetResponseEventArgs
    {
        private IntPtr m_url;
        private IntPtr m_job;

        private bool m_cancel = false;

        public NetResponseEventArgs(IntPtr url, IntPtr job)
        {
            m_url = url;
            m_job = job;
        }

        public IntPtr Job
        {
            get { return m_job;  }
        }

        public bool Cancel
        {
            get { return m_cancel;  }
            set { m_cancel = value; }
        }
    }
}
