// Stand-in for Telerik's WPF report viewer, as QuaveTix's DDTP report view uses it: it keeps the report
// source to show. Rendering and drawing the report are not rebuilt.
using System.Windows.Controls;
using Telerik.Reporting;

namespace Telerik.ReportViewer.Wpf
{
    public class ReportViewer : Control
    {
        public ReportSource ReportSource { get; set; }

        /// <summary>Not rebuilt: renders and shows ReportSource; here it leaves the viewer as it is.</summary>
        public void RefreshReport()
        {
        }
    }
}
