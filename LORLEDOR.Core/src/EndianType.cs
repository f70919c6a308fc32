namespace LORLEDOR.Core
{
    public enum EndianType
    {
        BigEndian,
        LittleEndian,
    }
}
