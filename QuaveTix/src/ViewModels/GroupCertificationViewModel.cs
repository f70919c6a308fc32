/*
 * Pairs one certification view model with one group view model, exposing both through read-only
 * properties set once in the constructor, with property-change notification added by the
 * attribute.
 */
using QuaveTix.ViewModels.Groups;
using PropertyChanged;

namespace QuaveTix.ViewModels
{
    [AddINotifyPropertyChangedInterface]
    public class GroupCertificationViewModel
    {
        public CertificationViewModel CertificationViewModel { get; }
        public GroupViewModel GroupViewModel { get; }

        public GroupCertificationViewModel(CertificationViewModel certificationViewModel, GroupViewModel groupViewModel)
        {
            this.CertificationViewModel = certificationViewModel;
            this.GroupViewModel = groupViewModel;
        }
    }
}
