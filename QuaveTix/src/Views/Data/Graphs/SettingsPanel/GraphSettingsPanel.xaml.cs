/*
 * Code-behind for a graph settings panel. It exposes CopyDatesCommand as a dependency property so
 * that a command can be bound to it from outside.
 */
#region Using Directives

using System.Windows;
using System.Windows.Input;

#endregion

namespace QuaveTix.Views.Data.Graphs.SettingsPanel
{
    public partial class GraphSettingsPanel
    {
        #region DependencyProperties

        public ICommand CopyDatesCommand
        {
            get => (ICommand)GetValue(CopyDatesCommandProperty);
            set => SetValue(CopyDatesCommandProperty, value);
        }

        /// <summary>
        /// The default value is null, so the command does nothing until a command is bound to it.
        /// </summary>
        public static readonly DependencyProperty CopyDatesCommandProperty = DependencyProperty.Register(nameof(CopyDatesCommand), typeof(ICommand), typeof(GraphSettingsPanel), new PropertyMetadata(null));

        #endregion

        #region Constructors

        public GraphSettingsPanel()
        {
            InitializeComponent();
        }

        #endregion
    }
}
