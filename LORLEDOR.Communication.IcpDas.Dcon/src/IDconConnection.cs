namespace LORLEDOR.Communication.IcpDas.Dcon
{
    /// <summary>
    /// A link (serial port or TCP) to one or more ICP DAS modules speaking DCON ASCII commands.
    /// </summary>
    public interface IDconConnection : ICommunicationConnection
    {
        /// <summary>
        /// Sends one command (without the trailing carriage return) and returns the module's reply
        /// without its carriage return and checksum; null when expectReply is false or the reply's
        /// checksum is wrong. Throws TimeoutException when the module does not answer.
        /// </summary>
        string Send(string command, bool checksumEnabled, bool expectReply = true);
    }
}
