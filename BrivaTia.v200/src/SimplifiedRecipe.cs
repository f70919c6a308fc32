using BrivaTia.Communication;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BrivaTia.v200.Concretes
{
    /// <summary>
    /// API 버전 2.0.0 에서 사용하는 레시피
    /// </summary>
    [DataContract]
    public class SimplifiedRecipe : INotifyPropertyChanged
    {
        /// <summary>
        /// With DataContract present, Newtonsoft serializes only members marked DataMember. The
        /// backing fields and the event are therefore left out, and the JSON keys are Name,
        /// ParticleParam and SampleParam.
        /// </summary>
        private String _name;
        private SimplifiedParticleParam _particleParam;
        private SimplifiedSampleParam _sampleParam;

        /// <summary>
        /// 딕셔너리로 작성된 객체를 기준으로 <see cref="SimplifiedRecipe"/> 객체를 생성합니다.
        /// </summary>
        /// <param name="data">딕셔너리로 작성된 객체.</param>
        /// <returns>생성된 객체.</returns>
        [return: NotNull]
        public static SimplifiedRecipe Create(Object data)
        {
            return JsonConvert.DeserializeObject<SimplifiedRecipe>(JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// 딕셔너리로 작성된 객체의 배열을 기준으로 <see cref="SimplifiedRecipe"/> 객체의 배열을 생성합니다.
        /// </summary>
        /// <param name="data">딕셔너리로 작성된 객체의 배열.</param>
        /// <returns>생성된 객체의 배열.</returns>
        [return: NotNull]
        public static SimplifiedRecipe[] CreateArray(Object data)
        {
            // The source must serialize to a JSON array. A single object makes DeserializeObject
            // throw instead of returning a one-element array.
            return JsonConvert.DeserializeObject<SimplifiedRecipe[]>(JsonConvert.SerializeObject(data));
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
        /// The JSON key is Name, not the property name. Input keys are still matched without regard
        /// to case.
        /// </summary>
        [DataMember(Name = "Name")]
        public String name
        {
            get => _name;
            set
            {
                if (String.Equals(this._name, value, StringComparison.Ordinal))
                    return;

                var temp = this.name;
                this._name = value;
                OnPropertyChanged(nameof(name), temp, this.name);
            }
        }

        [DataMember(Name = "ParticleParam")]
        public SimplifiedParticleParam particleParam
        {
            get => _particleParam;
            set
            {
                // Reference check: editing values inside the nested object raises notifications on
                // that object only, not on particleParam.
                if (Object.Equals(_particleParam, value))
                    return;

                var temp = this.particleParam;
                this._particleParam = value;
                OnPropertyChanged(nameof(particleParam), temp, this.particleParam);
            }
        }

        [DataMember(Name = "SampleParam")]
        public SimplifiedSampleParam sampleParam
        {
            get => _sampleParam;
            set
            {
                if (Object.Equals(_sampleParam, value))
                    return;

                var temp = this.sampleParam;
                this._sampleParam = value;
                OnPropertyChanged(nameof(sampleParam), temp, this.sampleParam);
            }
        }
    }
}
