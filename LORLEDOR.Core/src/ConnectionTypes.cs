namespace LORLEDOR.Core
{
    /// <summary>
    /// Kinds of communication links. Names of one kind of link share one value: the files name
    /// the Modbus TCP link ModbusTcp, ModbusTCP, TcpIp, TcpModbus and ModbusTcpIpComPort, and the
    /// Modbus RTU serial link SerialModusRtu, SerialModbusRtu, ModbusSerial, ComPort and
    /// ModbusRtuComPort.
    /// </summary>
    public enum ConnectionTypes
    {
        Unknown = 0,

        // Modbus TCP
        ModbusTcp = 1,
        ModbusTCP = ModbusTcp,
        TcpIp = ModbusTcp,
        TcpModbus = ModbusTcp,
        ModbusTcpIpComPort = ModbusTcp,

        // Modbus RTU over a serial port
        SerialModusRtu = 2,
        SerialModbusRtu = SerialModusRtu,
        ModbusSerial = SerialModusRtu,
        ComPort = SerialModusRtu,
        ModbusRtuComPort = SerialModusRtu,

        // Modbus ASCII over a serial port
        SerialModusAscii = 3,
        SerialModbusAscii = SerialModusAscii,

        LorledorModbusTcpComPort = 4,

        // ICP DAS DCON
        SerialDcon = 10,
        ICPCon4000ComPort = SerialDcon,
        TcpDcon = 11,
        ICPDASUSBCard = 12,

        // Sockets
        TcpSocket = 20,
        KalmanHttpComPort = TcpSocket,
        UdpSocket = 21,
        KalmanUdpComPort = UdpSocket,

        SerialUnidirectional = 30,
        Directory = 31,
        GPIBTCPBidirectional = 32,
        GPIBTCPUnidirectional = 33,
        HostOK = 34,
    }
}
