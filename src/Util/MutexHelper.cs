using System.Collections.Generic;
using System.Threading;

namespace TormeNex.Util
{
    /// <summary>
    /// Tells the installer engine what the user has done: each message is a named mutex that the
    /// engine can open.
    /// </summary>
    public class MutexHelper
    {
        public enum Messages
        {
            Install_Started
        }

        /// <summary>
        /// A named mutex exists only while a handle to it is open, so the handles are kept for the
        /// life of the process.
        /// </summary>
        private static readonly List<Mutex> m_registered = new List<Mutex>();

        public static void RegisterMessage(Messages message)
        {
            m_registered.Add(new Mutex(false, message.ToString()));
        }
    }
}
