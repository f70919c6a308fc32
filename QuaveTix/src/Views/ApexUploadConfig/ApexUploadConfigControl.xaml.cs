/*
 * Uploads an edited GalriNor configuration to an instrument as soon as the control is loaded, and
 * shows the outcome in the control's message area. OnLoaded starts LoadConfig, which takes the
 * configuration from the view model and calls LoadConfigFile up to four times. Each attempt reads
 * the instrument's current configuration into originalConfig, cleans the result of Clone for its
 * BrivaTia version, checks the model, and uploads it. If the upload throws, the saved original is
 * sent back. Outcomes are shown through LoadDisplay, and successful, partially failed and failed
 * uploads are also written to the audit log.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BrivaTia.Communication;
using BrivaTia.Communication.Concretes;
using BrivaTia.v200;
using BrivaTia.v200.Concretes;
using QuaveTix.Authentication;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.ConfigFiles;
using Database.Model;
using Newtonsoft.Json;
using Serilog;

namespace QuaveTix.Views.ApexUploadConfig
{
    public partial class ApexUploadConfigControl
    {
        /// <summary>
        /// Set once in the constructor; LoadConfigFile reads from and uploads to it, and LoadConfig
        /// closes it when an exception escapes.
        /// </summary>
        private IGalriNorInstrumentWithStandardConcretes galriNorInstrument;
        /// <summary>
        /// Source of the configuration and its Settings; read only when LoadConfig starts.
        /// </summary>
        private readonly GalriNorConfigFileViewModel configViewModel;
        /// <summary>
        /// Overwritten at the start of every LoadConfigFile attempt with what the instrument
        /// reports before the upload, so a restore sends back the state read just before that
        /// attempt's failed upload.
        /// </summary>
        private IInstrumentConfigWithName originalConfig;

        /// <summary>
        /// PartiallyFailed means the new configuration was rejected but the original was restored.
        /// Failed means the restore failed too, or no attempt reached the upload.
        /// </summary>
        public enum UploadConfigResult
        { 
            Successful,
            PartiallyFailed,
            Failed,
            TypeMismatch,
            FlowRateMismatch
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ApexUploadConfigControl"/> class.
        /// </summary>
        /// <param name="instrument">The GalriNor instrument to update.</param>
        /// <param name="galriNorConfigView">The galrinor configuration view.</param>
        public ApexUploadConfigControl(IGalriNorInstrumentWithStandardConcretes instrument, GalriNorConfigFileViewModel galriNorConfigView)
        {
            this.InitializeComponent();
            this.DataContext = this;
            this.galriNorInstrument = instrument;
            this.configViewModel = galriNorConfigView;
            this.FileName = galriNorConfigView.Name;
            // Nothing is sent to the instrument until the control raises Loaded.
            this.Loaded += this.OnLoaded;
        }

        /// <summary>
        /// Gets the instrument information.
        /// </summary>
        public AutoDiscoverResponse Instrument => ((IGalriNorInstrumentBase)this.galriNorInstrument)?.InstrumentInfo;

        public string FileName { get; }

        /// <summary>
        /// Every branch hides the progress bar and shows the close button; only Successful uses a
        /// white background, the rest red. Text comes from resources, and a missing key gives null
        /// text because TryFindResource returns null.
        /// </summary>
        public void LoadDisplay(UploadConfigResult result)
        {
            switch (result)
            {
                case UploadConfigResult.Successful:
                    this.MessageTextBlock.Text = (string)TryFindResource("Message_Configuration_Uploaded_Successfully");
                    this.ProgressBar.Visibility = Visibility.Hidden;
                    this.MessageGrid.Background = System.Windows.Media.Brushes.White;
                    this.CancelCloseButton.Visibility = Visibility.Visible;
                    break;
                // Both share one message; the failed-restore paths overwrite MessageTextBlock.Text
                // after calling with Failed.
                case UploadConfigResult.PartiallyFailed:
                case UploadConfigResult.Failed:
                    this.MessageTextBlock.Text = (string)TryFindResource("Message_Configuration_Upload_Error");
                    this.ProgressBar.Visibility = Visibility.Hidden;
                    this.MessageGrid.Background = System.Windows.Media.Brushes.Red;
                    this.CancelCloseButton.Visibility = Visibility.Visible;
                    break;
                case UploadConfigResult.TypeMismatch:
                    this.MessageTextBlock.Text = (string)TryFindResource("Message_Configuration_Type_Mismatch");
                    this.ProgressBar.Visibility = Visibility.Hidden;
                    this.MessageGrid.Background = System.Windows.Media.Brushes.Red;
                    this.CancelCloseButton.Visibility = Visibility.Visible;
                    break;
                case UploadConfigResult.FlowRateMismatch:
                    this.MessageTextBlock.Text = (string)TryFindResource("Message_Configuration_Flow_Rate_Mismatch");
                    this.ProgressBar.Visibility = Visibility.Hidden;
                    this.MessageGrid.Background = System.Windows.Media.Brushes.Red;
                    this.CancelCloseButton.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Returns true once an attempt returns true, which includes mismatches and handled upload
        /// failures. Returns false when every attempt failed to read the original configuration or
        /// met an unknown configuration type, or when an exception escaped.
        /// </summary>
        private async Task<bool> LoadConfig()
        {
            try
            {
                var instrumentConfig = this.configViewModel.GetConfig();

                // Settings are applied to the object returned by GetConfig, and that same object
                // is passed to each attempt.
                instrumentConfig.Settings = this.configViewModel.Settings;

                var retryCount = 0;
                var retryLimit = 3;
                var loaded = false;

                // The assignment runs before the limit check, so the loop makes up to four
                // attempts. With retryLimit 3, failed attempts one to three raise retryCount to 1,
                // 2 and 3, the fourth still runs, and 3 < 3 then ends the loop.
                while (!(loaded = await this.LoadConfigFile(instrumentConfig).ConfigureAwait(true)) && retryCount < retryLimit)
                {
                    retryCount++;
                    // The delay is awaited and resumes on the UI thread because of
                    // ConfigureAwait(true), so the panel stays responsive for the ten seconds between attempts.
                    await Task.Delay(TimeSpan.FromSeconds(10)).ConfigureAwait(true);
                }

                if (!loaded)
                {
                    // Failed sets the colours and button, then the text is replaced with the
                    // failed-restore message.
                    this.LoadDisplay(UploadConfigResult.Failed);
                    this.MessageTextBlock.Text = (string)TryFindResource("Message_Configuration_Failed_Restore");
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Reached for exceptions outside LoadConfigFile's own handlers, such as from the
                // view model's GetConfig, Clone or the cleaning step; the display is left as it
                // was.
                Log.Warning(ex, "Error uploading configuration file to instrument");

                if (galriNorInstrument != null)
                {
                    await this.galriNorInstrument.Close(true, true, false);
                }

                return false;
            }
        }

        /// <summary>
        /// Returns false only to ask LoadConfig for another attempt: when the current configuration
        /// can't be read or the new one isn't one of the seven known versions. Every other outcome
        /// is shown on screen and returns true, so no retry follows.
        /// </summary>
        private async Task<bool> LoadConfigFile(IInstrumentConfigWithName newConfig)
        {
            // get the original config, before we change it
            try
            {
                // Read before anything is sent, so the restore path has a configuration to upload.
                this.originalConfig = await this.galriNorInstrument.GetConfig(0, false);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error getting original instrument configuration");
                return false;
            }

            // Cleaning works on the result of Clone, not on the object LoadConfig passes in again
            // on each retry.
            newConfig = newConfig.Clone();

            // The runtime type of the configuration picks the matching version's CleanConfig.
            switch (newConfig)
            {
                case BrivaTia.v200.Concretes.InstrumentConfig config:
                    BrivaTia.v200.GalriNorInstrument.CleanConfig(config);
                    break;
                case BrivaTia.v210.Concretes.InstrumentConfig config:
                    BrivaTia.v210.GalriNorInstrument.CleanConfig(config);
                    break;
                case BrivaTia.v220.Concretes.InstrumentConfig config:
                    BrivaTia.v220.GalriNorInstrument.CleanConfig(config);
                    break;
                case BrivaTia.v230.Concretes.InstrumentConfig config:
                    BrivaTia.v230.GalriNorInstrument.CleanConfig(config);
                    break;
                case BrivaTia.v240.Concretes.InstrumentConfig config:
                    BrivaTia.v240.GalriNorInstrument.CleanConfig(config);
                    break;
                case BrivaTia.v250.Concretes.InstrumentConfig config:
                    BrivaTia.v250.GalriNorInstrument.CleanConfig(config);
                    break;
                case BrivaTia.v260.Concretes.InstrumentConfig config:
                    BrivaTia.v260.GalriNorInstrument.CleanConfig(config);
                    break;
                default:
                    return false;
            }

            // Compared after cleaning and before any upload, so a model mismatch sends nothing to
            // the instrument.
            if (newConfig.Validation.Model != this.originalConfig.Validation.Model)
            {
                this.LoadDisplay(UploadConfigResult.TypeMismatch);
                return true;
            }

            try
            {
                // Any exception in this block, including the ones thrown below for a null or
                // failed result and any from the audit write, leads to the restore path in the
                // catch.
                var result = await this.UploadConfigFile(newConfig).ConfigureAwait(true);

                if (result == null)
                {
                    throw new Exception(
                        $"Instrument returned an unsuccessful response when uploading a new configuration.  No error details provided.");
                }

                if (!result.pass)
                {
                    // Codes 28 with 32, or 32 with 36, are shown as a flow-rate mismatch with no
                    // restore. For example {28, 32} matches, while {28, 36} matches neither pair
                    // and falls through to the exception.
                    if (result.errorCodes != null)
                    {
                        // If "standard flow" and "high precision" is selected whilst editing the
                        // configuration file
                        if (result.errorCodes.Contains(28) && result.errorCodes.Contains(32) ||
                            result.errorCodes.Contains(32) && result.errorCodes.Contains(36))
                        {
                            this.LoadDisplay(UploadConfigResult.FlowRateMismatch);
                            return true;
                        }
                    }

                    // The whole result is serialised into the exception message so its fields
                    // reach the log.
                    var serializizeConfigObject = JsonConvert.SerializeObject(result);

                    throw new Exception(
                        $"Instrument returned an unsuccessful response when uploading a new configuration.  Error details: {serializizeConfigObject}");
                }

                // add an entry to the audit log that this has suceeded
                DatabaseHelper.Record(
                    new Database.Model.AuditLog
                    {
                        Identifier = string.Format(
                            (string)TryFindResource("AuditLog_Configuration_Uploaded_Successfully"),
                            newConfig.ConfigName,
                            this.galriNorInstrument.InstrumentInfo.SerialNumber),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    });

                this.LoadDisplay(UploadConfigResult.Successful);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error uploading configuration file to instrument");
#pragma warning disable ERP022 // catch clause suppresses any error
                // The restore is tried once, outside the retry loop, because LoadConfigFile still
                // returns true afterwards.
                await Task.Delay(TimeSpan.FromSeconds(10)).ConfigureAwait(true);

                    try
                    {
                        var result = await this.UploadConfigFile(this.originalConfig).ConfigureAwait(true);

                        if (result == null)
                        {
                            throw new Exception(
                                "Instrument returned an unsuccessful response when restoring the old configuration.  No error details provided.");

                        }

                        if (result?.pass != true)
                        {
                            var serializizeConfigObject = JsonConvert.SerializeObject(result);

                            throw new Exception(
                                $"Instrument returned an unsuccessful response when restoring the old configuration.  Error details: {serializizeConfigObject}");
                        }

                        // add an entry to the audit log that this has partially failed
                        DatabaseHelper.Record(
                            new Database.Model.AuditLog
                            {
                                Identifier = string.Format(
                                    (string)TryFindResource("AuditLog_Configuration_Upload_Partial_Fail"),
                                    newConfig.ConfigName,
                                    this.galriNorInstrument.InstrumentInfo.SerialNumber),
                                Username = AuthenticationService.Current.AuthenticatedUsername,
                                CreatedOn = DateTime.UtcNow
                            });

                        this.LoadDisplay(UploadConfigResult.PartiallyFailed);
                    }
                    catch
                    {
                        // The bare catch logs the upload's exception; the restore's own exception
                        // is not captured.
                        Log.Warning(ex, "Error restoring original configuration to instrument after a failed upload");

                        // add an entry to the audit log that this has failed
                        DatabaseHelper.Record(new Database.Model.AuditLog
                            {
                                Identifier = string.Format((string)TryFindResource("AuditLog_Configuration_Upload_Fail"),
                                                 newConfig.ConfigName, this.galriNorInstrument.InstrumentInfo.SerialNumber),
                                Username = AuthenticationService.Current.AuthenticatedUsername,
                                CreatedOn = DateTime.UtcNow
                            });

                        // As in LoadConfig's final failure, the Failed colours stay and the text
                        // switches to the failed-restore message.
                        this.LoadDisplay(UploadConfigResult.Failed);
                        this.MessageTextBlock.Text = (string)TryFindResource("Message_Configuration_Failed_Restore");
                    }
#pragma warning restore ERP022 // catch clause suppresses any error
            }
            // Reached after success, a partial failure or a failed restore, so LoadConfig stops
            // retrying in all three.
            return true;
        }

        /// <summary>
        /// Async void because it is an event handler. Nothing awaits it, so the bool from
        /// LoadConfig is discarded, and an exception escaping LoadConfig would surface on the
        /// dispatcher rather than to a caller.
        /// </summary>
        private async void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            await this.LoadConfig();
        }

        private async Task<InstrumentConfigResults> UploadConfigFile(IInstrumentConfigWithName config)
        {
            // Both the new upload and the restore go through here. The second argument is five
            // minutes in milliseconds, 300000.
            return await this.galriNorInstrument.UpdateConfig(config, (int)TimeSpan.FromMinutes(5).TotalMilliseconds, false).ConfigureAwait(true);
        }

        private void CancelCloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The button only calls HideOverlay; nothing here cancels an attempt that is still
            // pending.
            this.HideOverlay();
        }
    }
}
