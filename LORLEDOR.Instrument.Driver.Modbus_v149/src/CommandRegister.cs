namespace LORLEDOR.Instrument.Driver.Modbus_v149
{
    /// <summary>
    /// Command registers for the instrument protocol.
    /// </summary>
    public enum CommandRegister: uint
    {
        /// <summary>
        /// command register "save all 4xxxx registers to E2"
        /// save all modbus registers with address 4xxxx
        /// </summary>
        SaveAll4xxxxRegisters = 0x1,

        /// <summary>
        /// command register " restore all 4xxxx registers  "
        /// restore all modbus registers with address 4xxxx
        /// </summary>
        RestoreAll4xxxxRegisters = 0x2,

        /// <summary>
        /// command register "clear data buffer"
        /// erases stored data in its memory
        /// </summary>
        ClearDataBuffer = 0x3,

        /// <summary>
        /// command register "save all 40xxx registers to E2"
        /// </summary>
        SaveAll40xxxRegisters = 0x4,

        // start/stop/pause

        /// <summary>
        /// command register "enable remote control"
        /// </summary>
        EnableRemoteControl = 0x5,

        /// <summary>
        /// command register "enable local control"
        /// </summary>
        EnableLocalControl = 0x6,

        /// <summary>
        /// command register "start pump"
        /// </summary>
        StartPump = 0x7,

        /// <summary>
        /// command register "stop pump"
        /// </summary>
        StopPump = 0x8,

        /// <summary>
        /// start the instrument
        /// this command starts collecting data, or starts a new sample.
        /// </summary>
        ExternalStartCounter = 0x9,

        /// <summary>
        /// this command stops collecting data, or closes the current sample.
        /// </summary>
        ExternalStopCounter = 0xA,

        /// <summary>
        /// Starts the instrument as a whole, separate from ExternalStartCounter, which only starts
        /// collecting data or a new sample. The numeric value is what gets written to the command
        /// register, so it must stay 0xB; reordering or inserting members above it without explicit
        /// values would change the code the instrument receives.
        /// </summary>
        InstrumentStart = 0xB,

        /// <summary>
        /// Stops the instrument as a whole, the counterpart of InstrumentStart; ExternalStopCounter
        /// only closes the current sample. The value 0xC is fixed by the instrument protocol, and
        /// the codes run without gaps from 0x1 to 0x14, so any new command needs its own explicit
        /// value that does not collide with an existing one.
        /// </summary>
        InstrumentStop = 0xC,

        /// <summary>
        /// command register "set_clock"
        /// this command sets the clock on the instrument to the MCU time.
        /// This can be used to synchronize multiple instruments.
        /// </summary>
        SetClock = 0xD,

        /// <summary>
        /// command register "MCU clear data registers"
        /// </summary>
        ManifoldControllerClearDataRegisters = 0xE,

        /// <summary>
        /// Pause the instrument from analysis
        ///  e.g., field data collection, validation
        /// </summary>
        InstrumentPause = 0xF,

        /// <summary>
        /// Resume the instrument's analysis
        ///  e.g., field data collection, validation
        /// </summary>
        InstrumentResume = 0x10,

        /// <summary>
        /// Start location validation testing
        /// </summary>
        InstrumentLocationValidationStart = 0x11,

        /// <summary>
        /// Stop location validation testing
        /// </summary>
        InstrumentLocationValidationStop = 0x12,

        /// <summary>
        /// Start data validation testing
        /// </summary>
        InstrumentDataValidationStart = 0x13,

        /// <summary>
        /// Stop data validation testing
        /// </summary>
        InstrumentDataValidationStop = 0x14,

        // set baud 

        /// <summary>
        /// command register "set baud rate 19.2K"
        /// </summary>
        SetBaud19200K = 0xC0,

        /// <summary>
        /// command register "set baud rate 57.6K"
        /// </summary>
        SetBaud57600K = 0x240,

        /// <summary>
        /// command register "set baud rate 115.2K"
        /// </summary>
        SetBaud1152K = 0x480,

        // names used by the drivers for the commands above

        /// <summary>
        /// <see cref="SaveAll4xxxxRegisters"/>, sent after writing registers 41000 - 49999.
        /// </summary>
        SaveAll4xxxxRegistersToEeprom = SaveAll4xxxxRegisters,

        /// <summary>
        /// <see cref="SaveAll40xxxRegisters"/>, sent after writing registers 40000 - 40999.
        /// </summary>
        Refresh = SaveAll40xxxRegisters,

        /// <summary>
        /// <see cref="EnableRemoteControl"/>
        /// </summary>
        EnterRemote = EnableRemoteControl,

        /// <summary>
        /// <see cref="EnableLocalControl"/>
        /// </summary>
        LeaveRemote = EnableLocalControl,

        /// <summary>
        /// <see cref="StartPump"/>
        /// </summary>
        SetPumpToOn = StartPump,

        /// <summary>
        /// <see cref="StopPump"/>
        /// </summary>
        SetPumpToOff = StopPump,

        /// <summary>
        /// <see cref="ExternalStartCounter"/>: starts a new sample.
        /// </summary>
        StartSample = ExternalStartCounter,

        /// <summary>
        /// <see cref="ExternalStopCounter"/>: closes the current sample.
        /// </summary>
        StopSample = ExternalStopCounter,

        /// <summary>
        /// <see cref="InstrumentStart"/>
        /// </summary>
        Start = InstrumentStart,

        /// <summary>
        /// <see cref="InstrumentStop"/>
        /// </summary>
        Halt = InstrumentStop,

        // commands that have no code above: the tree does not give their codes, so 0x15 - 0x19
        // are chosen here (the next free codes); a real instrument's codes go here.

        /// <summary>
        /// let the pump follow the sampling
        /// </summary>
        SetPumpToAuto = 0x15,

        /// <summary>
        /// send all records held in the buffer
        /// </summary>
        SendMeAllAvailableRecords = 0x16,

        /// <summary>
        /// run a shunt check
        /// </summary>
        ShuntCheck = 0x17,

        /// <summary>
        /// run a zero check
        /// </summary>
        ZeroCheck = 0x18,

        /// <summary>
        /// report the sample as an event
        /// </summary>
        SampleReportEvent = 0x19
    };
}
