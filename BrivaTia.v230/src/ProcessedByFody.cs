/// <summary>
/// Holds version strings for the Fody and PropertyChanged libraries used here.
/// </summary>
internal class ProcessedByFody
{
    internal const string FodyVersion = "4.2.1.0";
    internal const string PropertyChanged = "2.6.1.0";
}
