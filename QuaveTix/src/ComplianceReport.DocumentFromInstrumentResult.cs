/*
 * Turns a JSON compliance result sent by an instrument into a compliance report database model and
 * a Telerik report document. The channel labels in the result set up room, channel and sample
 * parameters. The room type then picks a clean-room standard object, and for EU GMP 2022 the
 * report's own limits overwrite that object's alarm limits. Every channel result is then flattened
 * into one row per channel and location. Those rows feed the model's location list, the header
 * bindings and the data source of the returned document.
 */
using Database.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Telerik.Reporting;

namespace QuaveTix
{
	public partial class ComplianceReport : Telerik.Reporting.Report
	{
		/// <summary>
		/// Every key read below must be present in reportData with the right shape, or the cast,
		/// index or LINQ call that reads it throws. The only tolerated gaps are a location's own
		/// sampleVolume, null concentrations and UCLs, and the object form of overLimitByLocation.
		/// </summary>
		public static (Database.Model.ComplianceReport, IReportDocument) GenerateComplianceReportDocument(
			JToken reportData,
			Instrument instrument)
		{
			// We don't really need the samples of each instrument for the report as the averages are already calculated
			// in the result. Not going to bother the instrument sending them over.
			var particleSizes = ((JArray)reportData["result"]["channelResults"]).Select(channelResult => (string)channelResult["channelLabel"]).Distinct().OrderBy(i => i).ToList();


			// roomType must match one of the exact strings in the switch below.
			var roomParam = new BrivaTia.v200.Concretes.RoomParam
			{
				roomType = (string)reportData["roomParam"]["roomType"],
				classOrGrade = (string)reportData["roomParam"]["classOrGrade"],
				area = (double)reportData["roomParam"]["area"],
				areaUnits = (string)reportData["roomParam"]["areaUnits"],
				roomStatus = (string)reportData["roomParam"]["roomStatus"],
				airflow = (string)reportData["roomParam"]["airflow"],
			};
			var calibrationChannelParam = new BrivaTia.v200.Concretes.CalibrationChannelParam
			{
				ChannelLabels = new System.Collections.ObjectModel.ObservableCollection<string>(particleSizes),
				ChannelMax = particleSizes.Count
			};
			// One enable flag per channel label, all true, so every reported channel is treated as
			// active.
			var channelParam = new BrivaTia.v200.Concretes.ChannelParam
			{
				channelEnable = new System.Collections.ObjectModel.ObservableCollection<bool>(calibrationChannelParam.ChannelLabels.Select(i => true)),
				channelMax = calibrationChannelParam.ChannelLabels.Count
			};
			var sampleParam = BrivaTia.v200.Concretes.SampleParam.CreateDefault();

			#region Get Well Known Certification Standard

			// Each branch gets its own Calibration, but they all wrap the same
			// calibrationChannelParam. Any room type not listed throws NotSupportedException.
			CleanRoomStandards.CertBase exampleCertification = roomParam.roomType switch
			{
				"ISO 14644-1: 2015" => new CleanRoomStandards.Iso146441_2015(roomParam, channelParam, sampleParam, null, new BrivaTia.v200.Concretes.Calibration()
				{
					ChannelParam = calibrationChannelParam
				}, null),
				"ISO 14644-1: 1999" => new CleanRoomStandards.Iso146441(roomParam, channelParam, sampleParam, null, new BrivaTia.v200.Concretes.Calibration()
				{
					ChannelParam = calibrationChannelParam
				}, null),
				"EU GMP" => new CleanRoomStandards.EuGmp(roomParam, channelParam, sampleParam, null, new BrivaTia.v200.Concretes.Calibration()
				{
					ChannelParam = calibrationChannelParam
				}, null),
				"EU GMP: 2022" => new CleanRoomStandards.EuGmp2022(roomParam, channelParam, sampleParam, null, new BrivaTia.v200.Concretes.Calibration()
				{
					ChannelParam = calibrationChannelParam
				}, null),
				"FED 209E" => new CleanRoomStandards.Fed209E(roomParam, channelParam, sampleParam, null, new BrivaTia.v200.Concretes.Calibration()
				{
					ChannelParam = calibrationChannelParam
				}, null),
				_ =>
					throw new NotSupportedException("New certification type needs to be implemented")
			};

			if (exampleCertification is CleanRoomStandards.EuGmp2022 euGmp2022)
			{
				// The ?. turns a missing limit list into a null count, which fails the check below
				// instead of throwing a null reference.
				var alarmLimitList = reportData["calculatedLimits"]["targetConcentrationLimit"]?.ToObject<List<double>>();
				// The standard's limit table for the grade with room status must exist, and the
				// list must have one value per particle size.
				if (!euGmp2022.AlarmLimits.TryGetValue(euGmp2022.GetGradeLookupWithRoomStatus(), out var alarmLimits) || alarmLimitList?.Count != particleSizes.Count)
					throw new ArgumentException("Error parsing alarm limits provided for EU GMP 2022 certification");
				// Writes into the standard's own dictionary, so the later GetAlarmLimit calls
				// return these values. For example, sizes ["0.5","5.0"] with list [3520, 29] set
				// "0.5" to 3520 and "5.0" to 29.
				for (var particleSizeIndex = 0; particleSizeIndex < particleSizes.Count; particleSizeIndex++)
					alarmLimits[particleSizes[particleSizeIndex]] = alarmLimitList[particleSizeIndex];
			}

			#endregion

			// An exact type match, so only a Fed209E instance changes the count scaling below.
			var isFed209E = exampleCertification.GetType() == typeof(CleanRoomStandards.Fed209E);
			// Volumes come from the location's own array, or else from sampleVolumeByLocation
			// keyed by its name. An empty array makes Average throw. Sample counts are read by the
			// location's position in the array.
			var reportLocationData = ((JArray)reportData["sampledParams"]["locations"]).Select((location, index) =>
				(
				LocationName: (string)location["name"],
				LocationNumber: (int)location["locationNumber"],
				SampleVolumeAverage: ((JArray)(location["sampleVolume"] ?? reportData["sampledParams"]["sampleVolumeByLocation"][(string)location["name"]])).Average(sampleVolume => (double)sampleVolume),
				SamplesPerChannel: ((JArray)reportData["sampledParams"]["samplesPerLocation"][index]).Select(samplePerChannel => (int)samplePerChannel).ToList()
				))
				.ToList();

			// locationIndex lines each average up with the locations array. channelIndex lines it
			// up with the samplesPerLocation and calculatedLimits arrays, in JSON order rather
			// than sorted order. The query is lazy and runs when the rows below are built.
			var reportChannelLocationData = ((JArray)reportData["result"]["channelResults"]).SelectMany((channelResult, channelIndex) =>
				((JArray)channelResult["avgConcentrationByLocation"]).Select((avgConcentrationByLocation, locationIndex) =>
				{
					var channelLabel = (string)channelResult["channelLabel"];
					var locationName = reportLocationData[locationIndex].LocationName;
					var sampleVolumeAverageM3 = reportLocationData[locationIndex].SampleVolumeAverage;
					var sampleCount = reportLocationData[locationIndex].SamplesPerChannel[channelIndex];
					// The count is the average volume divided by 1000, or by 1 for FED 209E, times
					// the concentration. For example, volume 500 and concentration 2 give 1, or
					// 1000 under FED 209E. A null concentration stays null.
					var rawSampleCount = (double?)avgConcentrationByLocation is null ? null : (double?)((double)reportLocationData[locationIndex].SampleVolumeAverage / (isFed209E ? 1 : 1000) * (double)avgConcentrationByLocation);
					var concentrationAverage = (double?)avgConcentrationByLocation;
					var minSampleVolumeLimit = (double)reportData["calculatedLimits"]["minSampleVolume"][channelIndex];
					var targetConcentrationLimit = (double)reportData["calculatedLimits"]["targetConcentrationLimit"][channelIndex];
					// In object form the key is name plus number, such as "A3" for location "A"
					// number 3, and then the name alone; it yields null if neither key exists. In
					// array form the entry whose name equals "A3" is used, and First throws if
					// there is none.
					var isLocationFailure = channelResult["overLimitByLocation"] is not JArray
						? channelResult["overLimitByLocation"].Value<bool?>($"{reportLocationData[locationIndex].LocationName}{reportLocationData[locationIndex].LocationNumber}") ??
						channelResult["overLimitByLocation"].Value<bool?>(reportLocationData[locationIndex].LocationName)
						: (bool)((JArray)channelResult["overLimitByLocation"]).First(
							overLimitByLocation => (string)overLimitByLocation["name"] == $"{reportLocationData[locationIndex].LocationName}{reportLocationData[locationIndex].LocationNumber}")["overLimit"];
					// Each true flag adds a fixed failure name and each false flag adds null,
					// which the Where drops. An empty set later means the particle size did not
					// fail.
					var certificationFailures = new HashSet<string?>(new[]
					{
						(bool)channelResult["failureStatus"]["minVolumeFail"] ? "IsSampleVolumeTooLow" : null,
						(bool)channelResult["failureStatus"]["minLocationsFail"] ? "IsNotEnoughLocations" : null,
						(bool)channelResult["failureStatus"]["minSamplesFail"] ? "IsNotEnoughRoomSamples" : null,
						(bool)channelResult["failureStatus"]["serviceFail"]["flow"] ? "FlowFaultStatus" : null,
						(bool)channelResult["failureStatus"]["serviceFail"]["laser"] ? "LaserFaultStatus" : null,
						(bool)channelResult["failureStatus"]["serviceFail"]["service"] ? "ServiceFaultStatus" : null,
						(bool)channelResult["failureStatus"]["serviceFail"]["alarm"] ? "AlarmStatus" : null,
						(bool)channelResult["failureStatus"]["serviceFail"]["warning"] ? "WarningStatus" : null,
						(bool)channelResult["failureStatus"]["overLimitFail"] ? "IsOverLimit" : null,
						(bool)channelResult["failureStatus"]["sampleTimeFail"] ? "IsSampleTimeTooLow" : null,
						(bool)channelResult["failureStatus"]["cannotClassify"] ? "CannotClassify" : null,
					}.Where(failure => failure != null));
					// The UCL is per channel, so every location row of a channel carries the same
					// value.
					var Samples95Ucl = (double?)channelResult["channelUcl"];
					return (ParticleSize: channelLabel, LocationName: locationName, SampleVolumeAverage: sampleVolumeAverageM3, SampleCount: sampleCount, RawSampleAverage: rawSampleCount, ConcentrationAverage: concentrationAverage, MinSampleVolumeLimit: minSampleVolumeLimit, TargetConcentrationLimit: targetConcentrationLimit, IsLocationFailure: isLocationFailure,
						CertificationFailures: certificationFailures,
						Samples95Ucl: Samples95Ucl);
				}));
			// Labels are parsed invariantly and reformatted with at least one decimal place, so
			// "5" becomes "5.0 Micron" and "0.30000" becomes "0.3 Micron". A label that does not
			// parse stays as is. Every row gets the report's start and end times. Rows are sorted
			// by particle size, then location name.
			var preparedChannelLocationData =
				reportChannelLocationData.Select(currentChannelData => new ComplianceDatum.Location { ParticleSize = currentChannelData.ParticleSize, ChannelLabel = $"{(decimal.TryParse(currentChannelData.ParticleSize, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal channelDecimal) ? channelDecimal.ToString("0.0###") : currentChannelData.ParticleSize)} Micron", LocationName = currentChannelData.LocationName, SampleVolume = currentChannelData.SampleVolumeAverage, SampleCount = currentChannelData.SampleCount, RawSampleAverage = currentChannelData.RawSampleAverage, ConcentrationAverage = currentChannelData.ConcentrationAverage, MinSampleVolumeLimit = currentChannelData.MinSampleVolumeLimit, TargetConcentrationLimit = currentChannelData.TargetConcentrationLimit, IsLocationFailure = currentChannelData.IsLocationFailure, IsParticleSizeFailure = currentChannelData.CertificationFailures.Any(), CertificationFailures = currentChannelData.CertificationFailures, DataFailures = new HashSet<string>(), Samples95Ucl = currentChannelData.Samples95Ucl, MinSampleTimestamp = (DateTime)reportData["startTime"], MaxSampleTimestamp = (DateTime)reportData["endTime"] }).OrderBy(i => i.ParticleSize).ThenBy(i => i.LocationName).ToList();

			// EuGmp instances key their limit table by the grade that includes room status; other
			// standards use the plain grade.
			var alarmLimitGrade = exampleCertification is CleanRoomStandards.EuGmp euGmp ? euGmp.GetGradeLookupWithRoomStatus() : exampleCertification.GetGradeLookup();
			// One alarm limit is listed per particle size in the standard's table for that grade.
			// It is marked enabled only if the report contains that channel.
			var complianceReportModel = new Database.Model.ComplianceReport()
			{
				Name = (string)reportData["name"],
				CertificationAlarmLimits = exampleCertification.AlarmLimits[alarmLimitGrade].Keys.Select(particleSize => new CertificationAlarmLimit
				{
					ChannelSize = particleSize,
					AlarmLimit = exampleCertification.GetAlarmLimit(particleSize),
					IsEnabled = particleSizes.Any(i => i == particleSize),
					IsEditable = exampleCertification.IsAlarmLimitEditable(particleSize),
					ChannelIsToggleEnabled = exampleCertification.IsChannelToggleEnabled(particleSize),
				}).ToList(),
				CertificationType = roomParam.roomType,
				CertificationClassOrGrade = roomParam.classOrGrade,
				RoomArea = roomParam.area,
				RoomAreaUnits = roomParam.areaUnits,
				RoomStatus = roomParam.roomStatus,
				RoomAirFlow = roomParam.airflow,
			};
			// Distinct keeps the first occurrence, so names follow the order of the first particle
			// size's sorted rows.
			complianceReportModel.SampleLocationsCsv = string.Join(",", preparedChannelLocationData.Select(i => i.LocationName).Distinct());
			complianceReportModel.DataStartDate = (DateTime)reportData["startTime"];
			complianceReportModel.DataEndDate = (DateTime)reportData["endTime"];
			complianceReportModel.CreatedByUsername = (string)reportData["user"]["username"];
			complianceReportModel.CreatedOn = (DateTime)(reportData["createdTime"]);
			complianceReportModel.GeneratedFrom = ComplianceReportGeneratedFrom.ComplianceReportPage.ToString();

			//This is our reporting document
			var complianceReportDocument = new ComplianceReport(exampleCertification);

			//Bind the Header with our data
			complianceReportDocument.ReportName.Value = complianceReportModel.Name;
			// Only the exact string "FAIL" shows the fail label; any other value shows the pass
			// label.
			complianceReportDocument.CertificationStatus.Value = (string)reportData["result"]["pass"] == "FAIL" ? (string)System.Windows.Application.Current.TryFindResource("Label_Compliance_Report_Fail") : (string)System.Windows.Application.Current.TryFindResource("Label_Compliance_Report_Pass");
			complianceReportDocument.CreatedBy.Value = complianceReportModel.CreatedByUsername;
			complianceReportDocument.ReportDateValue.Value = complianceReportModel.CreatedOn.ToLocalTime().ToString(CultureInfo.CurrentCulture);
			// All rows share the report's start and end times, so the minimum and maximum are
			// those same two values. The Any guard leaves the fields null when there are no rows.
			complianceReportDocument.SampleDataStart.Value = preparedChannelLocationData.Any() ? preparedChannelLocationData.Min(locationData => locationData.MinSampleTimestamp)?.ToLocalTime().ToString(CultureInfo.CurrentCulture) : null;
			complianceReportDocument.SampleDataEnd.Value = preparedChannelLocationData.Any() ? preparedChannelLocationData.Max(locationData => locationData.MaxSampleTimestamp)?.ToLocalTime().ToString(CultureInfo.CurrentCulture) : null;

			//Bind the Instruments to the Subreport
			complianceReportDocument.SubReportInstruments.ReportSource = new InstanceReportSource() { ReportDocument = new QuaveTix.Reports.InstrumentsReport() { DataSource = new Instrument[] { instrument } } };

			//Bind the certification failures to the datasource
			complianceReportDocument.DataSource = preparedChannelLocationData;

			// The model is only built and returned here; nothing in this method writes it to
			// storage.
			return (complianceReportModel, complianceReportDocument);
		}
	}
}
