/*
 * Holds one audit-trail entry: when a change happened, the collection and field it touched, a
 * message, the old and new values and the user. The DataMember attributes give each property its
 * camelCase serialized name.
 */
using System;
using System.Runtime.Serialization;

namespace BrivaTia.v101.Concretes;

public class AuditTrail
{
	[DataMember(Name = "timestamp")]
	public DateTime Timestamp { get; set; }

	[DataMember(Name = "collection")]
	public string Collection { get; set; }

	[DataMember(Name = "field")]
	public string Field { get; set; }

	[DataMember(Name = "message")]
	public string Message { get; set; }

	[DataMember(Name = "newValue")]
	public object NewValue { get; set; }

	[DataMember(Name = "oldValue")]
	public object OldValue { get; set; }

	[DataMember(Name = "user")]
	public object User { get; set; }
}
