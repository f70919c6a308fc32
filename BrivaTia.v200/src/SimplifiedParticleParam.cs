/*
 * Holds a single integer, channelMax, whose setter ignores equal values and otherwise passes the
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
    /// <summary>
    /// 활용 용도
    /// </summary>
    public class SimplifiedParticleParam : INotifyPropertyChanged
    {
        private Int32 _channelMax;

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

        public Int32 channelMax
        {
            get => _channelMax;
            set
            {
                // Example: changing channelMax from 16 to 32 hands before = 16 and after = 32 to
                // the interceptor, while assigning 32 again returns here with no notification.
                if (this._channelMax == value)
                    return;

                var temp = this.channelMax;
                this._channelMax = value;
                OnPropertyChanged(nameof(channelMax), temp, this.channelMax);
            }
        }
    }
}
