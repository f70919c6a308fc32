/*
 * Contract for listing discoverable connection types and choosing a connection that accepts a
 * given type and settings.
 */
namespace LORLEDOR.Communication
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	public interface IConnectionManager
	{
		IList<Tuple<Type, Assembly>> ConnectionTypes { get; }
		ICommunicationConnection FindCompatibleConnection(LORLEDOR.Core.ConnectionTypes type, IEnumerable<KeyValuePair<string, string>> settings);
	}
}
