namespace BrivaTia.v200.Concretes {
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Xml.Serialization;
	using BrivaTia.Helper;
	
	public class Permissions : object, global::System.ComponentModel.INotifyPropertyChanged {
		
		private PermissionEx _Authentication;
		
		private Permission _Calibration;
		
		private PermissionEx _Command;
		
		private Permission _DataRecord;
		
		private Permission _DataReport;
		
		private Permission _ImportExport;
		
		private Permission _Instrument;
		
		private Permission _Location;
		
		private PermissionEx _RealTimeData;
		
		private Permission _Recipe;
		
		private Permission _Screen;
		
		private Permission _Setting;
		
		private PermissionEx _Status;
		
		private Permission _User;
		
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
		
		public PermissionEx authentication {
			get {
				return this._Authentication;
			}
			set {
				if ((object.Equals(this._Authentication, value) == false)) {
					object authentication_before = this.authentication;
					this._Authentication = value;
					object authentication_after = this.authentication;
					this.OnPropertyChanged("authentication", authentication_before, authentication_after);
				}
			}
		}
		
		public Permission calibration {
			get {
				return this._Calibration;
			}
			set {
				if ((object.Equals(this._Calibration, value) == false)) {
					object calibration_before = this.calibration;
					this._Calibration = value;
					object calibration_after = this.calibration;
					this.OnPropertyChanged("calibration", calibration_before, calibration_after);
				}
			}
		}
		
		public PermissionEx command {
			get {
				return this._Command;
			}
			set {
				if ((object.Equals(this._Command, value) == false)) {
					object command_before = this.command;
					this._Command = value;
					object command_after = this.command;
					this.OnPropertyChanged("command", command_before, command_after);
				}
			}
		}
		
		public Permission dataRecord {
			get {
				return this._DataRecord;
			}
			set {
				if ((object.Equals(this._DataRecord, value) == false)) {
					object dataRecord_before = this.dataRecord;
					this._DataRecord = value;
					object dataRecord_after = this.dataRecord;
					this.OnPropertyChanged("dataRecord", dataRecord_before, dataRecord_after);
				}
			}
		}
		
		public Permission dataReport {
			get {
				return this._DataReport;
			}
			set {
				if ((object.Equals(this._DataReport, value) == false)) {
					object dataReport_before = this.dataReport;
					this._DataReport = value;
					object dataReport_after = this.dataReport;
					this.OnPropertyChanged("dataReport", dataReport_before, dataReport_after);
				}
			}
		}
		
		public Permission importExport {
			get {
				return this._ImportExport;
			}
			set {
				if ((object.Equals(this._ImportExport, value) == false)) {
					object importExport_before = this.importExport;
					this._ImportExport = value;
					object importExport_after = this.importExport;
					this.OnPropertyChanged("importExport", importExport_before, importExport_after);
				}
			}
		}
		
		public Permission instrument {
			get {
				return this._Instrument;
			}
			set {
				if ((object.Equals(this._Instrument, value) == false)) {
					object instrument_before = this.instrument;
					this._Instrument = value;
					object instrument_after = this.instrument;
					this.OnPropertyChanged("instrument", instrument_before, instrument_after);
				}
			}
		}
		
		public Permission location {
			get {
				return this._Location;
			}
			set {
				if ((object.Equals(this._Location, value) == false)) {
					object location_before = this.location;
					this._Location = value;
					object location_after = this.location;
					this.OnPropertyChanged("location", location_before, location_after);
				}
			}
		}
		
		public PermissionEx realTimeData {
			get {
				return this._RealTimeData;
			}
			set {
				if ((object.Equals(this._RealTimeData, value) == false)) {
					object realTimeData_before = this.realTimeData;
					this._RealTimeData = value;
					object realTimeData_after = this.realTimeData;
					this.OnPropertyChanged("realTimeData", realTimeData_before, realTimeData_after);
				}
			}
		}
		
		public Permission recipe {
			get {
				return this._Recipe;
			}
			set {
				if ((object.Equals(this._Recipe, value) == false)) {
					object recipe_before = this.recipe;
					this._Recipe = value;
					object recipe_after = this.recipe;
					this.OnPropertyChanged("recipe", recipe_before, recipe_after);
				}
			}
		}
		
		public Permission screen {
			get {
				return this._Screen;
			}
			set {
				if ((object.Equals(this._Screen, value) == false)) {
					object screen_before = this.screen;
					this._Screen = value;
					object screen_after = this.screen;
					this.OnPropertyChanged("screen", screen_before, screen_after);
				}
			}
		}
		
		public Permission setting {
			get {
				return this._Setting;
			}
			set {
				if ((object.Equals(this._Setting, value) == false)) {
					object setting_before = this.setting;
					this._Setting = value;
					object setting_after = this.setting;
					this.OnPropertyChanged("setting", setting_before, setting_after);
				}
			}
		}
		
		public PermissionEx status {
			get {
				return this._Status;
			}
			set {
				if ((object.Equals(this._Status, value) == false)) {
					object status_before = this.status;
					this._Status = value;
					object status_after = this.status;
					this.OnPropertyChanged("status", status_before, status_after);
				}
			}
		}
		
		public Permission user {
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
