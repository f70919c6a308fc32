using Newtonsoft.Json;
using System.Linq;
using System.Reflection;
using LORLEDOR.Core;
using LORLEDOR.Core.Extensions;
using LORLEDOR.Instrument.Driver;

namespace LORLEDOR.Instrument.Class
{
	/// <summary>
	/// The application can use the provided properties to notify the instrument of how to scan based on different connection types.
	/// This method can be beneficial for connection types with connectionless properties, such as USB, GPIB, and others.
	/// For instance, when USB is employed for communication with the instrument, instructing the instrument to 
	/// ignore the missing scan or employ retry strategies can be advantageous, as PC applications or the WCF screen 
	/// might continuously request the instrument with intervals defined by the application. 
	/// Additionally, a connectionless connection type may suffer from message collisions if multiple requests from different sources arrive at once.
	/// </summary>
	public enum ScanType
	{
		/// <summary>
		/// Normal is 0, so an uninitialised ScanType field reads as Normal.
		/// </summary>
		Normal,
		/// <summary>
		/// Members take implicit values 0 to 3 in declaration order, so inserting or reordering
		/// members changes any numeric value already stored or exchanged.
		/// </summary>
		Missing,
		Retry,
		Unknown
	}
}
