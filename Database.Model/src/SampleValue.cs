/*
 * One reading of a sample, identified by ParticleSize or Label, with nullable Data, its unit, and
 * validity, warning and alarm flags.
 */
namespace Database.Model
{
  public class SampleValue
  {
    public int SampleValueId { get; set; }

    public int SampleId { get; set; }

    public bool IsValid { get; set; }

    public bool IsWarning { get; set; }

    public bool IsAlarm { get; set; }

    public double? ParticleSize { get; set; }

    public string Label { get; set; }

    public double? Data { get; set; }

    public string DataUnit { get; set; }

    public virtual Sample Sample { get; set; }
  }
}
