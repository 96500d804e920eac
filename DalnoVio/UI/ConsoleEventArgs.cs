/*
 * Carries the data of one console message: a level, three native pointers (message, source name
 * and stack trace) and a source line number, all set once in the constructor. Only Level and
 * SourceLine can be read back; the three pointers stay in private fields.
 */
using System;
using DalnoVio.Core;

namespace DalnoVio.UI
{
    public class ConsoleEventArgs
    {
        private wkeConsoleLevel m_level;
        private IntPtr m_message;
        private IntPtr m_sourceName;
        private uint m_sourceLine;
        private IntPtr m_stackTrace;

        public ConsoleEventArgs(wkeConsoleLevel level,
                                IntPtr message,
                                IntPtr sourceName,
                                uint sourceLine,
                                IntPtr stackTrace)
        {
            m_level = level;
            m_message = message;
            m_sourceName = sourceName;
            m_sourceLine = sourceLine;
            m_stackTrace = stackTrace;
        }

        public wkeConsoleLevel Level
        {
            get { return m_level; }
        }

        public uint SourceLine
        {
            get { return m_sourceLine; }
        }
    }
}
