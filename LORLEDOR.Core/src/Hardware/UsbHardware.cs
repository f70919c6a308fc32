namespace LORLEDOR.Core.Hardware
{
    /// <summary>
    /// A monitor's USB hardware; the account menu tests a monitor's hardware against this type.
    /// </summary>
    public class UsbHardware
    {
    }
}
