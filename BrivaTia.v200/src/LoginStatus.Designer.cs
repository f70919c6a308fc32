namespace BrivaTia.v200.Concretes {
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using BrivaTia.Helper;
	
	public class LoginStatus : object, global::System.ComponentModel.INotifyPropertyChanged {
		
		private string _Message;
		
		private bool _Success;
		
		private User _User;
		
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
		[field: global::System.NonSerializedAttribute()]
		public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		
		protected void RaisePropertyChanged(string propertyName) {
			global::System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
			if ((handler != null)) {
				handler(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		
		protected void OnPropertyChanged(string propertyName, object before, object after) {
			global::System.Action raisePropertyChangedDelegate = () => this.RaisePropertyChanged(propertyName);
			PropertyChangedNotificationInterceptor.Intercept(this, raisePropertyChangedDelegate, propertyName, before, after);
		}
		
		public string message {
			get {
				return this._Message;
			}
			set {
				if ((string.Equals(this._Message, value, System.StringComparison.Ordinal) == false)) {
					object message_before = this.message;
					this._Message = value;
					object message_after = this.message;
					this.OnPropertyChanged("message", message_before, message_after);
				}
			}
		}
		
		
		public bool success {
			get {
				return this._Success;
			}
			set {
				if ((this._Success.Equals(value) == false)) {
					object success_before = this.success;
					this._Success = value;
					object success_after = this.success;
					this.OnPropertyChanged("success", success_before, success_after);
				}
			}
		}
		
		public User user {
			get {
				return this._User;
			}
			set {
				if ((object.Equals(this._User, value) == false)) {
					object user_before = this.user;
					this._User = value;
					object user_after = this.user;
					this.OnPropertyChanged("user", user_before, user_after);
				}
			}
		}
	}
}
