/*
 * Tests run delegates through two IProxyProcessor implementations. PlainProcessor runs the work
 * and returns its result. SyncedAnotherThreadProcessor, given no user or an empty password, runs
 * the work on the caller's thread and lets exceptions from the work reach the caller.
 */
using System;
using System.Threading;
using Xunit;

namespace CydeTec.ConnectorsFramework.Tests
{
    public class ProcessorTests
    {
        [Fact]
        public void PlainProcessorRunsTheWorkAndReturnsItsResult()
        {
            using (IProxyProcessor processor = new PlainProcessor())
            {
                var ran = false;
                processor.Process(() => { ran = true; }, "/p");

                Assert.Equal(42, processor.Process<int>(() => 42, "/p"));
                Assert.True(ran);
                // PlainProcessor reports no credential match, here for null.
                Assert.False(processor.CredentialsMatch(null));
            }
        }

        [Theory]
        [InlineData(null, null)]
        [InlineData("user", "")]
        public void SyncedProcessorWithoutFullCredentialsRunsOnTheCallingThread(string user, string password)
        {
            using (var processor = new SyncedAnotherThreadProcessor(user, password))
            {
                var caller = Thread.CurrentThread.ManagedThreadId;

                // Equal managed thread IDs show the work ran without a thread switch.
                Assert.Equal(caller, processor.Process<int>(() => Thread.CurrentThread.ManagedThreadId, "/p"));
                Assert.Throws<InvalidOperationException>(() => processor.Process(() => throw new InvalidOperationException(), "/p"));
            }
        }
    }
}
