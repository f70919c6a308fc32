/*
 * Names the known instrument configuration variants, with Unknown for anything unrecognised.
 */
namespace BrivaTia.Instrument
{
    public enum ApexConfigType : int
    {
        GalriNor3Standard = 0,
        GalriNor50Standard = 1,
        
        Unknown = ushort.MaxValue
    }
}
