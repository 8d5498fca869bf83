/*
 * Trace sink that writes nothing: every overload drops its message.
 */
using System;
using MvvmCross.Platform.Platform;

namespace Ralsavik.Core
{
    public class DebugTrace : IMvxTrace
    {
        /// <summary>
        /// The message delegate is never invoked, so its string is never built.
        /// </summary>
        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
        }

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            try
            {
            }
            catch (FormatException)
            {
                Trace(MvxTraceLevel.Error, tag, "Exception during trace of {0} {1}", level, message);
            }
        }
    }
}
