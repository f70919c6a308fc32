/// <summary>
/// Holds two internal string constants that record versions; it has no behavior.
/// </summary>
internal class ProcessedByFody
{
    internal const string FodyVersion = "4.2.1.0";

    internal const string PropertyChanged = "2.6.1.0";
}
