/*
 * Holds one instrument configuration, exposed through a settable property with no checks.
 */
using BrivaTia.v200;
using Newtonsoft.Json;

namespace QuaveTix.ViewModels
{
   public class GalriNorDataSnapshot
   {
      public IInstrumentConfigWithName InstrumentConfig { get; set; }

   }
}
