namespace BrivaTia.Communication.JsonInterfaces
{
    /// <summary>
    /// The control bytes of the serial and USB links (003 SerialJson, UsbJson): a session opens
    /// with OpenSession, each JSON message travels between StartOfMessage and EndOfMessage, and
    /// CloseSession ends the session. The web socket needs none: one text frame is one message.
    /// </summary>
    public static class JsonFraming
    {
        public const byte OpenSession = 0x01;
        public const byte StartOfMessage = 0x02;
        public const byte EndOfMessage = 0x03;
        public const byte CloseSession = 0x04;
    }
}
