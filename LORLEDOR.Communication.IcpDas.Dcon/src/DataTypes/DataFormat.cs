namespace LORLEDOR.Communication.IcpDas.Dcon.DataTypes
{
    /// <summary>
    /// How an analog module writes its readings (bits 0 and 1 of the data format byte FF).
    /// </summary>
    public enum DataFormat
    {
        EngineeringUnits = 0,
        PercentOfFullScale = 1,
        TwosComplementHex = 2,
        Ohms = 3
    }
}
