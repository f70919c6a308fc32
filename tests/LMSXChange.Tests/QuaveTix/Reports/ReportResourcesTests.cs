using QuaveTix;
using Xunit;

namespace LMSXChange.Tests.QuaveTix.Reports
{
    /// <summary>
    /// A report's InitializeComponent reads its logo through ComponentResourceManager(typeof(report)),
    /// so the report's resources must be embedded under its class name.
    /// </summary>
    public class ReportResourcesTests
    {
        [Fact]
        public void ComplianceReportFindsItsResourcesWhenBuilt()
        {
            Assert.Null(Record.Exception(() => new ComplianceReport()));
        }
    }
}
