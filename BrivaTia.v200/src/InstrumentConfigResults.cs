/*
 * Carries an outcome, a pass flag and a list of integer error codes, read from the keys pass and
 * errorCodes.
 */
using BrivaTia.Communication;
using BrivaTia.Helper;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace BrivaTia.v200.Concretes
{
	[DataContract]
	public class InstrumentConfigResults
	{
		#region Properties
		[DataMember(Name = "pass")]
		public bool pass { get; set; }
		[DataMember(Name = "errorCodes")]
		public ObservableCollection<int> errorCodes { get; set; }
		#endregion
	}
}
