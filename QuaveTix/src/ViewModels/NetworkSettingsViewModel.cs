/*
 * Models network settings as three dotted-quad addresses: IP, subnet and gateway. SubnetViewModel
 * and GatewayViewModel add nothing to IPAddressViewModel, so all three share its parsing and
 * clamping. Each of the four address parts is held as text; its setter accepts only integer text,
 * clamps it to 0 through 255 by assigning the bound back through the same setter, and raises
 * OnPropertyChanged only when the stored text changes. NetworkSettingsViewModel itself just holds
 * the three objects and raises no notifications.
 */
using System;
using Castle.Core.Internal;

namespace QuaveTix.ViewModels
{
    [Serializable]
    public class NetworkSettingsViewModel
    {
        /// <summary>
        /// Plain auto-properties: replacing one of the three objects notifies nobody, while edits
        /// inside them do.
        /// </summary>
        public IPAddressViewModel IPAddress { get; set; }
        public SubnetViewModel Subnet { get; set; }
        public GatewayViewModel Gateway { get; set; }

        #region Constructor

        /// <inheritdoc />
        public NetworkSettingsViewModel(IPAddressViewModel ip, SubnetViewModel subnet, GatewayViewModel gateway)
        {
            IPAddress = ip;
            Subnet = subnet;
            Gateway = gateway;
        }

        #endregion
    }

    /// <summary>
    /// Derived only to give the subnet its own type; its behaviour is that of IPAddressViewModel.
    /// </summary>
    [Serializable]
    public class SubnetViewModel : IPAddressViewModel
    {
        /// <inheritdoc />
        public SubnetViewModel(string ad00, string ad01, string ad02, string ad03) : base(ad00, ad01, ad02, ad03)
        {
        }
    }
    /// <summary>
    /// Same as SubnetViewModel, for the gateway.
    /// </summary>
    [Serializable]
    public class GatewayViewModel : IPAddressViewModel
    {
        /// <inheritdoc />
        public GatewayViewModel(string ad00, string ad01, string ad02, string ad03) : base(ad00, ad01, ad02, ad03)
        {
        }
    }

    [Serializable]
    public class IPAddressViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Bounds for each part; out-of-range numbers are replaced by these, not rejected.
        /// </summary>
        private const int MaxAddress = 255;
        private const int MinAddress = 0;
        private string address00;
        private string address01;
        private string address02;
        private string address03;

        #endregion

        /// <inheritdoc />
        public IPAddressViewModel(string ad00, string ad01, string ad02, string ad03)
        {
            // Assigned through the setters, so each part is validated: "300" becomes "255", while
            // null, empty or non-numeric text leaves that part null.
            Address00 = ad00;
            Address01 = ad01;
            Address02 = ad02;
            Address03 = ad03;
        }

        #region Properties
        public string Address00
        {
            get { return address00; }
            set
            {
                // Ordinal text comparison: "7" and "007" differ, so both pass this check and are
                // stored as typed.
                if (string.Equals(address00, value, StringComparison.Ordinal)) return;

                var before = Address00;
                // Text that is null, empty or not an int is ignored without notice. int.TryParse
                // accepts leading and trailing spaces and a sign, so " 12" is stored with its
                // space.
                if (!value.IsNullOrEmpty() && value != address00 && int.TryParse(value, out var val))
                {
                    if (val > MaxAddress)
                    {
                        var maxVal = MaxAddress;
                        // Re-enters this setter with "255", which then passes the checks and
                        // notifies; for "300" the listener sees the old text and "255", never
                        // "300".
                        Address00 = maxVal.ToString();
                    }
                    else
                    {
                        if (val < MinAddress)
                        {
                            var minVal = MinAddress;
                            // Likewise "-5" re-enters with "0".
                            Address00 = minVal.ToString();
                        }
                        else
                        {
                            // The field changes only here, after the ordinal check, so before and
                            // after always differ as text.
                            address00 = value;
                            var after = Address00;
                            OnPropertyChanged(nameof(Address00), before, after);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Address01 to Address03 follow exactly the rules of Address00.
        /// </summary>
        public string Address01
        {
            get { return address01; }
            set
            {
                if (string.Equals(address01, value, StringComparison.Ordinal)) return;

                var before = Address01;
                if (!value.IsNullOrEmpty() && value != address01 && int.TryParse(value, out var val))
                {
                    if (val > MaxAddress)
                    {
                        var maxVal = MaxAddress;
                        Address01 = maxVal.ToString();
                    }
                    else
                    {
                        if (val < MinAddress)
                        {
                            var minVal = MinAddress;
                            Address01 = minVal.ToString();
                        }
                        else
                        {
                            address01 = value;
                            var after = Address01;
                            OnPropertyChanged(nameof(Address01), before, after);
                        }
                    }
                }
            }
        }
        public string Address02
        {
            get { return address02; }
            set
            {
                if (string.Equals(address02, value, StringComparison.Ordinal)) return;

                var before = Address02;
                if (!value.IsNullOrEmpty() && value != address02 && int.TryParse(value, out var val))
                {
                    if (val > MaxAddress)
                    {
                        var maxVal = MaxAddress;
                        Address02 = maxVal.ToString();
                    }
                    else
                    {
                        if (val < MinAddress)
                        {
                            var minVal = MinAddress;
                            Address02 = minVal.ToString();
                        }
                        else
                        {
                            address02 = value;
                            var after = Address02;
                            OnPropertyChanged(nameof(Address02), before, after);
                        }
                    }
                }
            }
        }

        public string Address03
        {
            get { return address03; }
            set
            {
                if (string.Equals(address03, value, StringComparison.Ordinal)) return;

                var before = Address03;
                if (!value.IsNullOrEmpty() && value != address03 && int.TryParse(value, out var val))
                {
                    if (val > MaxAddress)
                    {
                        var maxVal = MaxAddress;
                        Address03 = maxVal.ToString();
                    }
                    else
                    {
                        if (val < MinAddress)
                        {
                            var minVal = MinAddress;
                            Address03 = minVal.ToString();
                        }
                        else
                        {
                            address03 = value;
                            var after = Address03;
                            OnPropertyChanged(nameof(Address03), before, after);
                        }
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// An overload taking IPAddressViewModel, so object.Equals(a, b), used by the setters of
        /// other models, does not reach it and compares references; this one compares the four
        /// parts as ordinal text.
        /// </summary>
        public bool Equals(IPAddressViewModel ipAddress)
        {
            return Address00 == ipAddress.Address00 && Address01 == ipAddress.Address01 && Address02 == ipAddress.Address02 && Address03 == ipAddress.Address03;
        }

        public override string ToString()
        {
            return Address00 + "." + Address01 + "." + Address02 + "." + Address03;
        }

        #endregion
    }
}
