namespace LORLEDOR.Communication
{
	using System;

	/// <summary>
	/// Thrown when a link fails to carry an exchange with an instrument.
	/// </summary>
	public class ModbusCommunicationException : Exception
	{
	}

	/// <summary>
	/// Thrown when a Modbus gateway answers that it could not reach the instrument behind it.
	/// </summary>
	public class ModbusGatewayTargetException : Exception
	{
		public ModbusGatewayTargetException(string message) : base(message)
		{
		}
	}
}
