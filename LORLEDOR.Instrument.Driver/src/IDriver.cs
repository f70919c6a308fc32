using System;
using System.Collections.Generic;
using LORLEDOR.Communication;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Instrument.Driver
{
    /// <summary>
    /// Talks to one instrument over a connection: its settings, samples, clock and commands.
    /// retryExcludedException names an exception type that is passed on at once instead of
    /// being retried.
    /// </summary>
    public interface IDriver : IDisposable
    {
        IList<IChannel> Channels { get; }

        Guid ConnectionId { get; }

        /// <summary>
        /// The settings the driver knows, by name, with their last read values.
        /// </summary>
        IDictionary<string, ISetting> Settings { get; }

        void LoadDriver(ICommunicationConnection connection, int address);

        bool Initialize(bool portableMode = false, Type retryExcludedException = null);

        CompatibilityMatch GetDriverCompatibility(Type retryExcludedException = null);

        ISetting GetSetting(string name);

        ISetting Read(string setting, Type retryExcludedException = null);

        ISetting Read(ISetting setting, Type retryExcludedException = null);

        IDictionary<string, ISetting> Read(IEnumerable<string> settings, Type retryExcludedException = null);

        bool Write(ISetting setting, Type retryExcludedException = null);

        IDictionary<ISetting, bool> Write(IEnumerable<ISetting> settings, Type retryExcludedException = null);

        bool ProcessCommand(string command, IEnumerable<KeyValuePair<string, string>> settings, Type retryExcludedException = null);

        IList<ISample> GetSamples(Type retryExcludedException = null);

        bool Start(bool portableMode = false, Type retryExcludedException = null);

        bool Stop(bool portableMode = false, Type retryExcludedException = null);

        DateTimeOffset? SetClock(DateTimeOffset time, Type retryExcludedException = null);

        DateTimeOffset? UpdateClock(Type retryExcludedException = null);

        void ConnectionHighPriorityEnQueue(IQueueItem queueItem);

        void ConnectionLowPriorityEnQueue(IQueueItem queueItem);
    }

    /// <summary>
    /// A driver for Apex instruments, which also read the current values.
    /// </summary>
    public interface IApexDriver : IDriver
    {
        IList<ISample> GetCurrentSamples(Type retryExcludedException = null);
    }
}
