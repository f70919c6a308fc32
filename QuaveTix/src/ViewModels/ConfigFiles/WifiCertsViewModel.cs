/*
 * Presents an instrument's Wi-Fi certificates for binding and keeps that list in step with the
 * instrument. Init loads the certificates once. AddWifiCert and DeleteWifiCert send the change to
 * the instrument, and only when it returns a certificate do they record an audit entry in the
 * config database and update the local list. Add and Delete use WifiCerts directly, so they expect
 * Init to have returned true first. Property setters capture derived values before and after each
 * change and pass both pairs to OnPropertyChanged, which hands them to a shared interceptor
 * together with a callback that raises PropertyChanged.
 */
using BrivaTia.v250;
using BrivaTia.v250.Concretes;
using Database.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using QuaveTix.Authentication;
using QuaveTix.Helpers;
using System;
using System.Windows;
using BrivaTia.Communication;
using BrivaTia.Communication.AutoDiscovery;

namespace QuaveTix.ViewModels.ConfigFiles
{
  public class WifiCertsViewModel : INotifyPropertyChanged
    {
        private readonly IGalriNorInstrumentWithWifiCerts instrument;
        private WifiCert selectedCert;
        private ObservableCollection<WifiCert> wifiCerts;

        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// A certificate whose inUse is null counts as not in use, so only an explicit true blocks
        /// deletion.
        /// </summary>
        public bool CanDeleteCert => SelectedCert != null && (SelectedCert.inUse == null || !SelectedCert.inUse.Value);

        /// <summary>
        /// Stays false when Init gets null from the instrument, but an empty list still counts as
        /// initialized.
        /// </summary>
        public bool IsInitialized => WifiCerts != null;

        public WifiCert SelectedCert
        {
            get { return selectedCert; }
            set
            {
                // Reassigning an equal certificate returns early and raises no notifications.
                if (object.Equals(this.selectedCert, value))
                    return;
                // CanDeleteCert depends on SelectedCert, so it is read before and after the
                // assignment. For example, moving from an unused certificate to one with inUse
                // true reports CanDeleteCert changing from true to false.
                object oldCanDeleteCert;
                object oldSelectedCert = SelectedCert;
                oldCanDeleteCert = CanDeleteCert;
                this.selectedCert = value;
                object newCanDeleteCert;
                newCanDeleteCert = CanDeleteCert;
                OnPropertyChanged(nameof(CanDeleteCert), oldCanDeleteCert, newCanDeleteCert);
                object newSelectedCert = SelectedCert;
                OnPropertyChanged(nameof(SelectedCert), oldSelectedCert, newSelectedCert);
            }
        }

        public WifiCertsViewModel(IGalriNorInstrumentWithWifiCerts wifiCertInstrument)
        {
            this.instrument = wifiCertInstrument;
        }

        /// <summary>
        /// Returns false and leaves WifiCerts null when the instrument returns null.
        /// </summary>
        public async Task<bool> Init()
        {
            // Set up a list of certs
            IList<WifiCert> certs = await instrument.GetWifiCerts(0, false);
            if (certs == null)
                return false;

            // An ObservableCollection is used so that later Add and Remove calls reach bound
            // views.
            WifiCerts = new ObservableCollection<WifiCert>(certs);
            return true;
        }

        public async Task<WifiCert> AddWifiCert(WifiCert newCert)
        {
            // Nothing is logged or added when the returned data is null, and the method then
            // returns null.
            WifiCert lorledorWifiCert = (await instrument.CreateWifiCert(newCert, 0, false)).data;
            if (lorledorWifiCert != null)
            {
                using (ConfigDbContext context = new ConfigDbContext())
                {
                    int? instrumentId = null;
                    // When there is no InstrumentInfo, instrumentId stays null and the audit entry
                    // is stored without an instrument id.
                    if (((IGalriNorInstrumentBase)instrument)?.InstrumentInfo != null)
                    {
                        Database.Model.Instrument dbInstrument = DatabaseHelper.Upsert(
                            instrument.InstrumentInfo, context, null);
                        // The upsert is saved before InstrumentId is read, so the audit entry
                        // refers to a stored instrument row.
                        context.SaveChanges();
                        instrumentId = dbInstrument.InstrumentId;
                    }

                    // The entry text fills a resource template with the name that was submitted,
                    // not the name the instrument returned.
                    DatabaseHelper.Record(new AuditLog
                    {
                        InstrumentId = instrumentId,
                        Identifier = string.Format(Application.Current.TryFindResource("AuditLog_Wi_Fi_Cert_Added") as string, newCert.name),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, context);
                    context.SaveChanges();
                }

                // Treats a missing inUse flag on the returned certificate as not in use, which
                // matches how CanDeleteCert reads null.
                if (lorledorWifiCert.inUse == null)
                    lorledorWifiCert.inUse = false;

                // The instance returned by the instrument is added, not the newCert argument. A
                // null WifiCerts here, when Init has not succeeded, throws.
                WifiCerts.Add(lorledorWifiCert);
                return lorledorWifiCert;
            }

            return null;
        }

        public async Task<WifiCert> DeleteWifiCert(WifiCert selectedCert)
        {
            // The audit record and the list removal below happen only when the instrument returns
            // a certificate.
            WifiCert lorledorWifiCert = (await instrument.DeleteWifiCert(selectedCert, 0, false)).data;
            if (lorledorWifiCert != null)
            {
                using (ConfigDbContext context = new ConfigDbContext())
                {
                    int? instrumentId = null;
                    if (((IGalriNorInstrumentBase)instrument)?.InstrumentInfo != null)
                    {
                        Database.Model.Instrument dbInstrument = DatabaseHelper.Upsert(
                            instrument.InstrumentInfo, context, null);
                        context.SaveChanges();
                        instrumentId = dbInstrument.InstrumentId;
                    }

                    // Unlike the add path, the name here comes from the certificate the instrument
                    // returned.
                    DatabaseHelper.Record(new AuditLog
                    {
                        InstrumentId = instrumentId,
                        Identifier = string.Format(Application.Current.TryFindResource("AuditLog_Wi_Fi_Cert_Removed") as string, lorledorWifiCert.name),
                        Username = AuthenticationService.Current.AuthenticatedUsername,
                        CreatedOn = DateTime.UtcNow
                    }, context);
                    context.SaveChanges();
                }

                // Removes the argument rather than the returned certificate, so the removal
                // matches by that instance's Equals. SelectedCert is not cleared here.
                WifiCerts.Remove(selectedCert);
                return lorledorWifiCert;
            }

            return null;
        }

        public ObservableCollection<WifiCert> WifiCerts
        {
            get { return wifiCerts; }
            // Only Init assigns the list, so IsInitialized moves from false to true at most
            // through that call.
            private set
            {
                if (object.Equals(this.wifiCerts, value))
                    return;
                object oldIsInitialized;
                object oldWifiCerts = WifiCerts;
                oldIsInitialized = IsInitialized;
                this.wifiCerts = value;
                object newIsInitialized;
                newIsInitialized = IsInitialized;
                OnPropertyChanged(nameof(IsInitialized), oldIsInitialized, newIsInitialized);
                object newWifiCerts = WifiCerts;
                OnPropertyChanged(nameof(WifiCerts), oldWifiCerts, newWifiCerts);
            }
        }

        /// <summary>
        /// Each subscribe and unsubscribe builds a new delegate and swaps it in with
        /// CompareExchange. The swap is retried if another thread changed the field in between, so
        /// concurrent changes are not lost.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = handler;
                    PropertyChangedEventHandler value1 = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, value1, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                PropertyChangedEventHandler handler = this.propertyChanged;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = handler;
                    PropertyChangedEventHandler value1 = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this.propertyChanged, value1, comparand);
                }
                while (handler != comparand);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged">PropertyChanged</see> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread cannot
            // turn it null between the check and the call.
            PropertyChangedEventHandler handler = this.propertyChanged;
            if (handler == null)
                return;
            handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Called when the value of a property has changed.
        /// </summary>
        /// <param name="propertyName">The name of the property whose value has changed.</param>
        /// <param name="before">The old value of the property.</param>
        /// <param name="after">The new value of the property.</param>
        protected void OnPropertyChanged(string propertyName, object before, object after)
        {
            // The callback captures propertyName. The interceptor also receives the before and
            // after values and can choose whether to invoke it.
            Action onPropertyChanged = () => this.RaisePropertyChanged(propertyName);

            // Intercept all property changes
            PropertyChangedNotificationInterceptor.Intercept(this, onPropertyChanged, propertyName, before, after);
        }
    }
}
