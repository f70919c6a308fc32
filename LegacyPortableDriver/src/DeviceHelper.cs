/*
 * Finds legacy instruments over Modbus TCP or serial links and keeps them in two static registries
 * shared by every DeviceHelper instance. A connection is reused per IP address and port, or per
 * COM port. A driver is picked by reading the register map version, either at one slave address or
 * by scanning addresses 1 to 63. The reported model name then picks the instrument point type,
 * which is initialized and registered by its Id. Removing an instrument also tries to dispose its
 * connection, which only succeeds once no registered instrument uses it; whenever both
 * dictionaries are locked, Instruments is locked before Connections.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using LegacyPortableDriver.Concretes;
using LegacyPortableDriver.Interfaces;
using LORLEDOR.Communication;
using LORLEDOR.Communication.Modbus;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;
using LORLEDOR.Instrument.Driver;
using ModbusDriverV149 = LORLEDOR.Instrument.Driver.Modbus_v149.ModbusDriver;
using ModbusDriverV150 = LORLEDOR.Instrument.Driver.Modbus_v150.ModbusDriver;

namespace LegacyPortableDriver
{
  public class DeviceHelper
  {
    /// <summary>
    /// Highest address tried when GetModbusDriver is given slave address 0; it is also reported as
    /// the scan total.
    /// </summary>
    private int MaxSlaveAddresses = 63;
    /// <summary>
    /// Keyed by each connection's ConnectionStructure.Id, the same key RemoveInstrument and
    /// RemoveConnection use to find it.
    /// </summary>
    protected static Dictionary<Guid, IModbusConnection> Connections = new();
    /// <summary>
    /// Keyed by instrument Id; entries are added only after Initialize succeeds in
    /// FindModbusInstrument.
    /// </summary>
    protected static Dictionary<Guid, ILegacyInstrumentPoint> Instruments = new();

    public DeviceHelper()
    {

    }

    public static DeviceHelper Current { get; } = new();

    /// <summary>
    /// The checks run in order and the first match wins, so the regex test beats the plain
    /// substring tests below it, and the two-letter tests sit late because many upper-cased names
    /// contain those letters.
    /// </summary>
    public static BitmapImage GetDeviceImage(string modelName)
    {
      /// <summary>
      /// If modelName is null or empty, return the generic instrument image.
      /// </summary>
      if (string.IsNullOrEmpty(modelName))
      {
        return new BitmapImage(
          new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/remote.png"));
      }

      Regex apexRegex;
      string cleanedModelName;

      apexRegex = new Regex("(?i)APEXR[0-9]+P(?-i)");
      // Upper-casing here is what lets the substring tests below compare against capital literals
      // only.
      cleanedModelName = modelName.ToUpperInvariant() ?? "";

      if (apexRegex.IsMatch(cleanedModelName))
      {
        return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/apexrp.png"));
      }
      if (cleanedModelName.Contains("GALRINOR"))
      {
        return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/galrinor.png"));
      }
      if (cleanedModelName.Contains("APEXP"))
      {
        return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/apexp.png"));
      }
      if (cleanedModelName.Contains("APEXR"))
      {
        return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/apexr.png"));
      }
      if (cleanedModelName.Contains("SOLAIR"))
      {
        return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/solair.png"));
      }
      if (cleanedModelName.Contains("HANDHELD") || cleanedModelName.Contains("HH"))
      {
        return new BitmapImage(
          new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/handheld.png"));
      }
      if (cleanedModelName.Contains("VERTEX"))
      {
        return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/vertex.png"));
      }
      if (cleanedModelName.Contains("NANOCOUNT") || cleanedModelName.Contains("NC"))
      {
        return new BitmapImage(
          new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/nanocount_50.png"));
      }

      return new BitmapImage(new Uri("pack://application:,,,/LegacyPortableDriver;component/Resources/remote.png"));
    }

    /// <summary>
    /// Runs on the thread pool and holds the Instruments lock for the whole lookup, probe and
    /// registration, so concurrent discoveries and removals cannot interleave. A slave address of 0
    /// starts the address scan.
    /// </summary>
    public async Task<ILegacyInstrumentPoint> GetModbusInstrument(IPAddress ipAddress, int port = 502, int slaveAddress = 1, IProgress<AddressAutoDetectProgress> progress = null, CancellationTokenSource cancellationToken = null)
    {
      return await Task.Run(() =>
      {
        lock (Instruments)
        {
          var connection = GetConnection(ipAddress, port);

          return FindModbusInstrument(connection, slaveAddress, progress, cancellationToken);
        }
      });
    }

    /// <summary>
    /// Serial counterpart of the TCP overload, with the same locking, scanning and cancellation
    /// behaviour.
    /// </summary>
    public async Task<ILegacyInstrumentPoint> GetModbusInstrument(string comPort, int slaveAddress, IProgress<AddressAutoDetectProgress> progress = null, CancellationTokenSource cancellationToken = null)
    {
      return await Task.Run(() =>
      {
        lock (Instruments)
        {
          var connection = GetConnection(comPort);

          return FindModbusInstrument(connection, slaveAddress, progress, cancellationToken);
        }
      });
    }

    /// <summary>
    /// Any exception, including a null driver, is swallowed and gives null. The model name is
    /// compared upper-cased, and any name that neither test matches gets the generic Modbus point.
    /// </summary>
    public ILegacyInstrumentPoint GetInstrument(IDriver driver, ICommunicationConnection connection)
    {
      try
      {
        var model = driver.Read("Model Name").Data as string;

        if (model == null)
        {
          return null;
        }

        if (model.ToUpper().Contains("APEX"))
        {
          var apexInst = new LegacyApexPoint();

          apexInst.Load(driver, connection);

          return apexInst;
        }

        if (model.ToUpper().Contains("UMC"))
        {
          var apexInst = new LegacyManifoldPoint();

          apexInst.Load(driver, connection);

          return apexInst;
        }
        else
        {
          var modbusInst = new LegacyModbusPoint();

          modbusInst.Load(driver, connection);

          return modbusInst;
        }
      }
      catch (Exception ex)
      {
      }

      return null;
    }

    /// <summary>
    /// Retrieves a proper Modbus driver based on the register map version.
    /// </summary>
    public IDriver GetModbusDriver(ICommunicationConnection connection, int slaveAddress, IProgress<AddressAutoDetectProgress> progress = null, CancellationTokenSource cancellationToken = null)
    {
      // Probing starts with the v149 driver; a version still 0 at the end means no device
      // answered, and the result becomes null.
      var version = (uint)0;
      IDriver driver = new ModbusDriverV149();

      driver.LoadDriver(connection, slaveAddress);

      var progressUpdate = new AddressAutoDetectProgress
      {
        CurrentAddress = slaveAddress,
        SlaveAddresses = slaveAddress,
        Success = false
      };

      // Scan mode reports progress before each address and again on success. A read that throws
      // moves on to the next address, and the first address that answers ends the loop: with a
      // device at 5, addresses 1 to 4 throw and the scan stops at 5.
      if (slaveAddress == 0)
      {
        progressUpdate.SlaveAddresses = MaxSlaveAddresses;

        for (var x = 1; x <= MaxSlaveAddresses; x++)
        {
          if (cancellationToken != null && cancellationToken.IsCancellationRequested)
          {
            // Leaving version at 0 nulls the driver, so FindModbusInstrument then raises the
            // cancellation.
            version = 0;
            break;
          }

          try
          {
            progressUpdate.CurrentAddress = x;

            if (progress != null)
            {
              progress.Report(progressUpdate);
            }

            version = GetRegisterMapVersion(driver, connection, x);

            // A version above 149 switches to the v150 driver and reads the version again with it,
            // keeping that second value.
            if (version > 149)
            {
              driver = new ModbusDriverV150();
              version = GetRegisterMapVersion(driver, connection, x);
            }

            progressUpdate.Success = true;

            if (progress != null)
            {
              progress.Report(progressUpdate);
            }
          }
          catch (Exception ex)
          {
            continue;
          }

          break;
        }
      }
      else
      {
        // A failed read here is swallowed, leaving version 0 and so a null driver.
        try
        {
          version = GetRegisterMapVersion(driver, connection, slaveAddress);

          if (version > 149)
          {
            driver = new ModbusDriverV150();
            version = GetRegisterMapVersion(driver, connection, slaveAddress);
          }

          progressUpdate.Success = true;

          if (progress != null)
          {
            progress.Report(progressUpdate);
          }
        }
        catch (Exception ex)
        {
        }
      }

      // A device that really reports version 0 is treated the same as no answer.
      if (version == 0)
      {
        driver = null;
      }

      /// <summary>
      /// This is a special case.
      /// The unified valve controller reports a register map version greater than 149.
      /// However, it does not have the needed registers to read .
      /// </summary>
      if (
        version > 149 &&
        driver.Read("Model Name").Data.ToString() == "UMC")
      {
        // CurrentAddress holds the address that answered in scan mode, and otherwise the explicit
        // slave address it was initialized with.
        driver = new LORLEDOR.Instrument.Driver.Modbus_v150.Concretes.ManifoldDriver();
        driver.LoadDriver(connection, progressUpdate.CurrentAddress);
      }

      return driver;
    }

    /// <summary>
    /// Mapping to IPv4 makes an IPv4-mapped IPv6 address find the same entry as its plain form. The
    /// fresh Guid is only used when a new connection has to be created, and any failure to load or
    /// connect returns null without registering anything.
    /// </summary>
    public IModbusConnection GetConnection(IPAddress ipAddress, int port = 502)
    {
      var settings = new List<KeyValuePair<string, string>>
      {
        new("IPAddress", ipAddress.MapToIPv4().ToString()),
        new("Port", port.ToString(CultureInfo.InvariantCulture)),
        new("ID", Guid.NewGuid().ToString())
      };

      try
      {
        lock (Connections)
        {
          // Only an existing ModbusConnectionTcp is reused; a matching entry of another type falls
          // through and a new connection is made.
          if (Connections.Values.FirstOrDefault(c =>
                c.ConnectionStructure?.IPAddress != null &&
                c.ConnectionStructure.IPAddress.Equals(settings[0].Value, StringComparison.InvariantCultureIgnoreCase) &&
                c.ConnectionStructure.Port.Equals(settings[1].Value)) is ModbusConnectionTcp existingConnection)
          {
            return existingConnection;
          }

          var connection = new ModbusConnectionTcp();

          connection.LoadConnection(ConnectionTypes.TcpIp, settings);
          connection.Connect();

          Connections.Add(connection.ConnectionStructure.Id, connection);

          return connection;
        }
      }
      catch (Exception ex)
      {
        return null;
      }
    }

    /// <summary>
    /// COM ports match case-insensitively, so "com3" reuses a connection registered as "COM3".
    /// </summary>
    public IModbusConnection GetConnection(string comPort)
    {
      var settings = new List<KeyValuePair<string, string>>
      {
        new("Com Port", comPort),
        new("ID", Guid.NewGuid().ToString())
      };

      try
      {
        lock (Connections)
        {
          if (Connections.Values.FirstOrDefault(c =>
                c.ConnectionStructure?.ComPort != null &&
                c.ConnectionStructure.ComPort.Equals(comPort, StringComparison.InvariantCultureIgnoreCase)) is ModbusSerial existingConnection)
          {
            return existingConnection;
          }

          var connection = new ModbusSerial();

          connection.LoadConnection(ConnectionTypes.ComPort, settings);
          connection.Connect();

          Connections.Add(connection.ConnectionStructure.Id, connection);

          return connection;
        }
      }
      catch (Exception ex)
      {
        return null;
      }
    }

    /// <summary>
    /// StatusList is copied into a new list, so adding to or removing from the clone's list leaves
    /// the original untouched.
    /// </summary>
    public IDeviceStatus CloneStatus(IDeviceStatus status)
    {
      var clone = new DeviceStatus
      {
        Buffering = status.Buffering, Communicating = status.Communicating, Initialized = status.Initialized,
        LastContact = status.LastContact, NewData = status.NewData, Running = status.Running,
        Sampling = status.Sampling, StatusList = new List<KeyValuePair<string, bool>>(status.StatusList)
      };

      return clone;
    }

    /// <summary>
    /// A null instrument counts as removed. An Id that is not registered returns false and leaves
    /// connections alone. The result reflects only the instrument removal, because
    /// RemoveConnection's refusal for a shared connection is ignored.
    /// </summary>
    public static bool RemoveInstrument(ILegacyInstrumentPoint instrument)
    {
      if (instrument == null)
      {
        return true;
      }

      lock (Instruments)
      {
        var result = Instruments.Remove(instrument.Id);

        if (!result)
        {
          return result;
        }

        lock (Connections)
        {
          RemoveConnection(Connections.Values.FirstOrDefault(con => con.ConnectionStructure.Id.Equals(instrument.ConnectionStructure.Id)));
        }

        return result;
      }
    }

    /// <summary>
    /// Returns false while any registered instrument still uses the connection. Otherwise it
    /// disposes it, and it also disposes a connection that was never in the registry, where Remove
    /// simply finds nothing.
    /// </summary>
    public static bool RemoveConnection(ICommunicationConnection connection)
    {
      if (connection == null)
      {
        return true;
      }

      lock (Instruments)
      {
        if (Instruments.Values.Any(inst => inst.ConnectionStructure.Id.Equals(connection?.ConnectionStructure.Id)))
        {
          return false;
        }

        lock (Connections)
        {
          connection.Dispose();

          Connections.Remove(connection.ConnectionStructure.Id);
        }

        return true;
      }
    }
    /// <summary>
    /// LastContact and Running are not compared, so a change in only those gives false. StatusList
    /// is sorted by key first, so order is ignored: [(B,true),(A,false)] equals
    /// [(A,false),(B,true)].
    /// </summary>
    public bool StatusChanged(IDeviceStatus oldStatus, IDeviceStatus newStatus)
    {
      if (!oldStatus.Buffering.Equals(newStatus.Buffering) ||
          !oldStatus.Communicating.Equals(newStatus.Communicating) ||
          !oldStatus.Initialized.Equals(newStatus.Initialized) ||
          !oldStatus.NewData.Equals(newStatus.NewData) ||
          !oldStatus.Sampling.Equals(newStatus.Sampling) ||
          !oldStatus.StatusList.OrderBy(sl => sl.Key).SequenceEqual(newStatus.StatusList.OrderBy(sl => sl.Key)))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Callers hold the Instruments lock. Cancellation is checked only after probing, and the
    /// driver is disposed before OperationCanceledException is thrown, while the connection stays
    /// registered.
    /// </summary>
    protected ILegacyInstrumentPoint FindModbusInstrument(IModbusConnection connection, int slaveAddress, IProgress<AddressAutoDetectProgress> progress, CancellationTokenSource cancellationToken)
    {
      var driver = GetModbusDriver(connection, slaveAddress, progress, cancellationToken);

      if (cancellationToken?.IsCancellationRequested == true)
      {
        driver?.Dispose();
        cancellationToken.Token.ThrowIfCancellationRequested();
      }

      var instrument = GetInstrument(driver, connection);

      try
      {
        // A null from GetInstrument makes this call throw, which lands in the catch below and
        // becomes an unsupported-device error.
        instrument.Initialize();

        // An Id already registered makes Add throw, which is converted the same way.
        Instruments.Add(instrument.Id, instrument);
      }
      catch (Exception ex)
      {
        driver?.Dispose();
        // Releases the connection only when no other registered instrument still uses it.
        RemoveConnection(connection);
        throw new LegacyDeviceUnsupportedException("This device is not supported.", ex);
      }

      return instrument;
    }

    /// <summary>
    /// The same driver object is reloaded at each address, so one instance serves the whole scan. A
    /// non-numeric or negative reply makes uint.Parse throw, and callers treat that as no device at
    /// that address.
    /// </summary>
    protected uint GetRegisterMapVersion(IDriver driver, ICommunicationConnection connection, int slaveAddress)
    {
      driver.LoadDriver(connection, slaveAddress);
      var version = uint.Parse(driver.Read("Register Map Version", typeof(Exception)).Data.ToString());

      return version;
    }
  }

  public class BasicProgress
  {
    public int CurrentProgress { get; set; }
    public int FailCount { get; set; }
    public int Total { get; set; }
  }

  public class LegacyDeviceException : Exception
  {
    public LegacyDeviceException()
    {
    }

    public LegacyDeviceException(string message) : base(message)
    {
    }

    public LegacyDeviceException(string message, Exception innerException) : base(message, innerException)
    {
    }
  }

  /// <summary>
  /// Thrown by FindModbusInstrument with the original failure as its inner exception.
  /// </summary>
  public class LegacyDeviceUnsupportedException : LegacyDeviceException
  {
    public LegacyDeviceUnsupportedException()
    {
    }

    public LegacyDeviceUnsupportedException(string message) : base(message)
    {
    }

    public LegacyDeviceUnsupportedException(string message, Exception innerException) : base(message, innerException)
    {
    }
  }

  /// <summary>
  /// One instance is changed in place and reported again, so a receiver that keeps it sees later
  /// values. Outside scan mode SlaveAddresses equals the single address probed.
  /// </summary>
  public class AddressAutoDetectProgress
  {
    public int CurrentAddress { get; set; }
    public int SlaveAddresses { get; set; } = 63;
    public bool Success { get; set; }
  }
}
