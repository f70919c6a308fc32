/*
 * Wraps one ICertification record for editing and picks a clean-room standard validator from the
 * record's certificationType string. From that validator it derives sample limits, channel toggles
 * and alarm limits, and raises change notifications that carry old and new values. The constructor
 * subscribes to the record, its room, channel-enable and sample parameters, and the selected
 * group's location collection, and Close removes those same subscriptions. Edits come in through
 * these handlers, which rebuild or reset the validator and then call ValidateCertification. That
 * call tops locations up to the standard's minimum and reports errors through OnValidated. Group,
 * location and certification numbers are plain integers, so deletions are fed back through the
 * *Deleted methods to keep them aligned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using BrivaTia.Communication;
using BrivaTia.Helper;
using BrivaTia.Helper.Conversion;
using BrivaTia.v200.Concretes;
using QuaveTix.CleanRoomStandards;
using QuaveTix.Controls;
using QuaveTix.Helpers;
using QuaveTix.ViewModels.Groups;
using QuaveTix.ViewModels.Locations;

namespace QuaveTix.ViewModels
{
	/// <summary>
	/// Serves as both channel-settings interface so channel editors can bind to this instance;
	/// EnvironmentalAlarmParam is always null here.
	/// </summary>
	public class CertificationViewModel : ValidationViewModel, ICertChannelSettings, ICustomChannelSettings
	{
		/// <summary>
		/// Supplies the calibration, settings, group list and validation, plus the NoGroup fallback
		/// used when group membership breaks.
		/// </summary>
		private readonly IGalriNorViewModel galriNorViewModel;
		private GroupViewModel selectedGroup;
		/// <summary>
		/// Passed unchanged into every validator built by UpdateCertificationType.
		/// </summary>
		private string instrumentModel;
		/// <summary>
		/// Set while validator parameters are reset or alarm thresholds are copied, so
		/// UpdateCustomAlarmLimits returns at once if it is re-entered during those steps.
		/// </summary>
		private bool ignorePropertyChangeWhileSettingViewModel;

		/// <summary>
		/// Certification and galriNorViewModel must be assigned before UpdateCertificationType
		/// runs, because it reads the record's parameters and Calibration. Resetting happens before
		/// the handlers are attached, so the parameter changes it makes do not reach them.
		/// </summary>
		public CertificationViewModel(IGalriNorViewModel galriNorViewModel, ICertification certification, string type, bool resetCertification = false)
		{
			Certification = certification;
			instrumentModel = type;
			this.galriNorViewModel = galriNorViewModel;
			if (resetCertification)
			{
				UpdateCertificationType(true);
			}

			Certification.PropertyChanged += CertificationOnPropertyChanged;
			if (Certification.roomParam != null)
			{
				Certification.roomParam.PropertyChanged += RoomParamOnPropertyChanged;
			}

			Certification.channelParam.channelEnable.CollectionChanged += ChannelEnableOnCollectionChanged;
			Certification.sampleParam.PropertyChanged += SampleParamOnPropertyChanged;

			// Only the first entry of groups is used as the current group; First throws if no
			// group in the list has that number.
			selectedGroup = Groups.First(r => r.GroupNumber == Certification.groups[0]);
			selectedGroup.SelectedLocations.CollectionChanged += SelectedGroupOnCollectionChanged;
			// Built after selectedGroup is set, since it receives this view model and reads from
			// it.
			SelectedLocations = new CertificationLocationSelectionViewModel(this);
			// If no reset was requested, this is where the validator is first created.
			ValidateCertification();
		}

		/// <summary>
		/// Mirrors the constructor's subscriptions; the roomParam null check matches the one used
		/// when attaching.
		/// </summary>
		public void Close()
		{
			Certification.PropertyChanged -= CertificationOnPropertyChanged;
			if (Certification.roomParam != null)
			{
				Certification.roomParam.PropertyChanged -= RoomParamOnPropertyChanged;
			}

			Certification.channelParam.channelEnable.CollectionChanged -= ChannelEnableOnCollectionChanged;
			Certification.sampleParam.PropertyChanged -= SampleParamOnPropertyChanged;

			// selectedGroup always holds the group last subscribed to, because MoveToGroup swaps
			// the handler and the field together.
			selectedGroup.SelectedLocations.CollectionChanged -= SelectedGroupOnCollectionChanged;
			SelectedLocations.Close();
		}

		public event Action<Dictionary<ValidationRules, string>> OnValidated;
		public event Action<CertificationViewModel> CertificationTypeChanged;

		public Calibration Calibration => galriNorViewModel.Calibration;

		private IList<double?> certAlarmLimits;

		/// <summary>
		/// Holds one entry per calibration channel label, null where the standard gives no limit.
		/// List equality is by reference, so each rebuilt list raises a notification.
		/// </summary>
		public IList<double?> CertAlarmLimits
		{
			get => certAlarmLimits;
			private set
			{
				if (Equals(certAlarmLimits, value))
				{
					return;
				}

				var old = CertAlarmLimits;
				certAlarmLimits = value;
				OnPropertyChanged(nameof(CertAlarmLimits), old, CertAlarmLimits);
			}
		}

		private string certChannelWarning;

		public string CertChannelWarning
		{
			get => certChannelWarning;
			set
			{
				if (string.Equals(certChannelWarning, value, StringComparison.Ordinal))
				{
					return;
				}

				var old = CertChannelWarning;
				certChannelWarning = value;
				OnPropertyChanged(nameof(CertChannelWarning), old, CertChannelWarning);
			}
		}

		public string CertTargetLimit => Validator?.CertTargetLimit;

		public int LocationCount => Certification.locations.Count;

		/// <summary>
		/// Shows an icon only when the certification is invalid and has real errors; warnings alone
		/// give null.
		/// </summary>
		public string LocationErrorIcon => !CertificationValid && Validator?.ValidationErrors?.Any() == true ? "pack://application:,,,/QuaveTix;Component/Icons/Disable_16x16.png" : null;

		public double MaxRoomArea => Validator?.MaxRoomArea ?? 0;

		/// <summary>
		/// Turns the validator's maximum sample time into a volume through the calibration flow
		/// rate; with no validator the time used is 0.
		/// </summary>
		public double MaxSampleVolume => Units.CalculateSampleVolumeFromSampleTime(Validator?.MaxSampleTime ?? 0, Calibration.FlowParam.FlowRate, Certification.sampleParam.sampleVolumeUnits, Calibration.FlowParam.FlowRateUnits);

		public int MinimumCycles => Validator?.MinCycles ?? 0;

		public int MinimumSampleLocations => Validator?.MinSampleLocations ?? 0;

		public int MinimumSampleTime => Validator?.MinSampleTime ?? 0;

		public double MinimumSampleVolume => Units.CalculateSampleVolumeFromSampleTime(MinimumSampleTime, Calibration.FlowParam.FlowRate, Certification.sampleParam.sampleVolumeUnits, Calibration.FlowParam.FlowRateUnits);

		public double MinRoomArea => Validator?.MinRoomArea ?? 0;

		public ICertification Certification { get; }

		public ObservableCollection<string> ChannelLabels => Calibration.ChannelParam.ChannelLabels;
		public ChannelParam ChannelParam => Certification.channelParam;
		public AlarmParam AlarmParam => Certification.alarmParam;
		public AlarmParam EnvironmentalAlarmParam => null;

		/// <summary>
		/// Stored in the shared settings' channel parameters, not in this certification record.
		/// </summary>
		public string AlertUnits
		{
			get => galriNorViewModel.Settings.channelParam.alertUnits;
			set
			{
				if (string.Equals(AlertUnits, value, StringComparison.Ordinal))
				{
					return;
				}

				var old = AlertUnits;
				galriNorViewModel.Settings.channelParam.alertUnits = value;
				OnPropertyChanged(nameof(AlertUnits), old, AlertUnits);
			}
		}

		public int SampleTime => Certification.sampleParam.sampleTime;

		public string CertificationName
		{
			get => Certification.name;
			set
			{
				if (string.Equals(CertificationName, value, StringComparison.Ordinal))
				{
					return;
				}

				var old = CertificationName;
				Certification.name = value;
				OnPropertyChanged(nameof(CertificationName), old, CertificationName);
			}
		}

		private bool certificationValid;

		/// <summary>
		/// Dependent values are read before the field changes so each notification carries its true
		/// before and after values.
		/// </summary>
		public bool CertificationValid
		{
			get => certificationValid;
			private set
			{
				if (certificationValid == value)
				{
					return;
				}

				var ov = CertificationValid;
				var oi = CertificationValidImage;
				var ol = LocationErrorIcon;
				certificationValid = value;
				OnPropertyChanged(nameof(LocationErrorIcon), ol, LocationErrorIcon);
				OnPropertyChanged(nameof(CertificationValidImage), oi, CertificationValidImage);
				OnPropertyChanged(nameof(CertificationValid), ov, CertificationValid);
			}
		}

		/// <summary>
		/// Three states: valid, invalid with errors, and otherwise the warning icon, which covers
		/// warnings only or a missing validator.
		/// </summary>
		public string CertificationValidImage => CertificationValid ? "pack://application:,,,/QuaveTix;Component/Icons/Enable_16x16.png" : Validator?.ValidationErrors?.Any() == true ? "pack://application:,,,/QuaveTix;Component/Icons/Disable_16x16.png" : "pack://application:,,,/QuaveTix;Component/Icons/Warning_16x16.png";

		private string certificationValidToolTip;

		public string CertificationValidToolTip
		{
			get => certificationValidToolTip;
			set
			{
				if (string.Equals(certificationValidToolTip, value, StringComparison.Ordinal))
				{
					return;
				}

				var old = CertificationValidToolTip;
				certificationValidToolTip = value;
				OnPropertyChanged(nameof(CertificationValidToolTip), old, CertificationValidToolTip);
			}
		}

		public ObservableCollection<GroupViewModel> Groups => galriNorViewModel.Groups;

		/// <summary>
		/// The volume is never stored; it is always derived from sampleTime and the flow rate.
		/// </summary>
		public double SampleVolume
		{
			get => Units.CalculateSampleVolumeFromSampleTime(Certification.sampleParam.sampleTime, Calibration.FlowParam.FlowRate, Certification.sampleParam.sampleVolumeUnits, Calibration.FlowParam.FlowRateUnits);
			set
			{
				if (SampleVolume == value)
				{
					return;
				}

				var v = SampleVolume;
				// The requested volume is converted back to a whole sample time. If that time
				// equals the current one, it is stepped by one in the direction of the change so
				// small edits still move. For example, with a time of 60 and a smaller volume that
				// rounds back to 60, the time becomes 59.
				var sampleTime = Units.GetSampleTimeFromVolume(value, Calibration.FlowParam.FlowRate, Certification.sampleParam.sampleVolumeUnits, Calibration.FlowParam.FlowRateUnits);
				if (Certification.sampleParam.sampleTime == sampleTime)
				{
					if (value < SampleVolume)
					{
						sampleTime -= 1;
					}
					else if (value > SampleVolume)
					{
						sampleTime += 1;
					}
				}

				// When the record raises PropertyChanged for sampleTime,
				// SampleParamOnPropertyChanged clamps the value to the standard's range.
				Certification.sampleParam.sampleTime = sampleTime;
				OnPropertyChanged(nameof(SampleVolume), v, SampleVolume);
			}
		}

		private CertificationLocationSelectionViewModel selectedLocations;

		public CertificationLocationSelectionViewModel SelectedLocations
		{
			get => selectedLocations;
			set
			{
				if (Equals(selectedLocations, value))
				{
					return;
				}

				var old = SelectedLocations;
				selectedLocations = value;
				OnPropertyChanged(nameof(SelectedLocations), old, SelectedLocations);
			}
		}

		/// <summary>
		/// Refuses a group with fewer selected locations than the standard's minimum and shows a
		/// dialog. The notification is raised either way, so a bound selector falls back to the
		/// current group. An accepted group resets this certification's locations.
		/// </summary>
		public GroupViewModel SelectedGroup
		{
			get => selectedGroup;
			set
			{
				var v = SelectedGroup;
				if (selectedGroup != value)
				{
					if (MinimumSampleLocations > value.SelectedLocations.Count)
					{
						new ConfirmationDialog
						{
							MessageText = (string)Application.Current.TryFindResource("Message_Error_Invalid_Group")
						}.ShowConfirmationDialogOverlay(null, false);
					}
					else
					{
						MoveToGroup(value, true);
					}
				}

				OnPropertyChanged(nameof(SelectedGroup), v, SelectedGroup);
			}
		}

		private ICleanRoomStandard validator;

		/// <summary>
		/// Every value derived from the validator is captured before the swap so each notification
		/// reports its real change.
		/// </summary>
		public ICleanRoomStandard Validator
		{
			get => validator;
			private set
			{
				if (Equals(validator, value))
				{
					return;
				}

				var ov = Validator;
				var oCertTargetLimit = CertTargetLimit;
				var oLocationIcon = LocationErrorIcon;
				var oMaxRoomArea = MaxRoomArea;
				var oMaxVol = MaxSampleVolume;
				var oMinCycles = MinimumCycles;
				var oMinLoc = MinimumSampleLocations;
				var oMinTime = MinimumSampleTime;
				var oMinVol = MinimumSampleVolume;
				var oMinRoomArea = MinRoomArea;
				var oValidImg = CertificationValidImage;
				var oIsToggle = ChannelIsToggleEnabled;
				var oIsAlarmEdit = ChannelIsAlarmLimitEditable;
				validator = value;
				OnPropertyChanged(nameof(CertTargetLimit), oCertTargetLimit, CertTargetLimit);
				OnPropertyChanged(nameof(LocationErrorIcon), oLocationIcon, LocationErrorIcon);
				OnPropertyChanged(nameof(MaxRoomArea), oMaxRoomArea, MaxRoomArea);
				OnPropertyChanged(nameof(MaxSampleVolume), oMaxVol, MaxSampleVolume);
				OnPropertyChanged(nameof(MinimumCycles), oMinCycles, MinimumCycles);
				OnPropertyChanged(nameof(MinimumSampleLocations), oMinLoc, MinimumSampleLocations);
				OnPropertyChanged(nameof(MinimumSampleTime), oMinTime, MinimumSampleTime);
				OnPropertyChanged(nameof(MinimumSampleVolume), oMinVol, MinimumSampleVolume);
				OnPropertyChanged(nameof(MinRoomArea), oMinRoomArea, MinRoomArea);
				OnPropertyChanged(nameof(CertificationValidImage), oValidImg, CertificationValidImage);
				OnPropertyChanged(nameof(ChannelIsToggleEnabled), oIsToggle, ChannelIsToggleEnabled);
				OnPropertyChanged(nameof(ChannelIsAlarmLimitEditable), oIsAlarmEdit, ChannelIsAlarmLimitEditable);
				OnPropertyChanged(nameof(Validator), ov, Validator);
			}
		}

		public Validation Validation => galriNorViewModel?.Validation;

		/// <summary>
		/// Same guard as the SelectedGroup setter, but the caller chooses whether locations are
		/// reset and auto-selected, and nothing is raised on refusal.
		/// </summary>
		public void SetGroup(GroupViewModel group, bool resetLocations, bool autoSelect)
		{
			if (selectedGroup != group)
			{
				if (MinimumSampleLocations > group.SelectedLocations.Count)
				{
					new ConfirmationDialog
					{
						MessageText = (string)Application.Current.FindResource("Message_Error_Invalid_Group")
					}.ShowConfirmationDialogOverlay(null, false);
				}
				else
				{
					MoveToGroup(group, resetLocations, autoSelect);
				}
			}
		}

		/// <summary>
		/// Duplicates are ignored. Validation runs before the selection list is refreshed so it
		/// sees the new count.
		/// </summary>
		public void AddLocation(LocationViewModel locationViewModel)
		{
			if (!Certification.locations.Contains(locationViewModel.LocationNumber))
			{
				Certification.locations.Add(locationViewModel.LocationNumber);
				ValidateCertification();
				OnPropertyChanged(nameof(LocationCount), null, null);
				SelectedLocations.GetLocations();
			}
		}

		/// <summary>
		/// Validates once after the loop instead of once per added location.
		/// </summary>
		public void AddLocations(List<LocationViewModel> locationsViewModel)
		{
			foreach (LocationViewModel locationViewModel in locationsViewModel)
			{
				if (!Certification.locations.Contains(locationViewModel.LocationNumber))
				{
					Certification.locations.Add(locationViewModel.LocationNumber);
					OnPropertyChanged(nameof(LocationCount), null, null);
					SelectedLocations.GetLocations();
				}
			}

			ValidateCertification();
		}

		/// <summary>
		/// Keeps the current locations, unlike a move through SelectedGroup.
		/// </summary>
		public void MoveToNoGroup(GroupViewModel noGroup) => MoveToGroup(noGroup, false);


		/// <summary>
		/// Keeps numbering dense after a deletion; for example, with 5 here and 3 deleted, this
		/// becomes 4. Equal or lower numbers are unchanged.
		/// </summary>
		public void CertificationDeleted(CertificationViewModel certification)
		{
			if (Certification.certificationNumber > certification.Certification.certificationNumber)
			{
				Certification.certificationNumber--;
			}
		}

		/// <summary>
		/// Shifts higher location numbers down by one; for example, [2, 5, 7] with 4 deleted
		/// becomes [2, 4, 6].
		/// </summary>
		public void LocationDeleted(LocationViewModel location)
		{
			for (int i = 0; i < Certification.locations.Count; i++)
			{
				if (Certification.locations[i] > location.LocationNumber)
				{
					Certification.locations[i]--;
				}
			}
		}

		/// <summary>
		/// A certification always keeps at least one location. Returns false when asked to remove
		/// the last one or a location it does not hold.
		/// </summary>
		public bool RemoveLocation(LocationViewModel locationViewModel)
		{
			if (Certification.locations.Count > 1 && Certification.locations.Contains(locationViewModel.LocationNumber))
			{
				Certification.locations.Remove(locationViewModel.LocationNumber);
				OnPropertyChanged(nameof(LocationCount), null, null);
				ValidateCertification();
				SelectedLocations.GetLocations();
				return true;
			}

			return false;
		}

		public bool ContainsLocation(LocationViewModel locationViewModel) => Certification.locations.Contains(locationViewModel.LocationNumber);

		/// <summary>
		/// Same renumbering as LocationDeleted, applied to the stored group numbers.
		/// </summary>
		public void GroupDeleted(GroupViewModel group)
		{
			for (int i = 0; i < Certification.groups.Count; i++)
			{
				if (Certification.groups[i] > group.GroupNumber)
				{
					Certification.groups[i]--;
				}
			}
		}

		/// <summary>
		/// Asks the validator per channel up to channelMax, so channelEnable and the calibration
		/// labels need at least that many entries.
		/// </summary>
		public IList<bool> ChannelIsToggleEnabled
		{
			get
			{
				if (Certification?.channelParam == null || Validator == null)
				{
					return null;
				}

				List<bool> toggles = new List<bool>();
				int? firstEnabledIndex = null;
				bool twoPlusActive = false;
				for (int i = 0; i < Certification.channelParam.channelMax; i++)
				{
					if (Certification.channelParam.channelEnable[i])
					{
						if (!firstEnabledIndex.HasValue)
						{
							firstEnabledIndex = i;
						}
						else
						{
							twoPlusActive = true;
						}
					}

					toggles.Add(Validator.IsChannelToggleEnabled(Calibration.ChannelParam.ChannelLabels[i]));
				}

				// When exactly one channel is enabled, its toggle is forced off so it cannot be
				// disabled too. For example, enables [false, true, false] make toggle 1 false
				// whatever the validator said.
				if (firstEnabledIndex.HasValue && !twoPlusActive)
				{
					toggles[firstEnabledIndex.Value] = false;
				}

				return toggles;
			}
		}

		/// <summary>
		/// One flag per channel from the validator, or null until both the channel parameters and
		/// the validator exist.
		/// </summary>
		public IList<bool> ChannelIsAlarmLimitEditable
		{
			get
			{
				if (Certification?.channelParam == null || Validator == null)
				{
					return null;
				}

				List<bool> editable = new List<bool>();
				for (int i = 0; i < Certification.channelParam.channelMax; i++)
				{
					editable.Add(Validator.IsAlarmLimitEditable(Calibration.ChannelParam.ChannelLabels[i]));
				}

				return editable;
			}
		}

		public void Validate()
		{
			ValidateCertification();
		}

		/// <summary>
		/// Two entries: the certification name, and the whole view, whose check also runs the
		/// standard's validation.
		/// </summary>
		protected override Dictionary<string, KeyValuePairMutable<bool, Func<string>>> GetValidators() => new Dictionary<string, KeyValuePairMutable<bool, Func<string>>>
		{
			{ nameof(CertificationName), new KeyValuePairMutable<bool, Func<string>>(true, () => CertificationNameValidator()) },
			{ nameof(ViewIsValid), new KeyValuePairMutable<bool, Func<string>>(true, ViewValidator) }
		};

		/// <summary>
		/// ANDs the Key flag of every other validator entry, then runs the standard's validation. A
		/// valid result here gives an empty tooltip, whereas ValidateCertification sets a resource
		/// text. Returns empty when the view is valid, otherwise the error log.
		/// </summary>
		protected override string ViewValidator()
		{
			bool x = true;
			if (Validator == null)
			{
				UpdateCertificationType();
			}

			foreach (var member in Validators.Where(v => v.Key != nameof(ViewIsValid)))
			{
				x &= member.Value.Key;
			}

			Validator.Validate();
			CertificationValid = !Validator.ValidationErrors.Any() && !Validator.ValidationWarnings.Any();
			CertificationValidToolTip = CertificationValid ? string.Empty : GetErrorLog();
			ViewIsValid = x && CertificationValid;
			return ViewIsValid ? string.Empty : CertificationValidToolTip;
		}

		/// <summary>
		/// If any enabled channel has a standard alarm limit, every disabled channel loses its high
		/// warning and high alarm enables. The sample is then reset and the certification
		/// validated.
		/// </summary>
		private void ChannelEnableOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			var anyEnableHighLimit = false;

			for (int index = 0; index < Certification.channelParam.channelMax; index++)
			{
				anyEnableHighLimit |= Certification.channelParam.channelEnable[index] && Validator.GetAlarmLimit(Calibration.ChannelParam.ChannelLabels[index]) != null;
			}

			if (anyEnableHighLimit)
			{
				for (int index = 0; index < Certification.channelParam.channelMax; index++)
				{
					if (!Certification.channelParam.channelEnable[index])
					{
						Certification.alarmParam.warningHighEnable[index] = false;
						Certification.alarmParam.alarmHighEnable[index] = false;
					}
				}
			}

			Validator.ResetSample();
			ValidateCertification();
		}

		/// <summary>
		/// True when every location in the certification is still among the group's selected
		/// locations; an empty location list gives true.
		/// </summary>
		private bool CheckIfGroupStillHasAllLocations()
		{
			List<LocationViewModel> currentLocations = SelectedGroup.SelectedLocations.ToList();
			foreach (var loc in Certification.locations)
			{
				if (currentLocations.FirstOrDefault(x => x.LocationNumber == loc) == null)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Errors are listed before warnings, one per line, and the final newline is trimmed.
		/// </summary>
		private string GetErrorLog()
		{
			string log = string.Empty;

			foreach (var error in Validator.ValidationErrors)
			{
				log += error.Value + "\n";
			}

			foreach (var warning in Validator.ValidationWarnings)
			{
				log += warning.Value + "\n";
			}

			return log.TrimEnd('\n');
		}

		/// <summary>
		/// The handler is detached from the old group before leaving it and attached to the new one
		/// before selectedGroup changes, which keeps Close in step.
		/// </summary>
		private void MoveToGroup(GroupViewModel value, bool resetLocations, bool autoSelectLocations = true)
		{
			selectedGroup.SelectedLocations.CollectionChanged -= SelectedGroupOnCollectionChanged;
			selectedGroup.RemoveCertification(this);
			value.AddCertification(this);
			Certification.groups[0] = value.GroupNumber;
			value.SelectedLocations.CollectionChanged += SelectedGroupOnCollectionChanged;
			selectedGroup = value;
			if (resetLocations)
			{
				// Iterates a copy because the list is modified inside the loop.
				foreach (var loc in Certification.locations.ToList())
				{
					Certification.locations.Remove(loc);
				}

				SelectedLocations.GetLocations();
				if (autoSelectLocations)
				{
					// Picks the lowest-numbered location in the new group. First throws if the
					// group has none, and AddLocation then validates.
					AddLocation(value.SelectedLocations.OrderBy(l => l.LocationNumber).First());
				}
			}

			OnPropertyChanged(nameof(SelectedGroup), null, null);
			OnPropertyChanged(nameof(LocationCount), null, null);
		}

		/// <summary>
		/// Null old and new values tell listeners to re-read each derived property.
		/// </summary>
		private void NotifySampleSettingsChanged()
		{
			OnPropertyChanged(nameof(MaxRoomArea), null, null);
			OnPropertyChanged(nameof(MinRoomArea), null, null);
			OnPropertyChanged(nameof(CertTargetLimit), null, null);
			OnPropertyChanged(nameof(MinimumSampleTime), null, null);
			OnPropertyChanged(nameof(MinimumSampleVolume), null, null);
			OnPropertyChanged(nameof(MaxSampleVolume), null, null);
			OnPropertyChanged(nameof(MinimumCycles), null, null);
			OnPropertyChanged(nameof(MinimumSampleLocations), null, null);
			OnPropertyChanged(nameof(CertificationValidImage), null, null);
			OnPropertyChanged(nameof(LocationErrorIcon), null, null);
			OnPropertyChanged(nameof(ChannelIsToggleEnabled), null, null);
			OnPropertyChanged(nameof(ChannelIsAlarmLimitEditable), null, null);
		}

		/// <summary>
		/// Returns empty for a valid name. Blank names and the literal default name are rejected
		/// with resource texts.
		/// </summary>
		private string CertificationNameValidator(string value = null)
		{
			value = value ?? CertificationName;

			var error = string.Empty;

			if (string.IsNullOrWhiteSpace(value))
			{
				error = (string)Application.Current.TryFindResource("Validation_Certification_Name_Required");
			}
			else if (value == "New Certification")
			{
				error = string.Format((string)Application.Current.TryFindResource("Validation_Invalid_Certification_Name"), value);
			}

			return error;
		}

		/// <summary>
		/// Only a change to certificationType rebuilds the validator, with a parameter reset.
		/// </summary>
		private void CertificationOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.PropertyName == "certificationType")
			{
				UpdateCertificationType(true);
				NotifySampleSettingsChanged();
			}
		}

		/// <summary>
		/// Any room change resets the validator's parameters and recomputes limits; a classOrGrade
		/// change first rebuilds the validator.
		/// </summary>
		private void RoomParamOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.PropertyName == nameof(RoomParam.classOrGrade))
			{
				UpdateCertificationType(true);
			}

			// Runs after any rebuild above so the reset applies to the current validator.
			Validator.ResetParameters();
			UpdateCertChannels();
			UpdateCustomAlarmLimits(true);
			ValidateCertification();
			NotifySampleSettingsChanged();
		}

		/// <summary>
		/// A unit change alters every displayed volume, so all of them are refreshed.
		/// </summary>
		private void SampleParamOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.PropertyName == nameof(SampleParam.sampleTime))
			{
				ValidateSampleTime();
				OnPropertyChanged(nameof(SampleVolume), null, null);
			}
			else if (propertyChangedEventArgs.PropertyName == nameof(SampleParam.sampleVolumeUnits))
			{
				OnPropertyChanged(nameof(SampleTime), null, null);
				OnPropertyChanged(nameof(SampleVolume), null, null);
				OnPropertyChanged(nameof(MinimumSampleVolume), null, null);
				OnPropertyChanged(nameof(MaxSampleVolume), null, null);
			}
		}

		/// <summary>
		/// Clamps sampleTime to the validator's range; for example, with a minimum of 60 and a
		/// maximum of 600, a value of 30 becomes 60.
		/// </summary>
		private void ValidateSampleTime()
		{
			if (Certification.sampleParam.sampleTime < Validator.MinSampleTime)
			{
				Certification.sampleParam.sampleTime = Validator.MinSampleTime;
			}
			else if (Certification.sampleParam.sampleTime > Validator.MaxSampleTime)
			{
				Certification.sampleParam.sampleTime = Validator.MaxSampleTime;
			}
		}

		/// <summary>
		/// When the group's selection drops any location this certification uses, the certification
		/// moves to NoGroup and keeps its own locations.
		/// </summary>
		private void SelectedGroupOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
		{
			if (!CheckIfGroupStillHasAllLocations())
			{
				MoveToNoGroup(galriNorViewModel.NoGroup);
			}
		}

		private void UpdateCertChannels()
		{
			CertAlarmLimits = Calibration.ChannelParam.ChannelLabels.Select(t => Validator.GetAlarmLimit(t)).ToList();
		}

		/// <summary>
		/// Maps the type string to a standard; any unknown or empty string gives the Custom
		/// validator. Each validator shares the record's parameter objects and its location list.
		/// </summary>
		private void UpdateCertificationType(bool reset = false)
		{
			switch (Certification.certificationType)
			{
				case "EU GMP":
					Validator = new EuGmp(Certification.roomParam, Certification.channelParam, Certification.sampleParam, Certification.locations, Calibration, instrumentModel);
					break;
				case "EU GMP: 2022":
					Validator = new EuGmp2022(Certification.roomParam, Certification.channelParam, Certification.sampleParam, Certification.locations, Calibration, instrumentModel);
					break;
				case "FED 209E":
					Validator = new Fed209E(Certification.roomParam, Certification.channelParam, Certification.sampleParam, Certification.locations, Calibration, instrumentModel);
					break;
				case "ISO 14644-1: 1999":
					Validator = new Iso146441(Certification.roomParam, Certification.channelParam, Certification.sampleParam, Certification.locations, Calibration, instrumentModel);
					break;
				case "ISO 14644-1: 2015":
					Validator = new Iso146441_2015(Certification.roomParam, Certification.channelParam, Certification.sampleParam, Certification.locations, Calibration, instrumentModel);
					break;
				default:
					Validator = new Custom(Certification.roomParam, Certification.channelParam, Certification.sampleParam, Certification.locations, Calibration, instrumentModel);
					break;
			}

			// The guard is raised around ResetParameters so UpdateCustomAlarmLimits ignores calls
			// made during the reset. It then runs once below with the same reset flag.
			if (reset)
			{
				ignorePropertyChangeWhileSettingViewModel = true;
				Validator.ResetParameters();
				ignorePropertyChangeWhileSettingViewModel = false;
			}

			UpdateCustomAlarmLimits(reset);
			UpdateCertChannels();
			CertificationTypeChanged?.Invoke(this);
		}

		/// <summary>
		/// Applies only to the EuGmp2022 standard and only when the label count matches the
		/// threshold count.
		/// </summary>
		public void UpdateCustomAlarmLimits(bool reset)
		{
			if (ignorePropertyChangeWhileSettingViewModel)
			{
				return;
			}

			if (Validator is EuGmp2022 euGmp2022 && ChannelLabels.Count == AlarmParam.alarmHighThreshold.Count)
			{
				if (euGmp2022.AlarmLimits.TryGetValue(euGmp2022.GetGradeLookupWithRoomStatus(), out var limits))
				{
					ignorePropertyChangeWhileSettingViewModel = true;
					for (int index = 0; index < ChannelLabels.Count; index++)
					{
						if (limits.ContainsKey(ChannelLabels[index]))
						{
							// Resetting copies the standard's table into the thresholds; otherwise
							// the user's thresholds are written back into the table for the
							// current grade lookup.
							if (reset)
							{
								AlarmParam.alarmHighThreshold[index] = limits[ChannelLabels[index]];
							}
							else
							{
								limits[ChannelLabels[index]] = AlarmParam.alarmHighThreshold[index];
							}
						}
					}

					// Runs while the guard is still raised, so changes made during validation do
					// not re-enter this method.
					ValidateSampleTime();
					ValidateCertification();
					ignorePropertyChangeWhileSettingViewModel = false;
				}
			}
		}

		/// <summary>
		/// Builds a validator on first use, runs the standard's checks, then publishes validity,
		/// tooltip, channel warning and errors.
		/// </summary>
		private void ValidateCertification()
		{
			if (Validator == null)
			{
				UpdateCertificationType();
			}

			Validator.Validate();
			// Tops locations up to the standard's minimum before validity is computed.
			if (LocationCount < MinimumSampleLocations)
			{
				AddRequiredLocations();
			}

			// Warnings count against validity as well as errors.
			CertificationValid = !Validator.ValidationErrors.Any() && !Validator.ValidationWarnings.Any();
			CertificationValidToolTip = CertificationValid ? (string)Application.Current.TryFindResource("Validation_Valid_Certification") : GetErrorLog();
			CertChannelWarning = Validator.ValidationWarnings.ContainsKey(ValidationRules.NotAllChannelsEnable) ? Validator.ValidationWarnings[ValidationRules.NotAllChannelsEnable] : null;
			OnValidated?.Invoke(Validator.ValidationErrors);
			NotifySampleSettingsChanged();
		}

		/// <summary>
		/// Walks the available locations in order and selects unselected ones. LocationCount is
		/// compared against the minimum on each pass, and the loop stops at the first unselected
		/// location once the minimum is reached.
		/// </summary>
		private void AddRequiredLocations()
		{
			foreach (CertificationLocationSelectionViewModel.CertificationSelectableLocations location in SelectedLocations.AvailableLocations)
			{
				if (!location.Selected)
				{
					if (MinimumSampleLocations - LocationCount > 0)
					{
						location.Selected = true;
					}
					else
					{
						break;
					}
				}
			}
		}
	}
}
