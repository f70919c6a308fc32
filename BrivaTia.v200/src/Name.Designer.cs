namespace BrivaTia.v200.Concretes {
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using BrivaTia.Helper;
	
	public class Name : object, global::System.ComponentModel.INotifyPropertyChanged {
		
		private string _First;
		
		private string _Last;
		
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
		
		public string first {
			get {
				return this._First;
			}
			set {
				if ((string.Equals(this._First, value, System.StringComparison.Ordinal) == false)) {
					object first_before = this.first;
					this._First = value;
					object first_after = this.first;
					this.OnPropertyChanged("first", first_before, first_after);
				}
			}
		}
		
		
		public string last {
			get {
				return this._Last;
			}
			set {
				if ((string.Equals(this._Last, value, System.StringComparison.Ordinal) == false)) {
					object last_before = this.last;
					this._Last = value;
					object last_after = this.last;
					this.OnPropertyChanged("last", last_before, last_after);
				}
			}
		}
	}
}
