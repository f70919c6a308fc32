/*
 * Defines two data classes that raise change notifications for a stored compliance report.
 * ComplianceReport holds the certification settings, room details, sample selections kept as
 * strings, a date range, creator details and a cached PDF with its generation time and source.
 * CertificationAlarmLimit holds one alarm limit per channel size, along with its enable and edit
 * flags. Every property setter works the same way: it compares the new value with the backing
 * field, returns if they are equal, and otherwise stores the value and raises PropertyChanged with
 * the property name. Neither class checks values or relates one field to another, such as start
 * date against end date.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Database.Model
{
    /// <summary>
    /// Represents a stored compliance report.
    /// </summary>
    public class ComplianceReport : INotifyPropertyChanged
    {
        private int complianceReportId;
        private string name;

        // Certification context
        private string certificationType;
        private string certificationClassOrGrade;
        /// <summary>
        /// This holds a reference to a list of CertificationAlarmLimit items, and each item raises
        /// its own events. Edits inside the list or inside an item raise nothing on the report, so
        /// listeners must subscribe to the items themselves.
        /// </summary>
        private List<CertificationAlarmLimit> certificationAlarmLimits;

        // Room context
        private double roomArea;
        private string roomAreaUnits;
        private string roomStatus;
        private string roomAirFlow;

        // Sample groups
        private string sampleGroupsCsv;

        // Sample locations
        private string sampleLocationsCsv;

        // Date range
        private DateTime? dataStartDate;
        private DateTime? dataEndDate;

        // Audit
        private string createdByUsername;
        private DateTime createdOn;

        // Cached PDF
        private byte[] generatedPdf;
        /// <summary>
        /// The cached PDF, its timestamp and its source are separate fields. Setting one does not
        /// update or clear the others, so callers must keep the three consistent.
        /// </summary>
        private DateTime generatedOn;
        private string generatedFrom;

        public int ComplianceReportId
        {
            get { return complianceReportId; }
            set
            {
                // Assigning the id it already holds raises no event. A new instance holds 0 until
                // the id is set.
                if (complianceReportId == value) return;
                complianceReportId = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ComplianceReportId)));
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                // Ordinal comparison is case-sensitive and treats null and empty as different.
                // Changing null to "" raises PropertyChanged, while assigning null over null does
                // not.
                if (string.Equals(name, value, StringComparison.Ordinal)) return;
                name = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Name)));
            }
        }

        public string CertificationType
        {
            get { return certificationType; }
            set
            {
                if (string.Equals(certificationType, value, StringComparison.Ordinal)) return;
                certificationType = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CertificationType)));
            }
        }

        public string CertificationClassOrGrade
        {
            get { return certificationClassOrGrade; }
            set
            {
                if (string.Equals(certificationClassOrGrade, value, StringComparison.Ordinal)) return;
                certificationClassOrGrade = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CertificationClassOrGrade)));
            }
        }

        public List<CertificationAlarmLimit> CertificationAlarmLimits
        {
            get { return certificationAlarmLimits; }
            set
            {
                // The static Equals uses reference equality for a List. A new list with the same
                // contents still raises the event, while adding, removing or editing items in the
                // current list raises none.
                if (Equals(certificationAlarmLimits, value)) return;
                certificationAlarmLimits = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CertificationAlarmLimits)));
            }
        }

        public double RoomArea
        {
            get { return roomArea; }
            set
            {
                // The doubles are compared exactly, so any tiny difference counts as a change. NaN
                // never equals itself with ==, so assigning NaN again raises the event every time.
                if (roomArea == value) return;
                roomArea = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(RoomArea)));
            }
        }

        public string RoomAreaUnits
        {
            get { return roomAreaUnits; }
            set
            {
                if (string.Equals(roomAreaUnits, value, StringComparison.Ordinal)) return;
                roomAreaUnits = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(RoomAreaUnits)));
            }
        }

        public string RoomStatus
        {
            get { return roomStatus; }
            set
            {
                if (string.Equals(roomStatus, value, StringComparison.Ordinal)) return;
                roomStatus = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(RoomStatus)));
            }
        }

        public string RoomAirFlow
        {
            get { return roomAirFlow; }
            set
            {
                if (string.Equals(roomAirFlow, value, StringComparison.Ordinal)) return;
                roomAirFlow = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(RoomAirFlow)));
            }
        }

        public string SampleGroupsCsv
        {
            get { return sampleGroupsCsv; }
            set
            {
                if (string.Equals(sampleGroupsCsv, value, StringComparison.Ordinal)) return;
                sampleGroupsCsv = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SampleGroupsCsv)));
            }
        }

        public string SampleLocationsCsv
        {
            get { return sampleLocationsCsv; }
            set
            {
                if (string.Equals(sampleLocationsCsv, value, StringComparison.Ordinal)) return;
                sampleLocationsCsv = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SampleLocationsCsv)));
            }
        }

        public DateTime? DataStartDate
        {
            get { return dataStartDate; }
            set
            {
                // Nullable.Equals treats two nulls as equal and a null against a value as
                // different. Clearing a date that was set raises the event once, and clearing it
                // again raises nothing.
                if (Nullable.Equals(dataStartDate, value)) return;
                dataStartDate = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DataStartDate)));
            }
        }

        public DateTime? DataEndDate
        {
            get { return dataEndDate; }
            set
            {
                if (Nullable.Equals(dataEndDate, value)) return;
                dataEndDate = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DataEndDate)));
            }
        }

        public string CreatedByUsername
        {
            get { return createdByUsername; }
            set
            {
                if (string.Equals(createdByUsername, value, StringComparison.Ordinal)) return;
                createdByUsername = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CreatedByUsername)));
            }
        }

        public DateTime CreatedOn
        {
            get { return createdOn; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind. A value with the same
                // ticks but a different Kind is treated as unchanged, so it is not stored and the
                // old Kind stays.
                if (DateTime.Equals(createdOn, value)) return;
                createdOn = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CreatedOn)));
            }
        }

        public byte[] GeneratedPdf
        {
            get { return generatedPdf; }
            set
            {
                // Arrays are compared by reference here too. A new array with identical bytes
                // still raises the event, and writing into the current array raises none.
                if (Equals(generatedPdf, value)) return;
                generatedPdf = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(GeneratedPdf)));
            }
        }

        public DateTime GeneratedOn
        {
            get { return generatedOn; }
            set
            {
                // This is not nullable, so a report whose PDF was never generated reads
                // DateTime.MinValue here rather than null.
                if (DateTime.Equals(generatedOn, value)) return;
                generatedOn = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(GeneratedOn)));
            }
        }

        public string GeneratedFrom
        {
            get { return generatedFrom; }
            set
            {
                if (string.Equals(generatedFrom, value, StringComparison.Ordinal)) return;
                generatedFrom = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(GeneratedFrom)));
            }
        }

        /// <summary>
        /// All fields keep their defaults: strings and the alarm limit list are null, RoomArea is
        /// 0, and CreatedOn and GeneratedOn are DateTime.MinValue. Nothing fills in CreatedOn
        /// automatically.
        /// </summary>
        public ComplianceReport() { }

        #region INotifyPropertyChanged Implementation
        /// <summary>
        /// The field target puts NonSerialized on the event's backing delegate field. Serializers
        /// that honor that attribute leave the subscriber list out.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Copying the delegate to a local means a subscriber that detaches on another thread,
            // between the null check and the call, cannot cause a null reference. Handlers run
            // synchronously before the setter returns.
            var handler = PropertyChanged;
            if (handler != null) handler(this, eventArgs);
        }
        #endregion
    }

    /// <summary>
    /// Alarm limit for one channel size.
    /// </summary>
    public class CertificationAlarmLimit : INotifyPropertyChanged
    {
        private string channelSize;
        /// <summary>
        /// Null stands for no limit value, and it is the default for a new item.
        /// </summary>
        private double? alarmLimit;
        private bool isEnabled;
        private bool isEditable;
        /// <summary>
        /// This starts true, unlike the other two flags, which start false.
        /// </summary>
        private bool channelIsToggleEnabled = true;

        public string ChannelSize
        {
            get { return channelSize; }
            set
            {
                if (string.Equals(channelSize, value, StringComparison.Ordinal)) return;
                channelSize = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ChannelSize)));
            }
        }

        public double? AlarmLimit
        {
            get { return alarmLimit; }
            set
            {
                // Nullable.Equals compares held values with double.Equals, which treats NaN as
                // equal to NaN. Assigning NaN twice raises the event once here, unlike the ==
                // check on RoomArea.
                if (Nullable.Equals(alarmLimit, value)) return;
                alarmLimit = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(AlarmLimit)));
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                // The two flags are stored separately. Setting IsEnabled does not change
                // IsEditable or ChannelIsToggleEnabled.
                if (isEnabled == value) return;
                isEnabled = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsEnabled)));
            }
        }

        public bool IsEditable
        {
            get { return isEditable; }
            set
            {
                if (isEditable == value) return;
                isEditable = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsEditable)));
            }
        }

        public bool ChannelIsToggleEnabled
        {
            get { return channelIsToggleEnabled; }
            set
            {
                if (channelIsToggleEnabled == value) return;
                channelIsToggleEnabled = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ChannelIsToggleEnabled)));
            }
        }

        /// <summary>
        /// A new limit has a null ChannelSize, a null AlarmLimit, IsEnabled and IsEditable set to
        /// false, and ChannelIsToggleEnabled set to true.
        /// </summary>
        public CertificationAlarmLimit() { }

        #region INotifyPropertyChanged
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This follows the same local-copy pattern as the report's notifier. Each instance has its
        /// own subscriber list, so a listener on one limit hears nothing from the others.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, eventArgs);
        }
        #endregion
    }
}
