namespace QuaveTix
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// The audit log's PDF export: one row per audit entry of the DataSource, with the columns of the
    /// audit log grid (Identifier, Description, User, Created On, Comment).
    /// </summary>
    public class AuditTrailReport : Telerik.Reporting.Report
    {
        private static readonly (string header, string field, double width)[] ReportColumns =
        {
            ("Identifier", "Identifier", 1.5),
            ("Description", "Description", 3.0),
            ("User", "User", 1.0),
            ("Created On", "CreatedOn", 1.5),
            ("Comment", "Comment", 2.0),
        };

        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.DetailSection detail;

        public AuditTrailReport()
        {
            InitializeComponent();
            // As the other reports: the default font lacks the Japanese characters.
            this.Style.Font.Name = "Arial Unicode MS";
        }

        private void InitializeComponent()
        {
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.detail = new Telerik.Reporting.DetailSection();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            var left = Unit.Zero;
            foreach (var (header, field, width) in ReportColumns)
            {
                this.pageHeaderSection1.Items.Add(new Telerik.Reporting.TextBox
                {
                    Name = field + "Header",
                    Location = new PointU(left, Unit.Zero),
                    Size = new SizeU(Unit.Inch(width), Unit.Inch(0.3D)),
                    Style = { Font = { Bold = true } },
                    Value = header,
                });
                this.detail.Items.Add(new Telerik.Reporting.TextBox
                {
                    Name = field,
                    Location = new PointU(left, Unit.Zero),
                    Size = new SizeU(Unit.Inch(width), Unit.Inch(0.2D)),
                    CanGrow = true,
                    Value = "= Fields." + field,
                });
                left += Unit.Inch(width);
            }
            this.pageHeaderSection1.Height = Unit.Inch(0.3D);
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            this.detail.Height = Unit.Inch(0.2D);
            this.detail.Name = "detail";
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.pageHeaderSection1,
            this.detail});
            this.Name = "AuditTrailReport";
            this.PageSettings.Landscape = true;
            this.PageSettings.Margins = new MarginsU(Unit.Inch(0.5D), Unit.Inch(0.5D), Unit.Inch(0.5D), Unit.Inch(0.5D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Letter;
            this.Width = left;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
