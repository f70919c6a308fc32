/*
 * Extends the earlier sampling parameters with a detailed sample logging setting that raises a
 * change notification carrying the old and new values.
 */
using BrivaTia.v200;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using BrivaTia.v250.Concretes;

namespace BrivaTia.v260.Concretes
{
  public class SamplingParam : v250.Concretes.SamplingParam
  {
    private DetailedSampleLoggingParam _detailedSampleLogging = null;
    public DetailedSampleLoggingParam detailedSampleLogging
    {
      get => _detailedSampleLogging;
      set
      {
        SamplingParam self = this;
        // object.Equals treats two nulls as equal, so assigning the current value again, including
        // null, raises no notification.
        if (!Equals(_detailedSampleLogging, value))
        {
          object _previous = self.detailedSampleLogging;
          _detailedSampleLogging = value;
          object _current = self.detailedSampleLogging;
          this.OnPropertyChanged("detailedSampleLogging", _previous, _current);
        }
      }
    }
  }
}
