namespace QuaveTix.Reports
{
    using System.Windows;
    using Telerik.Reporting;

    /// <summary>
    /// The compliance report's instruments subreport: one row per Database.Model.Instrument of the
    /// DataSource (model, serial number, flow rate).
    /// </summary>
    public class InstrumentsReport : Telerik.Reporting.Report
    {
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox ModelNameHeader;
        private Telerik.Reporting.TextBox SerialNumberHeader;
        private Telerik.Reporting.TextBox FlowRateHeader;
        private Telerik.Reporting.TextBox ModelName;
        private Telerik.Reporting.TextBox SerialNumber;
        private Telerik.Reporting.TextBox FlowRate;

        public InstrumentsReport()
        {
            InitializeComponent();
            this.ModelNameHeader.Value = (string)Application.Current?.TryFindResource("Label_Model");
            this.SerialNumberHeader.Value = (string)Application.Current?.TryFindResource("Label_Serial_Number");
            this.FlowRateHeader.Value = (string)Application.Current?.TryFindResource("Label_Flow_Rate");
        }

        private void InitializeComponent()
        {
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.detail = new Telerik.Reporting.DetailSection();
            this.ModelNameHeader = new Telerik.Reporting.TextBox();
            this.SerialNumberHeader = new Telerik.Reporting.TextBox();
            this.FlowRateHeader = new Telerik.Reporting.TextBox();
            this.ModelName = new Telerik.Reporting.TextBox();
            this.SerialNumber = new Telerik.Reporting.TextBox();
            this.FlowRate = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.2D);
            this.pageHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.ModelNameHeader,
            this.SerialNumberHeader,
            this.FlowRateHeader});
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(0.2D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.ModelName,
            this.SerialNumber,
            this.FlowRate});
            this.detail.Name = "detail";
            this.ModelNameHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.ModelNameHeader.Name = "ModelNameHeader";
            this.ModelNameHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModelNameHeader.Style.Font.Bold = true;
            this.SerialNumberHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.SerialNumberHeader.Name = "SerialNumberHeader";
            this.SerialNumberHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SerialNumberHeader.Style.Font.Bold = true;
            this.FlowRateHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.FlowRateHeader.Name = "FlowRateHeader";
            this.FlowRateHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.FlowRateHeader.Style.Font.Bold = true;
            this.ModelName.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.ModelName.Name = "ModelName";
            this.ModelName.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.ModelName.Value = "= ModelName";
            this.SerialNumber.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.SerialNumber.Name = "SerialNumber";
            this.SerialNumber.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.SerialNumber.Value = "= SerialNumber";
            this.FlowRate.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.FlowRate.Name = "FlowRate";
            this.FlowRate.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.FlowRate.Value = "= FlowRate + ' ' + FlowRateUnits";
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderSection1,
            this.detail});
            this.Name = "InstrumentsReport";
            this.Width = Telerik.Reporting.Drawing.Unit.Inch(6D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
