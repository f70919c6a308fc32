namespace BrivaTia.v240.Concretes
{
    /// <summary>
    /// Settings of firmware 2.4: the v230 settings (with auditTrailParam and networkPrinterParam),
    /// unchanged.
    /// </summary>
    public class InstrumentSettings : BrivaTia.v230.Concretes.InstrumentSettings
    {
    }
}
