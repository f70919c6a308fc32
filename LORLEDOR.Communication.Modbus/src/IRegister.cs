/*
 * Declares a register by its number and position, both exposed read-only.
 */
namespace LORLEDOR.Communication.Modbus
{
    public interface IRegister
    {
        int Number { get; }

        int Position { get; }
    }
}
