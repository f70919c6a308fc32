using System;

namespace DDTPDriver.Instrument.Model.DDTPDevice
{
    /// <summary>
    /// A single log entry.
    /// </summary>
    public class LogItem
    {
        #region Constructors

        /// <summary>
        /// Constructor to set the Log type and the status of the log
        /// </summary>
        /// <param name="action">
        /// The action type.
        /// </param>
        /// <param name="state">
        /// The state.
        /// </param>
        /// <param name="command">
        /// The command.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="commandName">
        /// The command Name.
        /// </param>
        public LogItem(Type action, State state, string command, string value = "", string commandName = "")
        {
            // The timestamp is taken when the item is built, not when it is written, so it marks
            // the moment of the serial step itself.
            this.Action = action;
            this.Status = state;
            this.Command = command;
            this.Value = value;
            this.CommandName = commandName;
            // Value and CommandName default to empty strings, so the formatter never sees null for
            // them unless a caller passes null explicitly or sets the properties later.
            this.Timestamp = DateTime.Now;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets CommandType.
        /// </summary>
        public string Command { get; set; }

        /// <summary>
        /// Gets LogName.
        /// </summary>
        public string CommandName { get; set; }

        /// <summary>
        /// Gets Data.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets TimeStamp.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets the action.
        /// </summary>
        public Type Action { get; set; }

        /// <summary>
        /// Gets the Status
        /// </summary>
        public State Status { get; set; }

        #endregion

        #region Enumerations

        /// <summary>
        /// The State enumeration.
        /// </summary>
        public enum State
        {
            /// <summary>
            /// The None.
            /// </summary>
            None, 
            
            /// <summary>
            /// The Retry.
            /// </summary>
            Retry,

            /// <summary>
            /// The Writing.
            /// </summary>
            Writing, 

            /// <summary>
            /// The Wrote.
            /// </summary>
            Wrote
        }

        /// <summary>
        /// The Type enumeration.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// The None.
            /// </summary>
            None, 
            
            /// <summary>
            /// The Read.
            /// </summary>
            Read,
            
            /// <summary>
            /// The Write.
            /// </summary>
            Write,

            /// <summary>
            /// The Exception.
            /// </summary>
            Exception,

            /// <summary>
            /// The Attempt.
            /// </summary>
            Attempt
        }

        #endregion
    }
}
