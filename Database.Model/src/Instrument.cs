/*
 * An instrument record with its identity, flow settings and connection details: IP address and TCP
 * port, COM port, and Modbus address, most of them optional. ConfigDbContext makes SerialNumber
 * unique and indexes Name and MACAddress.
 */
using BrivaTia.v200.Concretes;
using BrivaTia.v200.Interfaces;
using System.ComponentModel.DataAnnotations.Schema;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Database.Model
{
  using System.Collections.Generic;
  using System.ComponentModel.DataAnnotations;
  using Helpers;

  public class Instrument
  {
    public int InstrumentId { get; set; }

    /// <summary>
    /// Nullable foreign key, so an instrument may belong to no location list.
    /// </summary>
    public int? LegacyLocationListId { get; set; }

    public string SerialNumber { get; set; }

    public string ModelName { get; set; }

    public double FlowRate { get; set; }

    public string FlowRateUnits { get; set; }

    public double ViewVolume { get; set; }

    public bool IsLiquidParticleCounter { get; set; }

    public string Name { get; set; }

    public string MACAddress { get; set; }

    public bool? AutoReconnect { get; set; }

    public string IpAddress { get; set; }

    public int? TcpPort { get; set; }

    public string ComPort { get; set; }

    public int? ModbusAddress { get; set; }

    public virtual LegacyLocationList LegacyLocationList { get; set; }

    /// <summary>
    /// Examples: Name "Lab A" with serial "123" gives "Lab A (123)"; a blank Name with ModelName
    /// "M1" gives "M1 (123)"; if both are blank, the serial alone is returned, and it may be null.
    /// </summary>
    public override string ToString()
    {
       if (!string.IsNullOrWhiteSpace(Name))
          return $"{Name} ({SerialNumber})";
       
       if (!string.IsNullOrWhiteSpace(ModelName))
          return $"{ModelName} ({SerialNumber})";

       return SerialNumber;
    }

    /// <summary>
    /// Samples and AuditLogs start empty. Since no lazy loading is configured, they stay empty
    /// until loaded explicitly.
    /// </summary>
    public virtual List<Sample> Samples { get; set; } = new List<Sample>();

    public virtual List<AuditLog> AuditLogs { get; set; } = new List<AuditLog>();
  }
}
