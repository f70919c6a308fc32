namespace BrivaTia.Communication
{
    /// <summary>
    /// A configuration (file or instrument) carries the validation block that says which firmware
    /// version and model it was made for.
    /// </summary>
    public interface IInstrumentConfigBase
    {
        Validation Validation { get; set; }
    }
}
