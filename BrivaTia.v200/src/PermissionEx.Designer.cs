namespace BrivaTia.v200.Concretes {
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using BrivaTia.Helper;
	
	public class PermissionEx : object, global::System.ComponentModel.INotifyPropertyChanged {
		
		private bool _Execute;
		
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
		
		public bool execute {
			get {
				return this._Execute;
			}
			set {
				if ((this._Execute.Equals(value) == false)) {
					object execute_before = this.execute;
					this._Execute = value;
					object execute_after = this.execute;
					this.OnPropertyChanged("execute", execute_before, execute_after);
				}
			}
		}
	}
}
