/*
 * Main panel shell for the audit log view: it registers itself with the base panel under the
 * AuditLog type and offers a helper that raises PropertyChanged for a given property name.
 */
using System.ComponentModel;
using QuaveTix.Controls.MainPanel;
using QuaveTix.ViewModels;

namespace QuaveTix.Views.AuditLog
{
    /// <summary>
    /// Interaction logic for AuditLogPanel.xaml
    /// </summary>
    public partial class AuditLogPanel : LorledorMainPanel, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public AuditLogPanel() : base(MainPanelType.AuditLog)
        {
            InitializeComponent();
        }

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
