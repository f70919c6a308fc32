namespace BrivaTia.v200.Concretes {
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using BrivaTia.Helper;
	
	public class Permission : object, global::System.ComponentModel.INotifyPropertyChanged {
		
		private bool _Read;
		
		private bool _Write;
		
		private bool _Modify;
		
		private bool _Remove;
		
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
		
		public bool read {
			get {
				return this._Read;
			}
			set {
				if ((this._Read.Equals(value) == false)) {
					object read_before = this.read;
					this._Read = value;
					object read_after = this.read;
					this.OnPropertyChanged("read", read_before, read_after);
				}
			}
		}
		
		
		public bool write {
			get {
				return this._Write;
			}
			set {
				if ((this._Write.Equals(value) == false)) {
					object write_before = this.write;
					this._Write = value;
					object write_after = this.write;
					this.OnPropertyChanged("write", write_before, write_after);
				}
			}
		}
		
		
		public bool modify {
			get {
				return this._Modify;
			}
			set {
				if ((this._Modify.Equals(value) == false)) {
					object modify_before = this.modify;
					this._Modify = value;
					object modify_after = this.modify;
					this.OnPropertyChanged("modify", modify_before, modify_after);
				}
			}
		}
		
		
		public bool remove {
			get {
				return this._Remove;
			}
			set {
				if ((this._Remove.Equals(value) == false)) {
					object remove_before = this.remove;
					this._Remove = value;
					object remove_after = this.remove;
					this.OnPropertyChanged("remove", remove_before, remove_after);
				}
			}
		}
	}
}
