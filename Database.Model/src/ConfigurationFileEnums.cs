/*
 * Two enums: where a configuration file came from, and its kind.
 */
namespace Database.Model
{
	public enum ConfigurationFileGeneratedFrom
	{
		XChange,
		GalriNor,
		Unknown,
		Default,
		Imported,
		EameUpdate
	}

	public enum ConfigurationFileType
	{
		GalriNor,
		LscxConfig,
		Personal,
	}
}
