/*
 * Holds a single sample time in seconds; its setter skips equal values and otherwise passes the
 * old and new values to PropertyChangedNotificationInterceptor.Intercept, so PropertyChanged is
 * raised only when the interceptor runs the supplied callback.
 */
using BrivaTia.Communication;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

namespace BrivaTia.v200.Concretes
{
    public class SimplifiedSampleParam : INotifyPropertyChanged
    {
        private Int32 _sampleTime;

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
        /// 샘플 시간(s)
        /// </summary>
        public Int32 sampleTime
        {
            get => _sampleTime;
            set
            {
                // Example: changing sampleTime from 60 to 30 hands before = 60 and after = 30 to
                // the interceptor, while assigning 30 again returns here and nothing is notified.
                if (this._sampleTime == value)
                    return;

                var temp = this.sampleTime;
                this._sampleTime = value;
                OnPropertyChanged(nameof(sampleTime), temp, this.sampleTime);
            }
        }
    }
}
