using System;
using System.IO;

namespace DDTPDriver.Instrument.Model.DDTPDevice
{
	/// <summary>
	/// implementation for the LDLogger Singleton class  
	/// </summary>
	public class Logger
	{
		#region Fields
		/// <summary>
		/// Logger instance
		/// </summary>
		private static Logger logger;

		#endregion

		#region Variables
		/// <summary>
		/// Holds the file name and date as a string
		/// </summary>
		private string fileName = DateTime.Now.ToString("yyyy-MM-dd") + " ApexISTLogger.txt";

		/// <summary>
		/// Development Log Folder Path (Get Folder Path)
		/// </summary>
		private string filePath = string.Empty;

		#endregion

		#region Public Methods

		///<summary>
		/// Method to get an instance of the LDLogger
		///</summary>
		///<returns>ILogger Type; LDLogger Object</returns>
		public static Logger GetInstance()
		{
			// The instance is created on first call and then reused; the check and the assignment
			// are not synchronized, so two threads calling at once can each create one.
			return logger ?? (logger = new Logger());
		}

		/// <summary>
		/// Accepts a log message; no output is written.
		/// </summary>
		/// <param name="logMessage">
		/// The log Message.
		/// </param>
		public void LogWrite(LogItem logMessage)
		{
		}

		#endregion

		/// <summary>
		/// Generate Log File Output
		/// </summary>
		/// <param name="item">
		/// Log Item
		/// </param>
		/// <param name="txtWriter">
		/// TextWriter Object
		/// </param>
		private void Log(LogItem item, TextWriter txtWriter)
		{
			try
			{
				string log = string.Empty;
				// Each log line shape depends on the action; any action or status pair not listed
				// leaves the line empty and an empty line is still written.
				switch (item.Action)
				{
					case LogItem.Type.None:
						log = string.Format("\n{0} LDLogger {1}", item.Timestamp, item.Value);
						break;
					case LogItem.Type.Read:
						// A Read entry is written twice per request: once with the outgoing frame
						// (Writing) and once with the raw reply (Wrote); other statuses produce an
						// empty line.
						if (item.Status == LogItem.State.Writing)
						{
							log = string.Format("{0} LDLogger Type: {1}, Status: {2} Command: \"{3}\", Raw Value: \"{4}\"", item.Timestamp, item.Action.ToString().ToUpperInvariant(), item.Status.ToString(), item.Command, item.Value);
						}
						else if (item.Status == LogItem.State.Wrote)
						{
							log = string.Format("{0} LDLogger Type: {1}, Status: {2} Command: \"{3}\", Raw Response: \"{4}\"", item.Timestamp, item.Action.ToString().ToUpperInvariant(), item.Status.ToString(), item.Command, item.Value);
						}

						break;
					case LogItem.Type.Write:
						log = string.Format("{0} LDLogger Type: {1}, Status: {2} Command: \"{3}\", Raw Value: \"{4}\"", item.Timestamp, item.Action.ToString().ToUpperInvariant(), item.Status.ToString(), item.Command, item.Value);
						break;
					case LogItem.Type.Exception:
						// For Exception entries only the message text in Value is written; Command
						// and Status are not shown.
						log = string.Format("{0} LDLogger Type: {1}, Execption Message: \"{2}\"", item.Timestamp, item.Action.ToString().ToUpperInvariant(), item.Value);
						break;
					case LogItem.Type.Attempt:
						log = string.Format("{0} LDLogger Type: {1}, Status: {2}, Command: {3}", item.Timestamp, item.Action.ToString().ToUpperInvariant(), item.Status.ToString(), item.Command);
						break;
				}

				// Any failure while formatting or writing is swallowed, so logging can never stop
				// a device command.
				txtWriter.WriteLine(log);
			}
			catch (Exception)
			{
			}
		}
	}
}
