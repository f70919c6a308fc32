namespace BrivaTia.Communication.Protocol
{
    /// <summary>
    /// The JSON keys of the message envelope and the session messages (remote mode, login, logout)
    /// that GalriNorCommunication and the drivers send.
    /// </summary>
    public static class EnvelopeKeys
    {
        public const string Id = "id";
        public const string Command = "command";
        public const string Group = "group";
        public const string Options = "options";
        public const string Data = "data";

        /// <summary>
        /// Remote mode: "set"/"read" on group "command" with options {command:"remoteMode", value:bool}.
        /// </summary>
        public const string RemoteModeCommand = "remoteMode";

        /// <summary>
        /// Session group: "create" with options {username, password} logs in (data: LoginStatus),
        /// "delete" logs out.
        /// </summary>
        public const string AuthenticationGroup = "authentication";
        public const string CommandGroup = "command";
        public const string AutoDiscoveryGroup = "autoDiscovery";
    }
}
