/*
 * Finds connection implementations in plugin assemblies and picks one for a requested connection
 * type. The candidate types are scanned once, on first use of ConnectionTypes, and kept;
 * FindCompatibleConnection then creates each candidate in turn until one accepts the settings.
 */
namespace LORLEDOR.Communication
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using LORLEDOR.Dynamic.FileManager;

	public class ConnectionManager : IConnectionManager
	{
		private const string FilePattern = "LORLEDOR.Communication.*.dll";

		private readonly LORLEDOR.Core.IConfigurationProvider configurationProvider;

		private LORLEDOR.Dynamic.FileManager.IFileManager fileManager;

		private IList<Tuple<Type, Assembly>> connectionTypes;

		public ConnectionManager(LORLEDOR.Core.IConfigurationProvider configuration)
		{
			this.configurationProvider = configuration;
			this.fileManager = new LORLEDOR.Dynamic.FileManager.FileManager();
		}

		public IList<Tuple<Type, Assembly>> ConnectionTypes
		{
			get
			{
				// Lazy load. A failed scan stores an empty list, which is not null, so discovery
				// is not retried.
				if (this.connectionTypes == null)
				{
					this.connectionTypes = this.GetConnectionTypes();
				}
				return this.connectionTypes;
			}
			protected set
			{
				this.connectionTypes = value;
			}
		}

		public ICommunicationConnection FindCompatibleConnection(LORLEDOR.Core.ConnectionTypes type, IEnumerable<KeyValuePair<string, string>> settings)
		{
			foreach (var connection in this.ConnectionTypes)
			{
				LORLEDOR.Communication.ICommunicationConnection con = null;
				try
				{
					// A type that does not implement ICommunicationConnection gives null here; the
					// call below then throws, and the catch moves on to the next type.
					con = Activator.CreateInstance(connection.Item1) as LORLEDOR.Communication.ICommunicationConnection;
					if (con.LoadConnection(type, settings))
					{
						return con;
					}
				}
				catch (Exception)
				{
				}
				// Instances that reject the settings or throw are disposed. The accepted one is
				// returned undisposed, and the caller owns it.
				con?.Dispose();
			}

			return null;

		}

		private IList<Tuple<Type, Assembly>> GetConnectionTypes()
		{
			try
			{
				// Any failure during discovery yields an empty list, so FindCompatibleConnection
				// then returns null.
				return this.fileManager.GetAssemblyTypes<LORLEDOR.Communication.ICommunicationConnection>(ConnectionManager.FilePattern, null).ToList();
			}
			catch (Exception)
			{
			}
			return new List<Tuple<Type, Assembly>>();
		}
	}
}
