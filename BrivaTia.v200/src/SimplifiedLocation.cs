using BrivaTia.Communication;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// API 버전 2.0.0 에서 사용하는 위치
    /// </summary>
    public class SimplifiedLocation : INotifyPropertyChanged
    {
        /// <summary>
        /// There is no DataContract here, so every public property is mapped and the JSON keys
        /// follow the property names locationNumber and name.
        /// </summary>
        private Int32 _locationNumber;
        private String _name;

        /// <summary>
        /// 딕셔너리로 작성된 객체를 기준으로 <see cref="SimplifiedLocation"/> 객체를 생성합니다.
        /// </summary>
        /// <param name="data">딕셔너리로 작성된 객체.</param>
        /// <returns>생성된 객체.</returns>
        [return: NotNull]
        public static SimplifiedLocation Create(Object data)
        {
            // Keys absent from data leave the defaults in place: locationNumber 0 and name null.
            return JsonConvert.DeserializeObject<SimplifiedLocation>(JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// 딕셔너리로 작성된 객체의 배열을 기준으로 <see cref="SimplifiedLocation"/> 객체의 배열을 생성합니다.
        /// </summary>
        /// <param name="data">딕셔너리로 작성된 객체의 배열.</param>
        /// <returns>생성된 객체의 배열.</returns>
        [return: NotNull]
        public static SimplifiedLocation[] CreateArray(Object data)
        {
            // Requires an array-shaped source such as a list. A single object throws rather than
            // producing a one-element array.
            return JsonConvert.DeserializeObject<SimplifiedLocation[]>(JsonConvert.SerializeObject(data));
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] String propertyName = "")
        {
            PropertyChanged?.Invoke(this, new(propertyName));
        }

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


        /// <summary>
        /// 위치 번호
        /// </summary>
        public Int32 locationNumber
        {
            get => _locationNumber;
            set
            {
                // Reassigning the current number sends nothing.
                if (this._locationNumber == value)
                    return;

                var temp = this.locationNumber;
                this._locationNumber = value;
                OnPropertyChanged(nameof(locationNumber), temp, this.locationNumber);
            }
        }

        /// <summary>
        /// 위치 이름
        /// </summary>
        public String name
        {
            get => _name;
            set
            {
                // Ordinal comparison, so a change in letter case alone still notifies.
                if (String.Equals(this._name, value, StringComparison.Ordinal))
                    return;

                var temp = this.name;
                this._name = value;
                OnPropertyChanged(nameof(name), temp, this.name);
            }
        }
    }
}
