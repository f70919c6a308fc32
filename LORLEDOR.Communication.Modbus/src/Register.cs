using System.Linq;

namespace LORLEDOR.Communication.Modbus
{
	/// <summary>
	/// Position orders the registers within a setting from most significant. The register map never
	/// sets Name.
	/// </summary>
	public class Register : IRegister
	{
		#region Public Properties

		#region IRegister Members

		/// <summary>
		/// Gets or sets the name of the register for identification purposes.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the register number in the modbus.
		/// </summary>
		public int Number { get; set; }

		/// <summary>
		/// Gets or sets the position (zero-based from most significant to least) in a given modbus setting for the register specified.
		/// </summary>
		public int Position { get; set; }

		#endregion

		#endregion
	}
}
