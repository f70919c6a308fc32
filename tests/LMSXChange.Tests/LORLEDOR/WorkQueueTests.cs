using System.Collections.Generic;
using System.Threading;
using LORLEDOR.Communication.Modbus;
using LORLEDOR.Core;
using Xunit;

namespace LMSXChange.Tests.Lorledor
{
    /// <summary>
    /// The work queue of a connection, which runs the drivers' and points' exchanges one at a time.
    /// </summary>
    public class WorkQueueTests
    {
        [Fact]
        public void HighPriorityItemsRunFirstAndAWaitingCallerIsReleased()
        {
            using (var connection = new ModbusConnectionTcp())
            using (var gate = new ManualResetEventSlim())
            {
                var order = new List<string>();
                connection.LowPriorityEnQueue(new QueueItem(() => gate.Wait(), 5000));
                connection.LowPriorityEnQueue(new QueueItem(() => order.Add("low 1"), 5000));
                connection.LowPriorityEnQueue(new QueueItem(() => order.Add("low 2"), 5000));
                connection.HighPriorityEnQueue(new QueueItem(() => order.Add("high"), 5000));

                // As DriverManager and the points wait: the caller holds the lock while it queues
                // and is pulsed by its item.
                var waitLock = new object();
                bool released;
                lock (waitLock)
                {
                    connection.LowPriorityEnQueue(new QueueItem(() =>
                    {
                        lock (waitLock)
                        {
                            Monitor.PulseAll(waitLock);
                        }
                    }, 5000));
                    gate.Set();
                    released = Monitor.Wait(waitLock, 5000);
                }

                Assert.True(released);
                Assert.Equal(new[] { "high", "low 1", "low 2" }, order);
            }
        }

        [Fact]
        public void AFailingItemDoesNotStopTheQueue()
        {
            using (var connection = new ModbusConnectionTcp())
            using (var done = new ManualResetEventSlim())
            {
                connection.HighPriorityEnQueue(new QueueItem(() => throw new System.TimeoutException(), 5000));
                connection.HighPriorityEnQueue(new QueueItem(() => done.Set(), 5000));

                Assert.True(done.Wait(5000));
            }
        }
    }
}
