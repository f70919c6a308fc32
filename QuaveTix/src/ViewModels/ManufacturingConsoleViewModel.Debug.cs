// ReSharper disable InconsistentNaming

namespace QuaveTix.ViewModels
{

    /// <summary>
    /// The communication protocol type
    /// </summary>
    public enum ProtocolType
    {
        /// <summary>
        /// Values are fixed numbers rather than positions; 4 and 7 to 9 are unused, so keep the
        /// numbers when adding or reordering.
        /// </summary>
        MODBUS_ASCII_PROTOCOL = 0,

        MODBUS_RTU_PROTOCOL = 1,

        MR_FLOW_PROTOCOL = 2,

        MR_PROTOCOL = 3,

        MODBUS_TCP = 5,

        PR_PROTOCOL = 6,

        /// <summary>
        /// Marks a protocol that is not known or not set; kept at 10 to stay clear of real protocol
        /// numbers.
        /// </summary>
        Undefined = 10,

        AutoSelect = 11
    }
}
