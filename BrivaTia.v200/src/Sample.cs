/*
 * Holds one sample record: a timestamp, a cycle number, channel and analog label, value and
 * validity lists, the user, recipe, group and location used, batch text, tags, several device
 * status values and a lookup key. Create builds an instance by serializing any input object to
 * JSON with Newtonsoft.Json and reading it back as Sample, so values arrive through the public
 * setters. Every setter returns early on an equal value. Otherwise it stores the new value and
 * hands the property name and both values to PropertyChangedNotificationInterceptor.Intercept
 * along with a callback, and PropertyChanged is raised only when that callback runs.
 */
using BrivaTia.Communication;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// 샘플 이력
    /// </summary>
    public class Sample : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields; within this class each is written only through its property setter,
        /// which skips equal values and routes real changes through the interceptor.
        /// </summary>
        private String _timestamp;
        private Int32 _cycleNumber;
        private ObservableCollection<String> _channelLabels;
        private ObservableCollection<Int32> _channelData;
        private ObservableCollection<Boolean> _validChannels;
        private ObservableCollection<String> _analogLabels;
        private ObservableCollection<Double?> _analogData;
        private ObservableCollection<Boolean> _validAnalogs;
        private User _user;
        private Recipe _recipe;
        private Group _group;
        private Location _location;
        private String _batch;
        private ObservableCollection<DataTag> _dataTags;
        private RecordStatus _recordStatus;
        private FlowStatus _flowStatus;
        private LaserStatus _laserStatus;
        private PhotoampError _photoampStatus;
        private ServiceStatus _serviceStatus;
        private String _id;

        /// <summary>
        /// 딕셔너리로 작성된 객체를 기준으로 <see cref="Sample"/> 객체를 생성합니다.
        /// </summary>
        /// <param name="data">딕셔너리로 작성된 객체.</param>
        /// <returns>생성된 객체.</returns>
        [return: NotNull]
        public static Sample Create(Object data)
        {
            // The input makes a round trip through a JSON string: any object, such as a
            // dictionary, is serialized and then read back as Sample, with JSON names matched to
            // these lowercase property names. Properties missing from the input keep their
            // defaults: null for strings and collections, 0 for cycleNumber. Each property that is
            // present runs its setter, so the interceptor is consulted during construction too.
            return JsonConvert.DeserializeObject<Sample>(JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// 샘플 시간. RTF(Round-Trip format) 형식의 문자열
        /// </summary>
        /// <remarks>
        /// DateTimeKind.Unspecified
        /// </remarks>
        public String timestamp
        {
            get => _timestamp;
            set
            {
                // The comparison is ordinal, so the value is treated as raw text: two strings for
                // the same instant written differently count as a change and notify.
                if (String.Equals(this._timestamp, value, StringComparison.Ordinal))
                    return;

                // The old value is captured before the field is overwritten so the interceptor
                // receives both; by the time it runs, the getter already returns the new value.
                var temp = this.timestamp;
                this._timestamp = value;
                OnPropertyChanged(nameof(timestamp), temp, this.timestamp);
            }
        }

        /// <summary>
        /// 사이클 번호
        /// </summary>
        public Int32 cycleNumber
        {
            get => _cycleNumber;
            set
            {
                // Example: setting 5 when the field holds 5 returns here with no notification;
                // setting 6 passes before = 5 and after = 6, both boxed, to the interceptor.
                if (this._cycleNumber == value)
                    return;

                var temp = this.cycleNumber;
                this._cycleNumber = value;
                OnPropertyChanged(nameof(cycleNumber), temp, this.cycleNumber);
            }
        }

        /// <summary>
        /// Channel 라벨
        /// </summary>
        public ObservableCollection<String> channelLabels
        {
            get => _channelLabels;
            set
            {
                // Object.Equals is true when both are null and otherwise defers to the stored
                // collection's Equals, which for ObservableCollection is reference identity.
                // Assigning a new collection with the same items still notifies, while adding or
                // removing items in the current collection never reaches this setter.
                if (Object.Equals(_channelLabels, value))
                    return;

                var temp = this.channelLabels;
                this._channelLabels = value;
                OnPropertyChanged(nameof(channelLabels), temp, this.channelLabels);
            }
        }

        /// <summary>
        /// Channel 데이터
        /// </summary>
        public ObservableCollection<Int32> channelData
        {
            get => _channelData;
            set
            {
                if (Object.Equals(_channelData, value))
                    return;

                var temp = this.channelData;
                this._channelData = value;
                OnPropertyChanged(nameof(channelData), temp, this.channelData);
            }
        }

        /// <summary>
        /// Channel 유효성 여부<br />
        /// <c>true</c> : 해당 Channel(MN#) 사용<br />
        /// <c>false</c> : 해당 Channel(MN#) 사용 안함
        /// </summary>
        public ObservableCollection<Boolean> validChannels
        {
            get => _validChannels;
            set
            {
                // Each channel list is assigned on its own, so replacing one notifies only that
                // property's name.
                if (Object.Equals(_validChannels, value))
                    return;

                var temp = this.validChannels;
                this._validChannels = value;
                OnPropertyChanged(nameof(validChannels), temp, this.validChannels);
            }
        }

        /// <summary>
        /// Analog 라벨
        /// </summary>
        public ObservableCollection<String> analogLabels
        {
            get => _analogLabels;
            set
            {
                if (Object.Equals(_analogLabels, value))
                    return;

                var temp = this.analogLabels;
                this._analogLabels = value;
                OnPropertyChanged(nameof(analogLabels), temp, this.analogLabels);
            }
        }

        /// <summary>
        /// Analog 데이터
        /// </summary>
        public ObservableCollection<Double?> analogData
        {
            get => _analogData;
            set
            {
                // Items are nullable, so a JSON null inside the analog array becomes a null entry
                // instead of failing deserialization.
                if (Object.Equals(_analogData, value))
                    return;

                var temp = this.analogData;
                this._analogData = value;
                OnPropertyChanged(nameof(analogData), temp, this.analogData);
            }
        }

        /// <summary>
        /// Analog 신호의 유효성 여부<br />
        /// <c>true</c> : Analog 값 사용<br />
        /// <c>false</c> : Analog 값 사용 안함
        /// </summary>
        public ObservableCollection<Boolean> validAnalogs
        {
            get => _validAnalogs;
            set
            {
                if (Object.Equals(_validAnalogs, value))
                    return;

                var temp = this.validAnalogs;
                this._validAnalogs = value;
                OnPropertyChanged(nameof(validAnalogs), temp, this.validAnalogs);
            }
        }

        /// <summary>
        /// 측정을 수행한 유저
        /// </summary>
        public User user
        {
            get => _user;
            set
            {
                // For user, recipe, group and location, Object.Equals defers to the stored
                // object's Equals, so whether an equal but distinct object suppresses the
                // notification depends on how that type defines equality.
                if (Object.Equals(_user, value))
                    return;

                var temp = this.user;
                this._user = value;
                OnPropertyChanged(nameof(user), temp, this.user);
            }
        }

        /// <summary>
        /// 측정에 사용된 레시피
        /// </summary>
        public Recipe recipe
        {
            get => _recipe;
            set
            {
                if (Object.Equals(_recipe, value))
                    return;

                var temp = this.recipe;
                this._recipe = value;
                OnPropertyChanged(nameof(recipe), temp, this.recipe);
            }
        }

        /// <summary>
        /// 사용한 측정 그룹
        /// </summary>
        public Group group
        {
            get => _group;
            set
            {
                if (Object.Equals(_group, value))
                    return;

                var temp = this.group;
                this._group = value;
                OnPropertyChanged(nameof(group), temp, this.group);
            }
        }

        /// <summary>
        /// 위치 등록 정보
        /// </summary>
        public Location location
        {
            get => _location;
            set
            {
                if (Object.Equals(_location, value))
                    return;

                var temp = this.location;
                this._location = value;
                OnPropertyChanged(nameof(location), temp, this.location);
            }
        }

        /// <summary>
        /// 샘플 측정 시 입력한 값
        /// </summary>
        public String batch
        {
            get => _batch;
            set
            {
                // Same ordinal rule as timestamp: two nulls are equal and return early, and a
                // change in letter case alone counts as a change.
                if (String.Equals(this._batch, value, StringComparison.Ordinal))
                    return;

                var temp = this.batch;
                this._batch = value;
                OnPropertyChanged(nameof(batch), temp, this.batch);
            }
        }

        /// <summary>
        /// Tag list for the sample; it is compared by reference like the other collections, so
        /// edits to its items are not reported through this object's PropertyChanged.
        /// </summary>
        public ObservableCollection<DataTag> dataTags
        {
            get => _dataTags;
            set
            {
                if (Object.Equals(_dataTags, value))
                    return;

                var temp = this.dataTags;
                this._dataTags = value;
                OnPropertyChanged(nameof(dataTags), temp, this.dataTags);
            }
        }

        /// <summary>
        /// 입자 기록 여부
        /// </summary>
        public RecordStatus recordStatus
        {
            get => _recordStatus;
            set
            {
                // The status setters use Object.Equals, which boxes both values; for value types
                // this compares contents, so assigning the current status again does nothing.
                if (Object.Equals(_recordStatus, value))
                    return;

                var temp = this.recordStatus;
                this._recordStatus = value;
                OnPropertyChanged(nameof(recordStatus), temp, this.recordStatus);
            }
        }

        /// <summary>
        /// 샘플 흐름 상태
        /// </summary>
        public FlowStatus flowStatus
        {
            get => _flowStatus;
            set
            {
                if (Object.Equals(_flowStatus, value))
                    return;

                var temp = this.flowStatus;
                this._flowStatus = value;
                OnPropertyChanged(nameof(flowStatus), temp, this.flowStatus);
            }
        }

        /// <summary>
        /// 레이저 상태
        /// </summary>
        public LaserStatus laserStatus
        {
            get => _laserStatus;
            set
            {
                if (Object.Equals(_laserStatus, value))
                    return;

                var temp = this.laserStatus;
                this._laserStatus = value;
                OnPropertyChanged(nameof(laserStatus), temp, this.laserStatus);
            }
        }

        /// <summary>
        /// 광증폭관(Photoampliper)에 대한 오류 상태
        /// </summary>
        public PhotoampError photoampStatus
        {
            get => _photoampStatus;
            set
            {
                if (Object.Equals(_photoampStatus, value))
                    return;

                var temp = this.photoampStatus;
                this._photoampStatus = value;
                OnPropertyChanged(nameof(photoampStatus), temp, this.photoampStatus);
            }
        }

        /// <summary>
        /// 서비스 상태
        /// </summary>
        public ServiceStatus serviceStatus
        {
            get => _serviceStatus;
            set
            {
                if (Object.Equals(_serviceStatus, value))
                    return;

                var temp = this.serviceStatus;
                this._serviceStatus = value;
                OnPropertyChanged(nameof(serviceStatus), temp, this.serviceStatus);
            }
        }

        /// <summary>
        /// 데이터를 가져오기 위한 키 값
        /// </summary>
        public String id
        {
            get => _id;
            set
            {
                // The key is compared ordinally and case-sensitively, so changing only its case
                // still notifies.
                if (String.Equals(this._id, value, StringComparison.Ordinal))
                    return;

                var temp = this.id;
                this._id = value;
                OnPropertyChanged(nameof(id), temp, this.id);
            }
        }

        /// <summary>
        /// NonSerialized targets the event's backing field, which keeps subscribers out of
        /// field-based serialization; the JSON path in Create works on properties and leaves the
        /// event out.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged directly, without the interceptor; called from a property body
        /// with no argument, CallerMemberName supplies that property's name. The null-conditional
        /// invoke makes this a no-op when there are no subscribers.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] String propertyName = "")
        {
            PropertyChanged?.Invoke(this, new(propertyName));
        }

        /// <summary>
        /// Wraps the raise in a local function that captures propertyName, then hands it to the
        /// interceptor with the sender and both values. PropertyChanged fires only if the
        /// interceptor calls that callback; otherwise the change stays stored without any
        /// notification.
        /// </summary>
        protected void OnPropertyChanged(String propertyName, Object before, Object after)
        {
            // 알림이 확정되면 알림을 보낼 공통 이벤트입니다.
            void action()
            {
                // 속성 변경 알림을 전송합니다.
                OnPropertyChanged(propertyName);
            }

            // 알림을 보낼 이벤트와 속성과 이전 값과 이후 값을 전달하여 전송 여부를 검토받습니다.
            PropertyChangedNotificationInterceptor.Intercept(this, action, propertyName, before, after);
        }
    }
}
