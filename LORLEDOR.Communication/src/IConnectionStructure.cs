namespace LORLEDOR.Communication
{
	using System;
	using System.Collections.Generic;
	using LORLEDOR.Core;

	/// <summary>
	/// What a connection was loaded with.
	/// </summary>
	public interface IConnectionStructure
	{
		string Name { get; set; }

		Guid Id { get; set; }

		string IPAddress { get; set; }

		string Port { get; set; }

		string ComPort { get; set; }

		ConnectionTypes ConnectionType { get; set; }

		IList<KeyValuePair<string, string>> Settings { get; set; }
	}

	public class ConnectionStructure : IConnectionStructure
	{
		public ConnectionStructure()
		{
			this.Settings = new List<KeyValuePair<string, string>>();
		}

		public string Name { get; set; }

		public Guid Id { get; set; }

		public string IPAddress { get; set; }

		public string Port { get; set; }

		public string ComPort { get; set; }

		public ConnectionTypes ConnectionType { get; set; }

		public IList<KeyValuePair<string, string>> Settings { get; set; }
	}
}
