namespace LORLEDOR.Core
{
    /// <summary>
    /// Converts raw register bytes to the setting's value and back.
    /// </summary>
    public interface IByteConverter
    {
        object ConvertBytes(ISetting setting, byte[] data, EndianType endian);

        byte[] ConvertToBytes(ISetting setting, object data, EndianType endian);
    }
}
