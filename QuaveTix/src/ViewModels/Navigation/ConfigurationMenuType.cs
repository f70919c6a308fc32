namespace QuaveTix.ViewModels.Navigation
{
    /// <summary>
    /// An enum of all possible menu types in this nav stack
    /// </summary>
    public enum ConfigurationMenuType
    {
        /// <summary>
        /// The locations configure page
        /// </summary>
        Location,

        /// <summary>
        /// The groups configure page
        /// </summary>
        Group,

        /// <summary>
        /// The channel presets configure page
        /// </summary>
        Preset,

        /// <summary>
        /// The routine configure page
        /// </summary>
        Routine,

        /// <summary>
        /// The certification configure page
        /// </summary>
        Certification,

        /// <summary>
        /// User page
        /// </summary>
        User,

        /// <summary>
        /// the instrument connectivity page
        /// </summary>
        Connectivity,

        /// <summary>
        /// The instrument settings page
        /// </summary>
        InstrumentSettings,

        /// <summary>
        /// the date configure page
        /// </summary>
        Date,

        /// <summary>
        /// The sample configure page
        /// </summary>
        Sample,

        /// <summary>
        /// The ethernet configure page
        /// </summary>
        Ethernet,

        /// <summary>
        /// The protocol configure page
        /// </summary>
        Protocol,

        /// <summary>
        /// The channel configure page
        /// </summary>
        Channel,

        /// <summary>
        /// The display configure page
        /// </summary>
        Display,

        /// <summary>
        /// The smart bracket configure page
        /// </summary>
        SmartBracket,

        /// <summary>
        /// The DDTP PDF report page
        /// </summary>
        DDTPPdfReport,

        /// <summary>
        /// The alignment page
        /// </summary>
        Alignment,

        /// <summary>
        /// The analog configure page
        /// </summary>
        Analog,

        /// <summary>
        /// The sequence configure page
        /// </summary>
        Sequence,

        /// <summary>
        /// The manual interface page
        /// </summary>
        ManualInterface,

        /// <summary>
        /// The comms configure page
        /// </summary>
        Communication,

        /// <summary>
        /// The real time page
        /// </summary>
        RealTime
    }
}
