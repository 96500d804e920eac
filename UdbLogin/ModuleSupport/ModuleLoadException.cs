/*
 * Defines the exceptions used when a module fails to load, and a process-wide list of cleanup
 * handlers that runs at shutdown. ModuleLoadExceptionHandlerException pairs the primary failure,
 * kept as InnerException, with a second exception raised while handling it, and carries both
 * through serialization and ToString. ModuleUninitializer is a single Stack instance created in
 * its static constructor. AddHandler pushes handlers under a shared static lock, and
 * SingletonDomainUnload, subscribed to the current AppDomain's DomainUnload and ProcessExit
 * events, takes the same lock and invokes every stored handler. Because a Stack enumerates from
 * the top, handlers run in reverse order of registration.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Threading;
using System.Collections;

namespace ModuleSupport
{
    /// <summary>
    /// Inside ModuleSupport the bare name Exception means this class, so the other types here spell
    /// out System.Exception to derive from the framework type.
    /// </summary>
    [Serializable]
    internal class Exception : System.Exception
    {
        protected Exception(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public Exception(String message, System.Exception innerException) : base(message, innerException)
        {
        }

        public Exception(String message) : base(message)
        {
        }
    }

    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        /// <summary>
        /// Message text for a second failure that follows the primary load failure; the trailing
        /// newline starts any appended text on its own line.
        /// </summary>
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";

        protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public ModuleLoadException(String message, System.Exception innerException) : base(message, innerException)
        {
        }

        public ModuleLoadException(String message) : base(message)
        {
        }
    }

    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// ToString fills the placeholders: {0} with the runtime type, {1} with Message, {2} with
        /// InnerException as the primary failure and {3} with NestedException.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private System.Exception nestedException;

        public System.Exception NestedException
        {
            get
            {
                return nestedException;
            }
            set
            {
                nestedException = value;
            }
        }

        /// <summary>
        /// Called by the serialization infrastructure; it reads back what GetObjectData stored
        /// under the "NestedException" key, so the two key strings must stay identical.
        /// </summary>
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            NestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
        }

        public ModuleLoadExceptionHandlerException(String message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public override String ToString()
        {
            // A missing inner or nested exception becomes an empty string, so String.Format always
            // gets four non-null arguments and the section markers still appear with blank bodies.
            String inner = InnerException != null ? InnerException.ToString() : String.Empty;
            String nested = NestedException != null ? NestedException.ToString() : String.Empty;
            Object[] args = new Object[4];
            args[0] = GetType();
            args[1] = Message != null ? Message : String.Empty;
            args[2] = inner != null ? inner : String.Empty;
            args[3] = nested != null ? nested : String.Empty;
            return String.Format(formatString, args);
        }

        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call writes the standard exception fields first; the nested exception is
            // then added under its own key.
            base.GetObjectData(info, context);
            info.AddValue("NestedException", NestedException, typeof(System.Exception));
        }
    }

    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : System.Exception
    {
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public OpenMPWithMultipleAppdomainsException() : base()
        {
        }
    }

    internal class ModuleUninitializer : Stack
    {
        /// <summary>
        /// Shared by AddHandler and SingletonDomainUnload, so a push cannot interleave with the
        /// enumeration of the stack.
        /// </summary>
        private static Object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            Boolean lockTaken = false;
            // Marks the following try so its finally block is prepared in advance, letting
            // Monitor.Exit run even under resource pressure.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // This overload sets lockTaken only once the lock is held, so the finally block
                // releases only a lock that was acquired.
                Monitor.Enter(@lock, ref lockTaken);
                // Prepares the handler's target method ahead of time so it can be invoked from the
                // constrained shutdown path.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }
        /// <summary>
        /// Creates the lock before the singleton, so any AddHandler call through
        /// _ModuleUninitializer finds a lock object.
        /// </summary>
        [SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new Object();
            _ModuleUninitializer = new ModuleUninitializer();
        }
        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // One delegate serves both events, and nothing pops the stack, so each event that
            // reaches it runs all stored handlers again.
            EventHandler eventHandler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += eventHandler;
            AppDomain.CurrentDomain.ProcessExit += eventHandler;
        }
        [PrePrepareMethod]
        [SecurityCritical]
        private void SingletonDomainUnload(Object source, EventArgs arguments)
        {
            Boolean lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                // Enumeration starts at the most recent push: handlers registered as A and then B
                // run as B, then A.
                IEnumerator enumerator = GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                        ((EventHandler)(enumerator.Current))(source, arguments);
                }
                finally
                {
                    IDisposable d = enumerator as IDisposable;
                    if (d != null)
                        d.Dispose();
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }
    }
}
