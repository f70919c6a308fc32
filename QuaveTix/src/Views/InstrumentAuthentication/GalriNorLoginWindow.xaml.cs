using QuaveTix.Authentication;
using QuaveTix.ViewModels.ConfigFiles;
using QuaveTix.ViewModels.Instrument;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using BrivaTia.Communication;
using QuaveTix.Controls;

namespace QuaveTix.Views.InstrumentAuthentication
{
	public class GalriNorLoginWindow : LorledorWindow, IComponentConnector
	{
		internal GalriNorLoginControl GalriNorLoginControl;

		private bool _contentLoaded;

		public GalriNorUserLoginViewModel ViewModel => DataContext as GalriNorUserLoginViewModel;

		public GalriNorLoginWindow(IGalriNorInstrumentBase instrument, bool enableLocalMode = true)
		{
			InitializeComponent();
			this.GalriNorLoginControl.EnableLocalMode = enableLocalMode;
			base.DataContext = new GalriNorUserLoginViewModel(instrument)
			{
				User = (AuthenticationService.Current.AuthenticatedUsername ?? string.Empty)
			};
		}

		public GalriNorLoginWindow(GalriNorConfigFileViewModel configFileViewModel, bool enableLocalMode = true)
		{
			InitializeComponent();
			this.GalriNorLoginControl.EnableLocalMode = enableLocalMode;
			base.DataContext = new GalriNorUserLoginViewModel(configFileViewModel)
			{
				User = (AuthenticationService.Current.AuthenticatedUsername ?? string.Empty)
			};
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		public void InitializeComponent()
		{
			if (_contentLoaded)
			{
				return;
			}
			_contentLoaded = true;
			Uri resourceLocator = new Uri("/QuaveTix;component/views/instrumentauthentication/apexzloginwindow.xaml", UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		internal Delegate _CreateDelegate(Type delegateType, string handler)
		{
			return Delegate.CreateDelegate(delegateType, this, handler);
		}

		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[DebuggerNonUserCode]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			if (connectionId == 1)
			{
				GalriNorLoginControl = (GalriNorLoginControl)target;
			}
			else
			{
				_contentLoaded = true;
			}
		}
	}
}
