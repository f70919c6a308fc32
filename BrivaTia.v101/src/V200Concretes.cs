// The v101 driver and concretes use these parts under the same names and JSON shapes as v200, so
// they are taken from BrivaTia.v200.Concretes instead of being copied.
global using AudioParam = BrivaTia.v200.Concretes.AudioParam;
global using AuthenticationParam = BrivaTia.v200.Concretes.AuthenticationParam;
global using BluetoothParam = BrivaTia.v200.Concretes.BluetoothParam;
global using Calibration = BrivaTia.v200.Concretes.Calibration;
global using CommStatus = BrivaTia.v200.Concretes.CommStatus;
global using DataTableSettings = BrivaTia.v200.Concretes.DataTableSettings;
global using DisplayParam = BrivaTia.v200.Concretes.DisplayParam;
global using EnvironmentalSettings = BrivaTia.v200.Concretes.EnvironmentalSettings;
global using EthernetParam = BrivaTia.v200.Concretes.EthernetParam;
global using FlowError = BrivaTia.v200.Concretes.FlowError;
global using FlowStatus = BrivaTia.v200.Concretes.FlowStatus;
global using GraphSettings = BrivaTia.v200.Concretes.GraphSettings;
global using HistogramSettings = BrivaTia.v200.Concretes.HistogramSettings;
global using HistorySettings = BrivaTia.v200.Concretes.HistorySettings;
global using InstrumentConfigResults = BrivaTia.v200.Concretes.InstrumentConfigResults;
global using LaserError = BrivaTia.v200.Concretes.LaserError;
global using LaserStatus = BrivaTia.v200.Concretes.LaserStatus;
global using LinuxStatus = BrivaTia.v200.Concretes.LinuxStatus;
global using PhotoampError = BrivaTia.v200.Concretes.PhotoampError;
global using PhotoampStatus = BrivaTia.v200.Concretes.PhotoampStatus;
global using PowerStatus = BrivaTia.v200.Concretes.PowerStatus;
global using ProtocolParam = BrivaTia.v200.Concretes.ProtocolParam;
global using RecordStatus = BrivaTia.v200.Concretes.RecordStatus;
global using SerialParam = BrivaTia.v200.Concretes.SerialParam;
global using ServiceStatus = BrivaTia.v200.Concretes.ServiceStatus;
global using WifiParam = BrivaTia.v200.Concretes.WifiParam;
