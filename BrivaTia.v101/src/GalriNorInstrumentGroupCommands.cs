/*
 * Defines the command names sent alongside the instrument group names. Each is a static readonly
 * field holding a camelCase token, not a compile-time constant.
 */
namespace BrivaTia.v101.Concretes;

public class GalriNorInstrumentGroupCommands
{
	public static readonly string AutoDiscovery = "autoDiscovery";
	public static readonly string Create = "create";
	public static readonly string Delete = "delete";
	public static readonly string Get = "get";
	public static readonly string Read = "read";

	public static readonly string Set = "set";

	public static readonly string Update = "update";
}
