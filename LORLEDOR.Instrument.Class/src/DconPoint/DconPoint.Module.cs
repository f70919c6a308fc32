using LORLEDOR.Communication.IcpDas.Dcon;
using LORLEDOR.Core;
using LORLEDOR.DataStructures;

namespace LORLEDOR.Instrument.Class.DconPoint
{
	/// <summary>
	/// The module configuration part of the DCON point: the configuration the point keeps (from the
	/// cache or, when it has none, from the module) and its status.
	/// </summary>
	public abstract partial class DconPoint
	{
		#region Properties
		protected virtual DeviceStatus Status
		{
			get
			{
				return this.status;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Setting list accessor of "Module Configuration": a non-null value replaces the kept
		/// configuration; the kept one is returned.
		/// </summary>
		protected virtual object AccessModuleConfiguration(object value)
		{
			if (value != null)
			{
				this.moduleConfig = value as IModuleConfiguration;
			}

			return this.moduleConfig;
		}

		/// <summary>
		/// As AccessModuleConfiguration, and the configuration's settings are shown at once.
		/// </summary>
		protected virtual object UpdateModuleConfig(object value)
		{
			if (value != null)
			{
				this.moduleConfig = value as IModuleConfiguration;
				this.ProcessModuleConfigSettings(this.moduleConfig);
			}

			return this.moduleConfig;
		}

		/// <summary>
		/// Takes the configuration read from the module. The point keeps its own configuration when
		/// it has one (SaveSettings writes that one to the module). Without any configuration the
		/// readings cannot be converted, which is a configuration error and stops sampling.
		/// </summary>
		protected virtual void LoadModuleConfigSettings(ISetting moduleSetting)
		{
			IModuleConfiguration deviceModuleConfig = moduleSetting == null ? null : moduleSetting.Data as IModuleConfiguration;

			if (deviceModuleConfig != null && deviceModuleConfig.Configuration != null && (this.moduleConfig == null || this.moduleConfig.Configuration == null))
			{
				this.moduleConfig = deviceModuleConfig;
			}

			this.configurationError = this.moduleConfig == null || this.moduleConfig.Configuration == null;
			this.ProcessModuleConfigSettings(this.moduleConfig);
		}

		private void ProcessModuleConfigSettings(IModuleConfiguration configuration)
		{
			if (configuration == null || configuration.Configuration == null)
			{
				return;
			}

			string grouping = "Module Configuration";

			this.ProcessExtendedSetting("Type Code", grouping, configuration.Configuration.TypeCode);
			this.ProcessExtendedSetting("Input Type", grouping, configuration.Configuration.InputType);
			this.ProcessExtendedSetting("Input Minimum", grouping, configuration.Configuration.InputMinimum);
			this.ProcessExtendedSetting("Input Maximum", grouping, configuration.Configuration.InputMaximum);

			if (configuration.DataSettings != null)
			{
				this.ProcessExtendedSetting("Checksum Enabled", grouping, configuration.DataSettings.OptionEnabled("Checksum Enabled"));
			}
		}
		#endregion
	}
}
