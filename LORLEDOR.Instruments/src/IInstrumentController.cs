namespace LORLEDOR.Instruments
{
    using System;
    using System.Collections.Generic;
    using LORLEDOR.Communication;
    using LORLEDOR.Core;
    using LORLEDOR.DataStructures;
    using LORLEDOR.Instrument.Class;
    /// <summary>
    /// Pairs a QueueItem with a priority flag. The class holds no ordering logic, so whatever
    /// consumes it decides what HighPriority changes.
    /// </summary>
    public class PrioritizedQueueItem
    {

        /// <summary>
        /// Defaults to false, so an item counts as normal priority unless this is set explicitly.
        /// </summary>
        public bool HighPriority { get; set; }
        /// <summary>
        /// Nothing here requires this to be set; it stays null until assigned, so consumers must
        /// allow for a null item.
        /// </summary>
        public QueueItem QueueItem { get; set; }
    }

    /// <summary>
    /// Contract for a data collection node that owns its connection points and the instruments
    /// attached to them. It extends IDisposable, so whoever creates an implementation must dispose
    /// it. GetInstruments takes its optional filters in the order instrumentId, connectionId,
    /// serialNumber, location, modelName, productName, which differs from the order of its
    /// parameter docs. Callers should pass these filters by name. Location is an int? there, while
    /// AddInstrument takes the location as a string.
    /// </summary>
    public interface IInstrumentController : IDisposable
    {
        /// <summary>
        /// A new message is received.
        /// </summary>
        event NewMessage MessageReceived;

        /// <summary>
        /// A new sample is received.
        /// </summary>
        event NewSample SampleReceived;

        #region Data Collector

        /// <summary>
        /// Node Name.
        /// </summary>
        string NodeName { get; }

        #endregion

        #region Connection

        /// <summary>
        /// Connection points.
        /// </summary>
        IList<IConnectionPoint> Connections { get; }

        /// <summary>
        /// Add a connection point.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="type">Connection type.</param>        
        /// <param name="settings">Configuration settings.</param>
        /// <returns>Added connection point.</returns>
        IConnectionPoint AddConnection(string name, ConnectionTypes type, IEnumerable<KeyValuePair<string, string>> settings);        

        /// <summary>
        /// Update the connection.
        /// </summary>
        /// <param name="connection">Connection point.</param>
        /// <param name="settings">Configuration settings.</param>
        /// <returns>Updated connection point.</returns>
        IConnectionPoint UpdateConnection(IConnectionPoint connection, IEnumerable<KeyValuePair<string, string>> settings);

        /// <summary>
        /// Remove the connection.
        /// </summary>
        /// <param name="connection">Connection.</param>
        bool RemoveConnection(IConnectionPoint connection);

        /// <summary>
        /// Find the connection point.
        /// </summary>
        /// <param name="connectionId">Connection Id.</param>
        /// <returns>Connection point.</returns>
        IConnectionPoint FindConnection(Guid connectionId);

        #endregion

        #region Instruments

        /// <summary>
        /// Instrument points.
        /// </summary>
        IList<IInstrumentPoint> Instruments { get; }

        /// <summary>
        /// Add a new instrument
        /// </summary>
        /// <param name="location">Instrument location.</param>
        /// <param name="connection">Connection point.</param>        
        /// <param name="settings">Configuration settings.</param>
        /// <returns>Instrument point.</returns>
        IInstrumentPoint AddInstrument(string location, IConnectionPoint connection, IEnumerable<KeyValuePair<string, string>> settings);       
        /// <summary>
        /// Remove the instrument.
        /// </summary>
        /// <param name="instrument">Instrument point.</param>
        bool RemoveInstrument(IInstrumentPoint instrument);      

        /// <summary>
        /// Start the instrument.
        /// </summary>
        /// <param name="instrumentId">Instrument Id.</param>
        bool StartInstrument(Guid instrumentId);
        /// <summary>
        /// Stop the instrument.
        /// </summary>
        /// <param name="instrumentId">Instrument Id.</param>
        bool StopInstrument(Guid instrumentId);

        /// <summary>
        /// Find an instrument using instrument Id.
        /// </summary>
        /// <param name="instrumentId">Instrument Id.</param>
        /// <returns>Instrument.</returns>
        IInstrumentPoint FindInstrument(Guid instrumentId);

        /// <summary>
        /// Gets the instruments based on the request.
        /// </summary>
        /// <param name="instrumentId">Instrument Id.</param>        
        /// <param name="connectionId">Connection Id.</param>
        /// <param name="productName">Product Name.</param>
        /// <param name="modelName">Model Name.</param>
        /// <param name="serialNumber">Serial Number.</param>
        /// <param name="location">Instrument location.</param>
        /// <returns>Matching instruments.</returns>
        IEnumerable<IInstrumentPoint> GetInstruments(Guid? instrumentId = null, Guid? connectionId = null, string serialNumber = null,
            int? location = null, string modelName = null, string productName = null);

        #endregion

        #region Name

        /// <summary>
        /// Update data collector name.
        /// </summary>
        /// <param name="name">New name.</param>
        /// <returns>New data collector name.</returns>
        string UpdateDataCollectorName(string name);

        #endregion
    }
}
