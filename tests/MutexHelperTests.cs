/*
 * Checks that the mutex RegisterMessage makes can still be opened after forced garbage collection.
 */
using System;
using System.Threading;
using TormeNex.Util;
using Xunit;

namespace TormeNex.Tests
{
    public class MutexHelperTests
    {
        [Fact]
        public void RegisterMessage_LeavesTheNamedMutexOpenForTheEngine()
        {
            Mutex opened;
            // The name must be free at first, or the later check would prove nothing.
            Assert.False(Mutex.TryOpenExisting("Install_Started", out opened));

            MutexHelper.RegisterMessage(MutexHelper.Messages.Install_Started);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Assert.True(Mutex.TryOpenExisting("Install_Started", out opened));
            opened.Dispose();
        }
    }
}
