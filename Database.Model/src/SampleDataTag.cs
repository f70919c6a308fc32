/*
 * A name and value pair attached to one sample; neither part is unique.
 */
namespace Database.Model
{
  public class SampleDataTag
  {
    public int SampleDataTagId { get; set; }

    public int SampleId { get; set; }

    public string Name { get; set; }

    public string Value { get; set; }

    public virtual Sample Sample { get; set; }
  }
}
