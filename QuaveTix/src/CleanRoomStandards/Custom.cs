using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BrivaTia.v200.Concretes;

namespace QuaveTix.CleanRoomStandards
{
    // Please read if you are implementing new custom certification types with user-definable parameters:
    //
    // You should set default values to 1 in CleanRoomStandard property if left unused so as to prevent Runtime DivideByZeroException.

    // Do not set (VS Terminology: Bookmark) default values unless they are constants defined by CRT.
    // Always reference room parameters by Modbus register names.

    public class Custom : ICleanRoomStandard
    {
        /// <summary>
        /// The certification type; only override this value for new certification types
        /// </summary>
        public const string CertificationType = "None";

        /// <summary>
        /// These fields are nullable. Members that use "?." or a null check tolerate missing
        /// parameters, while the RoomArea-style getters and CertBase dereference them directly.
        /// </summary>
        protected Calibration? calibration;
        protected RoomParam? roomParam;
        protected ChannelParam? channelParam;
        protected SampleParam? sampleParam;
        protected IEnumerable<int>? locations;
        protected string? instrumentModel;
        /// <summary>
        /// Entries are keyed by rule, so each rule holds at most one message and validation
        /// replaces or removes it in place.
        /// </summary>
        protected readonly Dictionary<ValidationRules, string> validationErrors;
        protected readonly Dictionary<ValidationRules, string> validationWarnings;

        /// <summary>
        /// Represents a clean-room standard with specific constraints and attributes. This class handles all certification-enforced limits for a given project.
        /// </summary>
        /// <param name="roomParam">The Modbus RoomParam Concrete class</param>
        /// <param name="channelParam">The Modbus ChannelParam Concrete class</param>
        /// <param name="sampleParam">The Modbus SampleParam Concrete class</param>
        /// <param name="locations">The Location Nos that has been selected for sampling</param>
        /// <param name="calibration">The calibration that is associated with the particle counter</param>
        /// <param name="model">The model name to the driver. For 'Custom' this is 'BrivaTia.v200.Instrument'. For 'EU GMP: 2022' this is 'BrivaTia.v210.Instrument'</param>
        public Custom(RoomParam roomParam, ChannelParam channelParam, SampleParam sampleParam, IEnumerable<int> locations, Calibration calibration, string model)
        {
            this.calibration = calibration;
            this.roomParam = roomParam;
            this.channelParam = channelParam;
            this.sampleParam = sampleParam;
            this.locations = locations;
            this.instrumentModel = model;
            this.validationErrors = new Dictionary<ValidationRules, string>();
            this.validationWarnings = new Dictionary<ValidationRules, string>();
        }

        #region Default UI Options

        /// <summary>
        /// Overridable method that determines if the standard has specific airflow options.
        /// </summary>
        /// <returns> Null if there are no airflow options for this standard. Strings representing the airflow options for this standard.</returns>
        /// <remarks> Should any of your airflow options be null, create a <see cref="postOpt"/> instance that is initialized to string.Empty, then define your section interpolation on <see cref="GetAirflowStatusOptions"/> like this: <code>postOpt != null ? Airflow.nonunidirectional + "\t" + postOpt : Airflow.nonunidirectional;</code></remarks>
        public virtual IEnumerable<string>? GetAirflowStatusOptions => null;

        /// <summary>
        /// Overridable definition for allowed flow units based on standard requirements defined in <see cref="FlowUnits"/>.
        /// </summary>
        /// <returns> string array representing the flow units selectable in UI.</returns>
        public virtual string[] GetAllowedFlowUnits => ["ft³", "m³", "L"];

        /// <summary>
        /// Overridable definition for section header on DataViewPanel i.e. CLASS : 100
        /// </summary>
        /// <returns>An interpolated <see langword="string"/> containing the header name for a classification section on the Data View Panel.</returns>
        /// <example>Given value: <code> return "Folk policy: " </code> Output: <code> Folk policy: XZ-001 </code></example>
        public virtual string? GetClassLabel => null;

        /// <summary>
        /// Overridable method to populate Grade options defined in the selected <see cref="CleanRoomStandard"/> via <see cref="CleanRoomUnits.Class"/>.
        /// </summary>
        /// <returns>Returns an array of strings containing the options for this <see cref="CleanRoomStandard"/> if such a function is defined, otherwise returns null.</returns>
        public virtual IEnumerable<string>? GetClassOptions => null;

        /// <summary>
        /// Overridable method to populate area unit options based on the standard requirements defined in <see cref="CleanRoomUnits.Area"/>.
        /// </summary>
        /// <returns>Returns an array of strings containing the allowable unit options for area under this standard.</returns>
        /// <remarks>If you have defined your Room Area Unit constants as <see langword="readonly"/> arrays, simply initialize a constant array of strings containing <see cref="CleanRoomUnits"/></remarks>

        public virtual IEnumerable<string>? GetRoomAreaUnitsOptions => null;

        /// <summary>
        /// Overridable method for defining the minimum room area for this standard.
        /// </summary>
        /// <remarks>If you have defined your Minimum Room Area units as a <see langword="constant"/>, simply return it.</remarks>
        public virtual double MinRoomArea => 1;

        #endregion

        #region Default Sampling Attributes

        /// <summary>
        /// Defines the minimum sampling cycles required for this certification.
        /// </summary>
        public virtual int MinCycles => 0;

        /// <summary>
        /// Defines the default sampling cycles required for a project led by this certification.
        /// </summary>
        public virtual int DefaultCycles => 1;

        /// <summary>
        /// Defines the minimum locations to sample.
        /// </summary>
        public virtual int MinSampleLocations => 1;

        /// <summary>
        /// Calculates the minimum sample times for a given standard.
        /// </summary>
        /// <param name="locationCount">An int representing the number of locations sampled.</param>
        /// <returns>An int representing the minimum total number of samples for a project.</returns>

        public virtual int CalculateMinRoomSamples(int locationCount)
        {
            // The locationCount argument is ignored. The result is at least one cycle times
            // MinSampleLocations, for example MinCycles 0 and MinSampleLocations 1 give 1.
            return Math.Max(MinCycles, 1) * MinSampleLocations; // Prevents Locations(0) * Cycles(0) which yields 0, preventing wrong minimum data reflection on UI.
        }

        /// <summary>
        /// Overridable method for defining default room statuses.
        /// </summary>
        /// <returns>An array representing the allowed room status options allowed by the certification</returns>
        /// <remarks>
        /// <para><i>If you plan to use your predefined constants, they are defined in <see cref="CleanRoomUnits"/> with the prefix "Room_StatusUi_".</i></para>
        /// <para>As CleanRoomStandards.Custom doesn't currently have a default set of room status, it defaults to <see langword="null"/>.</para>
        /// <para>Note: Make sure your room type supports these room status! If, e.g. your room type only supports As Built and In Operation; remember to remove At Rest along</para>
        /// </remarks>

        public virtual IEnumerable<string>? RoomStatusOptions => null;

        #endregion

        public Dictionary<ValidationRules, string> ValidationErrors => this.validationErrors;

        public Dictionary<ValidationRules, string> ValidationWarnings => this.validationWarnings;

        /// <summary>
        /// The default is 1, not 0, so callers that divide by the limit do not divide by zero.
        /// </summary>
        public virtual double CalculateConcentrationLimit()
        {
            return 1;
        }

        /// <summary>
        /// Custom reports a limit of 0 for every channel rather than null, so every channel counts
        /// as having a limit.
        /// </summary>
        public virtual double? GetAlarmLimit(string channelSize)
        {
            return 0;
        }

        public virtual bool IsAlarmLimitEditable(string channelSize)
        {
            return false;
        }

        public virtual bool IsChannelToggleEnabled(string channelSize)
        {
            return true;
        }

        public virtual bool IsChannelEnabledByDefault(string channelSize)
        {
            return true;
        }

        /// <summary>
        /// <para>An <see langword="int"/> representing the maximum sample time permitted in the <see cref="CleanRoomStandard"/> channel.</para>
        /// </summary>
        /// <remarks>
        /// <value>86,399 (23 hours 59 minutes 59 seconds)</value>
        /// <para>One second statement applied as per Modbus Range in <see cref="Project.ValidateSampleSettings"/></para>
        /// </remarks>
        public virtual int MaxSampleTime { get => (int)(new TimeSpan(23, 59, 59).TotalSeconds); }

        /// <summary>
        /// A <see langword="double"/> representing the maximum room area measured in configured unit.
        /// </summary>
        public virtual double MaxRoomArea => 0;

        /// <summary>
        /// An <see langword="int"/> representing the minimum time an instrument can be sampled for.
        /// </summary>
        /// <remarks>
        /// <value>6 seconds</value>
        /// <para>Based on 100 L flow rate and 6 litre volume needed as min volume.</para>
        /// </remarks>
        public virtual int MinSampleTime { get => 6; }

        /// <summary>
        /// A <see langword="string"/> representing the unit of the certification target limit.
        /// </summary>
        public virtual string CertTargetLimit { get => string.Empty; }

        /// <summary>
        /// Gets room parameter area level.
        /// </summary>
        public double RoomArea { get => this.roomParam.area; }
        /// <summary>
        /// Gets room parameter area level unit.
        /// </summary>
        public string RoomAreaUnits { get => this.roomParam.areaUnits; }
        /// <summary>
        /// Gets room parameter airflow.
        /// </summary>
        public string RoomAirflow { get => this.roomParam.airflow; }

        /// <summary>
        /// Gets room parameter room status.
        /// </summary>
        public string RoomState { get => this.roomParam.roomStatus; }

        /// <summary>
        /// Selects all channels, applies the room type and resets the sample settings to their defaults.
        /// </summary>
        public virtual void ResetParameters()
        {
            // All channels are enabled first, so overrides must disable channels after calling
            // this.
            SelectAllChannels();
            if (this.roomParam is not null)
                this.roomParam.roomType = this.RoomType;
            ResetSample();
        }

        /// <summary>
        /// An override property that identifies the current clean room standard in effect.
        /// </summary>
        /// <returns>Returns a string value representing the class of clean room standard in use.</returns>
        public virtual string RoomType => Custom.CertificationType;

        protected virtual void SelectAllChannels()
        {
            // If channelParam is null the lifted comparison is false and the loop does nothing.
            for (int i = 0; i < this.channelParam?.channelMax; ++i)
            {
                this.channelParam.channelEnable[i] = true;
            }
        }

        /// <summary>
        /// Resets parameters sampling settings to factory default.
        /// </summary>
        public virtual void ResetSample()
        {
            if (this.sampleParam is null)
                return;

            // Volume units are fixed before sampleTime is set, because CertBase.MinSampleTime
            // converts using sampleParam.sampleVolumeUnits.
            if (!GetAllowedFlowUnits.Contains(this.sampleParam.sampleVolumeUnits))
            {
                this.sampleParam.sampleVolumeUnits = GetAllowedFlowUnits.First();
            }
            this.sampleParam.sampleCycles = DefaultCycles;
            // Resets to the shortest allowed time, so a reset never leaves the sample time below
            // the minimum.
            this.sampleParam.sampleTime = MinSampleTime;
        }

        /// <summary>
        /// Each check sets or clears only its own rule entry, so the order of these calls does not
        /// change the result.
        /// </summary>
        public void Validate()
        {
            ValidateSampleSettings();
            ValidateChannelAlarmSettings();
            ValidateLocations();
        }

        /// <summary>
        /// Ensures that sampling time does not cross 23 hours, 59 minutes and 59 seconds. ApexZADR requirement
        /// </summary>
        public virtual void ValidateSampleSettings()
        {
            int sampleTimeMax = this.MaxSampleTime;
            int sampleTimeMin = this.MinSampleTime;

            // With a null sampleParam both comparisons are false, so any existing
            // SampleTimeOutOfRange error is cleared.
            if (this.sampleParam?.sampleTime > sampleTimeMax)
            {
                // Above and below share one rule key, so only the most recent out-of-range message
                // is kept.
                this.validationErrors[ValidationRules.SampleTimeOutOfRange] = string.Format((string)Application.Current.TryFindResource("Message_Error_Sample_Time_Out_Of_Range_Above"), TimeSpan.FromSeconds(sampleTimeMax));
            }
            else if (this.sampleParam?.sampleTime < sampleTimeMin)
            {
                this.validationErrors[ValidationRules.SampleTimeOutOfRange] = string.Format((string)Application.Current.TryFindResource("Message_Error_Sample_Time_Out_Of_Range_Below"), TimeSpan.FromSeconds(sampleTimeMin));
            }
            else
                this.validationErrors.Remove(ValidationRules.SampleTimeOutOfRange);
        }

        /// <summary>
        /// No channel checks by default. CertBase overrides this to warn about disabled channels
        /// that have limits.
        /// </summary>
        public virtual void ValidateChannelAlarmSettings()
        {
        }

        /// <summary>
        /// Records a validation error if the selected locations do not meet the minimum required locations for sampling.
        /// </summary>
        public void ValidateLocations()
        {
            // With null locations the lifted comparison is false, so the error is removed rather
            // than raised.
            int locationMin = this.MinSampleLocations;

            // Null check guards against calls from DataViewPanel (no locations associated)
            if (this.locations?.Count() < locationMin)
                this.validationErrors[ValidationRules.LocationCount] = string.Format((string)Application.Current.TryFindResource("Message_Error_Location_Count"), locationMin);
            else
                this.validationErrors.Remove(ValidationRules.LocationCount);
        }
    }
}
