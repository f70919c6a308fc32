namespace QuaveTix {
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;


    /// <summary>
    /// Summary description for ComplianceReport.
    /// </summary>
    public partial class ComplianceReport : Telerik.Reporting.Report {
        /// <summary>
        /// Builds the layout through InitializeComponent; every item and section used by the report
        /// is created and placed there.
        /// </summary>
        public ComplianceReport() {
            //
            // Required for telerik Reporting designer support
            //
            this.InitializeComponent();
        }

        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComplianceReport));
            Telerik.Reporting.Drawing.FormattingRule formattingRule1 = new Telerik.Reporting.Drawing.FormattingRule();
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.groupFooterSection = new Telerik.Reporting.GroupFooterSection();
            this.MinSampleVolume = new Telerik.Reporting.TextBox();
            this.ColumnHeaderMinSampleVolumeLimit = new Telerik.Reporting.TextBox();
            this.TargetConcentrationLimit = new Telerik.Reporting.TextBox();
            this.Classification = new Telerik.Reporting.TextBox();
            this.ColumnHeaderTargetConcentrationLimit = new Telerik.Reporting.TextBox();
            this.ColumnHeaderClassification = new Telerik.Reporting.TextBox();
            this.Errors = new Telerik.Reporting.TextBox();
            this.ColumnHeaderMean = new Telerik.Reporting.TextBox();
            this.ColumnHeaderMinimum = new Telerik.Reporting.TextBox();
            this.ColumnHeaderMaximum = new Telerik.Reporting.TextBox();
            this.ColumnHeaderStandardDeviation = new Telerik.Reporting.TextBox();
            this.ColumnHeaderStandardError = new Telerik.Reporting.TextBox();
            this.ColumnHeader95UCL = new Telerik.Reporting.TextBox();
            this.Mean = new Telerik.Reporting.TextBox();
            this.Minimum = new Telerik.Reporting.TextBox();
            this.Maximum = new Telerik.Reporting.TextBox();
            this.StandardDeviation = new Telerik.Reporting.TextBox();
            this.StandardError = new Telerik.Reporting.TextBox();
            this.Samples95UCL = new Telerik.Reporting.TextBox();
            this.groupHeaderSection = new Telerik.Reporting.GroupHeaderSection();
            this.ColumnHeaderChannelLabel = new Telerik.Reporting.TextBox();
            this.ColumnHeaderLocation = new Telerik.Reporting.TextBox();
            this.ColumnHeaderSamples = new Telerik.Reporting.TextBox();
            this.ColumnHeaderSampledVol = new Telerik.Reporting.TextBox();
            this.ColumnHeaderSampleAvg = new Telerik.Reporting.TextBox();
            this.ColumnHeaderAverageNormalized = new Telerik.Reporting.TextBox();
            this.ColumnHeaderStatus = new Telerik.Reporting.TextBox();
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.ReportStatusLabel = new Telerik.Reporting.TextBox();
            this.CertificationStatus = new Telerik.Reporting.TextBox();
            this.ReportDateLabel = new Telerik.Reporting.TextBox();
            this.ReportDateValue = new Telerik.Reporting.TextBox();
            this.ReportPageLabel = new Telerik.Reporting.TextBox();
            this.ReportPageValue = new Telerik.Reporting.TextBox();
            this.pictureBoxLogo = new Telerik.Reporting.PictureBox();
            this.ReportNameLabel = new Telerik.Reporting.TextBox();
            this.ReportName = new Telerik.Reporting.TextBox();
            this.detail = new Telerik.Reporting.DetailSection();
            this.LocationName = new Telerik.Reporting.TextBox();
            this.SampleCount = new Telerik.Reporting.TextBox();
            this.SampleVolume = new Telerik.Reporting.TextBox();
            this.SampleAverage = new Telerik.Reporting.TextBox();
            this.AverageConcentration = new Telerik.Reporting.TextBox();
            this.PassFail = new Telerik.Reporting.TextBox();
            this.ColumnHeaderCleanroom = new Telerik.Reporting.TextBox();
            this.ColumnHeaderCertification = new Telerik.Reporting.TextBox();
            this.CreatedByLabel = new Telerik.Reporting.TextBox();
            this.SampleDataStartLabel = new Telerik.Reporting.TextBox();
            this.SampleDataEnd = new Telerik.Reporting.TextBox();
            this.CreatedBy = new Telerik.Reporting.TextBox();
            this.ClassOrGrade = new Telerik.Reporting.TextBox();
            this.ClassOrGradeLabel = new Telerik.Reporting.TextBox();
            this.CertificationType = new Telerik.Reporting.TextBox();
            this.CertificationLabel = new Telerik.Reporting.TextBox();
            this.FloorAreaLabel = new Telerik.Reporting.TextBox();
            this.StateLabel = new Telerik.Reporting.TextBox();
            this.AirFlowLabel = new Telerik.Reporting.TextBox();
            this.FloorArea = new Telerik.Reporting.TextBox();
            this.AirFlow = new Telerik.Reporting.TextBox();
            this.State = new Telerik.Reporting.TextBox();
            this.reportHeaderSection1 = new Telerik.Reporting.ReportHeaderSection();
            this.ColumnHeaderInstruments = new Telerik.Reporting.TextBox();
            this.SampleDataStart = new Telerik.Reporting.TextBox();
            this.SampleDataEndLabel = new Telerik.Reporting.TextBox();
            this.ColumnHeaderSampleData = new Telerik.Reporting.TextBox();
            this.SubReportInstruments = new Telerik.Reporting.SubReport();
            this.reportFooterSection1 = new Telerik.Reporting.ReportFooterSection();
            this.textBoxSignatureX = new Telerik.Reporting.TextBox();
            this.textBoxSignatureLine = new Telerik.Reporting.TextBox();
            this.GlobalError = new Telerik.Reporting.TextBox();
            this.Label_Global_Error = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // groupFooterSection
            // 
            this.groupFooterSection.Height = Telerik.Reporting.Drawing.Unit.Inch(1.351D);
            this.groupFooterSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.MinSampleVolume,
            this.ColumnHeaderMinSampleVolumeLimit,
            this.TargetConcentrationLimit,
            this.Classification,
            this.ColumnHeaderTargetConcentrationLimit,
            this.ColumnHeaderClassification,
            this.Errors,
            this.ColumnHeaderMean,
            this.ColumnHeaderMinimum,
            this.ColumnHeaderMaximum,
            this.ColumnHeaderStandardDeviation,
            this.ColumnHeaderStandardError,
            this.ColumnHeader95UCL,
            this.Mean,
            this.Minimum,
            this.Maximum,
            this.StandardDeviation,
            this.StandardError,
            this.Samples95UCL});
            this.groupFooterSection.Name = "groupFooterSection";
            this.groupFooterSection.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // MinSampleVolume
            // 
            this.MinSampleVolume.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(0.900000035762787D));
            this.MinSampleVolume.Name = "MinSampleVolume";
            this.MinSampleVolume.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.499D), Telerik.Reporting.Drawing.Unit.Inch(0.151D));
            this.MinSampleVolume.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.MinSampleVolume.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.MinSampleVolume.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.MinSampleVolume.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.MinSampleVolume.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.MinSampleVolume.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.MinSampleVolume.Value = "= MinSampleVolumeLimit";
            // 
            // ColumnHeaderMinSampleVolumeLimit
            // 
            this.ColumnHeaderMinSampleVolumeLimit.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.5D), Telerik.Reporting.Drawing.Unit.Inch(0.900000035762787D));
            this.ColumnHeaderMinSampleVolumeLimit.Name = "ColumnHeaderMinSampleVolumeLimit";
            this.ColumnHeaderMinSampleVolumeLimit.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.001D), Telerik.Reporting.Drawing.Unit.Inch(0.151D));
            this.ColumnHeaderMinSampleVolumeLimit.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderMinSampleVolumeLimit.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderMinSampleVolumeLimit.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderMinSampleVolumeLimit.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderMinSampleVolumeLimit.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderMinSampleVolumeLimit.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderMinSampleVolumeLimit.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderMinSampleVolumeLimit.Value = "Label_Min_Sample_Volume_Limit";
            // 
            // TargetConcentrationLimit
            // 
            this.TargetConcentrationLimit.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(1.0509999990463257D));
            this.TargetConcentrationLimit.Name = "TargetConcentrationLimit";
            this.TargetConcentrationLimit.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.499D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.TargetConcentrationLimit.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.TargetConcentrationLimit.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.TargetConcentrationLimit.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.TargetConcentrationLimit.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.TargetConcentrationLimit.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.TargetConcentrationLimit.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.TargetConcentrationLimit.Value = "= TargetConcentrationLimit";
            // 
            // Classification
            // 
            this.Classification.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(1.2009999752044678D));
            this.Classification.Name = "Classification";
            this.Classification.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.499D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.Classification.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.Classification.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Classification.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Classification.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Classification.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.Classification.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.Classification.Value = "";
            this.Classification.ItemDataBound += new System.EventHandler(this.PassFail_ItemDataBound);
            // 
            // ColumnHeaderTargetConcentrationLimit
            // 
            this.ColumnHeaderTargetConcentrationLimit.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.5D), Telerik.Reporting.Drawing.Unit.Inch(1.0509999990463257D));
            this.ColumnHeaderTargetConcentrationLimit.Name = "ColumnHeaderTargetConcentrationLimit";
            this.ColumnHeaderTargetConcentrationLimit.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.001D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.ColumnHeaderTargetConcentrationLimit.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderTargetConcentrationLimit.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderTargetConcentrationLimit.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderTargetConcentrationLimit.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderTargetConcentrationLimit.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderTargetConcentrationLimit.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderTargetConcentrationLimit.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderTargetConcentrationLimit.Value = "Label_Target_Concentration_Limit";
            // 
            // ColumnHeaderClassification
            // 
            this.ColumnHeaderClassification.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.5D), Telerik.Reporting.Drawing.Unit.Inch(1.2009999752044678D));
            this.ColumnHeaderClassification.Name = "ColumnHeaderClassification";
            this.ColumnHeaderClassification.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.001D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.ColumnHeaderClassification.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderClassification.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderClassification.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderClassification.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderClassification.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderClassification.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderClassification.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderClassification.Value = "Label_Classification";
            // 
            // Errors
            // 
            this.Errors.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.Errors.Name = "Errors";
            this.Errors.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.7999999523162842D), Telerik.Reporting.Drawing.Unit.Inch(1.350999951362610D));
            this.Errors.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.Errors.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.Errors.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Top;
            this.Errors.Value = "= ConcatenateComplianceErrors(CertificationFailures, DataFailures, Samples95Ucl)" +
    "";
            // 
            // ColumnHeaderMean
            // 
            this.ColumnHeaderMean.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.500D), Telerik.Reporting.Drawing.Unit.Inch(0.00D));
            this.ColumnHeaderMean.Name = "ColumnHeaderMean";
            this.ColumnHeaderMean.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.00D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.ColumnHeaderMean.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderMean.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderMean.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderMean.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderMean.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderMean.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderMean.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderMean.Value = "Label_Mean";
            // 
            // ColumnHeaderMinimum
            // 
            this.ColumnHeaderMinimum.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.500D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.ColumnHeaderMinimum.Name = "ColumnHeaderMinimum";
            this.ColumnHeaderMinimum.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.00D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.ColumnHeaderMinimum.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderMinimum.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderMinimum.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderMinimum.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderMinimum.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderMinimum.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderMinimum.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderMinimum.Value = "Label_Minimum";
            // 
            // ColumnHeaderMaximum
            // 
            this.ColumnHeaderMaximum.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.500D), Telerik.Reporting.Drawing.Unit.Inch(0.30D));
            this.ColumnHeaderMaximum.Name = "ColumnHeaderMaximum";
            this.ColumnHeaderMaximum.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.00D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.ColumnHeaderMaximum.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderMaximum.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderMaximum.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderMaximum.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderMaximum.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderMaximum.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderMaximum.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderMaximum.Value = "Label_Maximum";
            // 
            // ColumnHeaderStandardDeviation
            // 
            this.ColumnHeaderStandardDeviation.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.500D), Telerik.Reporting.Drawing.Unit.Inch(0.45D));
            this.ColumnHeaderStandardDeviation.Name = "ColumnHeaderStandardDeviation";
            this.ColumnHeaderStandardDeviation.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.00D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.ColumnHeaderStandardDeviation.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderStandardDeviation.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderStandardDeviation.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderStandardDeviation.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderStandardDeviation.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderStandardDeviation.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderStandardDeviation.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderStandardDeviation.Value = "Label_Standard_Deviation";
            // 
            // ColumnHeaderStandardError
            // 
            this.ColumnHeaderStandardError.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.500D), Telerik.Reporting.Drawing.Unit.Inch(0.60D));
            this.ColumnHeaderStandardError.Name = "ColumnHeaderStandardError";
            this.ColumnHeaderStandardError.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.00D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.ColumnHeaderStandardError.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderStandardError.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderStandardError.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderStandardError.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderStandardError.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderStandardError.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderStandardError.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderStandardError.Value = "Label_Standard_Error";
            // 
            // ColumnHeader95UCL
            // 
            this.ColumnHeader95UCL.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.500D), Telerik.Reporting.Drawing.Unit.Inch(0.750D));
            this.ColumnHeader95UCL.Name = "ColumnHeader95UCL";
            this.ColumnHeader95UCL.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.00D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.ColumnHeader95UCL.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeader95UCL.Style.Color = System.Drawing.Color.White;
            this.ColumnHeader95UCL.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeader95UCL.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeader95UCL.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeader95UCL.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeader95UCL.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeader95UCL.Value = "Label_95_UCL";
            // 
            // Mean
            // 
            this.Mean.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(0.00D));
            this.Mean.Name = "Mean";
            this.Mean.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.50D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.Mean.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.Mean.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Mean.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Mean.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Mean.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.Mean.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.Mean.Value = "";
            // 
            // Minimum
            // 
            this.Minimum.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.Minimum.Name = "Minimum";
            this.Minimum.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.50D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.Minimum.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.Minimum.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Minimum.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Minimum.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Minimum.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.Minimum.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.Minimum.Value = "";
            // 
            // Maximum
            // 
            this.Maximum.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(0.30D));
            this.Maximum.Name = "Maximum";
            this.Maximum.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.50D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.Maximum.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.Maximum.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Maximum.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Maximum.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Maximum.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.Maximum.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.Maximum.Value = "";
            // 
            // StandardDeviation
            // 
            this.StandardDeviation.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(0.45D));
            this.StandardDeviation.Name = "StandardDeviation";
            this.StandardDeviation.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.50D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.StandardDeviation.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.StandardDeviation.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StandardDeviation.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StandardDeviation.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StandardDeviation.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.StandardDeviation.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.StandardDeviation.Value = "";
            // 
            // StandardError
            // 
            this.StandardError.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(0.60D));
            this.StandardError.Name = "StandardError";
            this.StandardError.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.50D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.StandardError.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.StandardError.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StandardError.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StandardError.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StandardError.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.StandardError.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.StandardError.Value = "";
            // 
            // Samples95UCL
            // 
            this.Samples95UCL.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(0.750D));
            this.Samples95UCL.Name = "Samples95UCL";
            this.Samples95UCL.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.50D), Telerik.Reporting.Drawing.Unit.Inch(0.15D));
            this.Samples95UCL.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.Samples95UCL.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Samples95UCL.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Samples95UCL.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.Samples95UCL.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.Samples95UCL.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.Samples95UCL.Value = "";
            // 
            // groupHeaderSection
            // 
            this.groupHeaderSection.Height = Telerik.Reporting.Drawing.Unit.Inch(0.59199994802474976D);
            this.groupHeaderSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.ColumnHeaderChannelLabel,
            this.ColumnHeaderLocation,
            this.ColumnHeaderSamples,
            this.ColumnHeaderSampledVol,
            this.ColumnHeaderSampleAvg,
            this.ColumnHeaderAverageNormalized,
            this.ColumnHeaderStatus});
            this.groupHeaderSection.Name = "groupHeaderSection";
            this.groupHeaderSection.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Double;
            // 
            // ColumnHeaderChannelLabel
            // 
            this.ColumnHeaderChannelLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.00099999772571027279D), Telerik.Reporting.Drawing.Unit.Inch(0.19999998807907104D));
            this.ColumnHeaderChannelLabel.Name = "ColumnHeaderChannelLabel";
            this.ColumnHeaderChannelLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(7.9990000724792480D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.ColumnHeaderChannelLabel.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderChannelLabel.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderChannelLabel.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderChannelLabel.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderChannelLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.ColumnHeaderChannelLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderChannelLabel.Value = "= ChannelLabel";
            // 
            // ColumnHeaderLocation
            // 
            this.ColumnHeaderLocation.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.00099999772571027279D), Telerik.Reporting.Drawing.Unit.Inch(0.396D));
            this.ColumnHeaderLocation.Name = "ColumnHeaderLocation";
            this.ColumnHeaderLocation.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0990002155303955D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.ColumnHeaderLocation.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderLocation.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderLocation.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderLocation.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderLocation.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderLocation.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.ColumnHeaderLocation.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderLocation.Value = "Header_Location";
            // 
            // ColumnHeaderSamples
            // 
            this.ColumnHeaderSamples.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.0999999046325684D), Telerik.Reporting.Drawing.Unit.Inch(0.396D));
            this.ColumnHeaderSamples.Name = "ColumnHeaderSamples";
            this.ColumnHeaderSamples.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.70000004768371582D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.ColumnHeaderSamples.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderSamples.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderSamples.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderSamples.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderSamples.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderSamples.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.ColumnHeaderSamples.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderSamples.Value = "Header_Samples";
            // 
            // ColumnHeaderSampledVol
            // 
            this.ColumnHeaderSampledVol.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.7999999523162842D), Telerik.Reporting.Drawing.Unit.Inch(0.396D));
            this.ColumnHeaderSampledVol.Name = "ColumnHeaderSampledVol";
            this.ColumnHeaderSampledVol.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.3999999761581421D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.ColumnHeaderSampledVol.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderSampledVol.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderSampledVol.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderSampledVol.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderSampledVol.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderSampledVol.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.ColumnHeaderSampledVol.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderSampledVol.Value = "Label_Min_Sampled_Vol";
            // 
            // ColumnHeaderSampleAvg
            // 
            this.ColumnHeaderSampleAvg.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.1999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.396D));
            this.ColumnHeaderSampleAvg.Name = "ColumnHeaderSampleAvg";
            this.ColumnHeaderSampleAvg.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.0009999275207520D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.ColumnHeaderSampleAvg.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderSampleAvg.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderSampleAvg.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderSampleAvg.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderSampleAvg.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderSampleAvg.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.ColumnHeaderSampleAvg.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderSampleAvg.Value = "Label_Sample_Avg";
            // 
            // ColumnHeaderAverageNormalized
            // 
            this.ColumnHeaderAverageNormalized.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.2009999752044678D), Telerik.Reporting.Drawing.Unit.Inch(0.396D));
            this.ColumnHeaderAverageNormalized.Name = "ColumnHeaderAverageNormalized";
            this.ColumnHeaderAverageNormalized.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.99799996614456177D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.ColumnHeaderAverageNormalized.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderAverageNormalized.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderAverageNormalized.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderAverageNormalized.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderAverageNormalized.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderAverageNormalized.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.ColumnHeaderAverageNormalized.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderAverageNormalized.Value = "Label_Average";
            // 
            // ColumnHeaderStatus
            // 
            this.ColumnHeaderStatus.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(7.1989998817443848D), Telerik.Reporting.Drawing.Unit.Inch(0.396D));
            this.ColumnHeaderStatus.Name = "ColumnHeaderStatus";
            this.ColumnHeaderStatus.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.80100005865097046D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.ColumnHeaderStatus.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderStatus.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderStatus.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ColumnHeaderStatus.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderStatus.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderStatus.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.ColumnHeaderStatus.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderStatus.Value = "Label_Status";
            // 
            // pageHeaderSection1
            // 
            this.pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.60000002384185791D);
            this.pageHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.ReportStatusLabel,
            this.CertificationStatus,
            this.ReportDateLabel,
            this.ReportDateValue,
            this.ReportPageLabel,
            this.ReportPageValue,
            this.pictureBoxLogo,
            this.ReportNameLabel,
            this.ReportName});
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            // 
            // ReportStatusLabel
            // 
            this.ReportStatusLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.6010003089904785D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.ReportStatusLabel.Name = "ReportStatusLabel";
            this.ReportStatusLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.90000003576278687D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.ReportStatusLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportStatusLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ReportStatusLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportStatusLabel.Value = "Label_Status";
            // 
            // CertificationStatus
            // 
            this.CertificationStatus.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.CertificationStatus.Name = "CertificationStatus";
            this.CertificationStatus.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.50D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.CertificationStatus.Style.Font.Bold = true;
            this.CertificationStatus.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.CertificationStatus.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.CertificationStatus.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CertificationStatus.ItemDataBound += new System.EventHandler(this.PassFail_ItemDataBound);
            // 
            // ReportDateLabel
            // 
            this.ReportDateLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.179D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.ReportDateLabel.Name = "ReportDateLabel";
            this.ReportDateLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.92099994421005249D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.ReportDateLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportDateLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ReportDateLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportDateLabel.Value = "Label_Created_On";
            // 
            // ReportDateValue
            // 
            this.ReportDateValue.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.1000003814697266D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.ReportDateValue.Name = "ReportDateValue";
            this.ReportDateValue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.500999927520752D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.ReportDateValue.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportDateValue.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ReportDateValue.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportDateValue.Value = "";
            // 
            // ReportPageLabel
            // 
            this.ReportPageLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.6010003089904785D), Telerik.Reporting.Drawing.Unit.Inch(0.00D));
            this.ReportPageLabel.Name = "ReportPageLabel";
            this.ReportPageLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.90000003576278687D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.ReportPageLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportPageLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ReportPageLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportPageLabel.Value = "Label_Page_Count";
            // 
            // ReportPageValue
            // 
            this.ReportPageValue.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(0.00D));
            this.ReportPageValue.Name = "ReportPageValue";
            this.ReportPageValue.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.50D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.ReportPageValue.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportPageValue.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ReportPageValue.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportPageValue.Value = "=PageNumber + \' of \' + PageCount";
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.00099999772571027279D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.pictureBoxLogo.MimeType = "image/png";
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.59899997711182D), Telerik.Reporting.Drawing.Unit.Inch(0.5D));
            this.pictureBoxLogo.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.ScaleProportional;
            this.pictureBoxLogo.Value = ((object)(resources.GetObject("pictureBoxLogo.Value")));
            this.pictureBoxLogo.ItemDataBound += new System.EventHandler(this.pictureBoxLogo_ItemDataBound);
            // 
            // ReportNameLabel
            // 
            this.ReportNameLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.179D), Telerik.Reporting.Drawing.Unit.Inch(0.00D));
            this.ReportNameLabel.Name = "ReportNameLabel";
            this.ReportNameLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.92099994421005249D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.ReportNameLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportNameLabel.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ReportNameLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportNameLabel.Value = "Label_Name";
            // 
            // ReportName
            // 
            this.ReportName.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(4.1000003814697266D), Telerik.Reporting.Drawing.Unit.Inch(0.00D));
            this.ReportName.Name = "ReportName";
            this.ReportName.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.500999927520752D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.ReportName.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ReportName.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ReportName.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ReportName.Value = "";
            // 
            // detail
            // 
            formattingRule1.Filters.Add(new Telerik.Reporting.Filter("= RowNumber()%2", Telerik.Reporting.FilterOperator.Equal, "=1"));
            formattingRule1.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.detail.ConditionalFormatting.AddRange(new Telerik.Reporting.Drawing.FormattingRule[] {
            formattingRule1});
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.LocationName,
            this.SampleCount,
            this.SampleVolume,
            this.SampleAverage,
            this.AverageConcentration,
            this.PassFail});
            this.detail.Name = "detail";
            this.detail.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.detail.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Double;
            this.detail.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Double;
            // 
            // LocationName
            // 
            this.LocationName.Anchoring = Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right;
            this.LocationName.Format = "";
            this.LocationName.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.00099999772571027279D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.LocationName.Name = "LocationName";
            this.LocationName.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.0990002155303955D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.LocationName.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Double;
            this.LocationName.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Double;
            this.LocationName.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.LocationName.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.LocationName.Value = "= LocationName";
            // 
            // SampleCount
            // 
            this.SampleCount.Anchoring = Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right;
            this.SampleCount.Format = "";
            this.SampleCount.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.0999999046325684D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.SampleCount.Name = "SampleCount";
            this.SampleCount.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.70000004768371582D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.SampleCount.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Double;
            this.SampleCount.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            this.SampleCount.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.SampleCount.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SampleCount.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SampleCount.Value = "= SampleCount";
            // 
            // SampleVolume
            // 
            this.SampleVolume.Anchoring = Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right;
            this.SampleVolume.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.7999999523162842D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.SampleVolume.Name = "SampleVolume";
            this.SampleVolume.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.3999999761581421D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.SampleVolume.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Double;
            this.SampleVolume.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            this.SampleVolume.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.SampleVolume.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SampleVolume.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SampleVolume.Value = "= SampleVolume";
            // 
            // SampleAverage
            // 
            this.SampleAverage.Anchoring = Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right;
            this.SampleAverage.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.1999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.SampleAverage.Name = "SampleAverage";
            this.SampleAverage.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.0009999275207520D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.SampleAverage.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Double;
            this.SampleAverage.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.SampleAverage.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SampleAverage.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SampleAverage.Value = "= RawSampleAverage";
            // 
            // AverageConcentration
            // 
            this.AverageConcentration.Anchoring = Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right;
            this.AverageConcentration.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.2009999752044678D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.AverageConcentration.Name = "AverageConcentration";
            this.AverageConcentration.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.99799996614456177D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.AverageConcentration.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Double;
            this.AverageConcentration.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.AverageConcentration.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.AverageConcentration.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.AverageConcentration.Value = "= ConcentrationAverage";
            // 
            // PassFail
            // 
            this.PassFail.Anchoring = Telerik.Reporting.AnchoringStyles.Left | Telerik.Reporting.AnchoringStyles.Right;
            this.PassFail.Format = "";
            this.PassFail.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(7.1989998817443848D), Telerik.Reporting.Drawing.Unit.Inch(0.0D));
            this.PassFail.Name = "PassFail";
            this.PassFail.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.80100005865097046D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.PassFail.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Double;
            this.PassFail.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.PassFail.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D);
            this.PassFail.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.PassFail.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.PassFail.Value = "";
            this.PassFail.ItemDataBound += new System.EventHandler(this.PassFail_ItemDataBound);
            // 
            // ColumnHeaderCleanroom
            // 
            this.ColumnHeaderCleanroom.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.ColumnHeaderCleanroom.Name = "ColumnHeaderCleanroom";
            this.ColumnHeaderCleanroom.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.6000000238418579D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.ColumnHeaderCleanroom.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderCleanroom.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderCleanroom.Style.Font.Bold = false;
            this.ColumnHeaderCleanroom.Style.Font.Underline = false;
            this.ColumnHeaderCleanroom.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderCleanroom.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderCleanroom.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderCleanroom.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderCleanroom.Value = "Label_Cleanroom";
            // 
            // ColumnHeaderCertification
            // 
            this.ColumnHeaderCertification.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.ColumnHeaderCertification.Name = "ColumnHeaderCertification";
            this.ColumnHeaderCertification.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.6000000238418579D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.ColumnHeaderCertification.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderCertification.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderCertification.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderCertification.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderCertification.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderCertification.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderCertification.Value = "Header_Certification";
            // 
            // CreatedByLabel
            // 
            this.CreatedByLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.60D));
            this.CreatedByLabel.Name = "CreatedByLabel";
            this.CreatedByLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CreatedByLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.CreatedByLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CreatedByLabel.Value = "Label_Created_By";
            // 
            // SampleDataStartLabel
            // 
            this.SampleDataStartLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.1999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.19599999487400055D));
            this.SampleDataStartLabel.Name = "SampleDataStartLabel";
            this.SampleDataStartLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.3009999990463257D), Telerik.Reporting.Drawing.Unit.Inch(0.20399999618530273D));
            this.SampleDataStartLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.SampleDataStartLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SampleDataStartLabel.Value = "Label_Sample_Data_Start";
            // 
            // SampleDataEnd
            // 
            this.SampleDataEnd.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(0.396D));
            this.SampleDataEnd.Name = "SampleDataEnd";
            this.SampleDataEnd.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.499D), Telerik.Reporting.Drawing.Unit.Inch(0.204D));
            this.SampleDataEnd.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.SampleDataEnd.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SampleDataEnd.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // CreatedBy
            // 
            this.CreatedBy.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.60D));
            this.CreatedBy.Name = "CreatedBy";
            this.CreatedBy.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.CreatedBy.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.CreatedBy.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // ClassOrGrade
            // 
            this.ClassOrGrade.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.39600000977516174D));
            this.ClassOrGrade.Name = "ClassOrGrade";
            this.ClassOrGrade.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.20400001108646393D));
            this.ClassOrGrade.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ClassOrGrade.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // ClassOrGradeLabel
            // 
            this.ClassOrGradeLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.39600012628237414D));
            this.ClassOrGradeLabel.Name = "ClassOrGradeLabel";
            this.ClassOrGradeLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.ClassOrGradeLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.ClassOrGradeLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ClassOrGradeLabel.Value = "Label_Class";
            // 
            // CertificationType
            // 
            this.CertificationType.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.CertificationType.Name = "CertificationType";
            this.CertificationType.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.20400001108646393D));
            this.CertificationType.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.CertificationType.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // CertificationLabel
            // 
            this.CertificationLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.CertificationLabel.Name = "CertificationLabel";
            this.CertificationLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.2040000408887863D));
            this.CertificationLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.CertificationLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CertificationLabel.Value = "Header_Certification";
            // 
            // FloorAreaLabel
            // 
            this.FloorAreaLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.FloorAreaLabel.Name = "FloorAreaLabel";
            this.FloorAreaLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.2040000408887863D));
            this.FloorAreaLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.FloorAreaLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.FloorAreaLabel.Value = "Label_Floor_Area";
            // 
            // StateLabel
            // 
            this.StateLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Inch(0.40000000596046448D));
            this.StateLabel.Name = "StateLabel";
            this.StateLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.StateLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.StateLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.StateLabel.Value = "Label_Room_State";
            // 
            // AirFlowLabel
            // 
            this.AirFlowLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.6000001430511475D), Telerik.Reporting.Drawing.Unit.Inch(0.60000002384185791D));
            this.AirFlowLabel.Name = "AirFlowLabel";
            this.AirFlowLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.AirFlowLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.AirFlowLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.AirFlowLabel.Value = "Label_Airflow";
            // 
            // FloorArea
            // 
            this.FloorArea.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.7999999523162842D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.FloorArea.Name = "FloorArea";
            this.FloorArea.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.20400001108646393D));
            this.FloorArea.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.FloorArea.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // AirFlow
            // 
            this.AirFlow.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.7999999523162842D), Telerik.Reporting.Drawing.Unit.Inch(0.6000000238418579D));
            this.AirFlow.Name = "AirFlow";
            this.AirFlow.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.AirFlow.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.AirFlow.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // State
            // 
            this.State.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.7999999523162842D), Telerik.Reporting.Drawing.Unit.Inch(0.40000000596046448D));
            this.State.Name = "State";
            this.State.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.4D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.State.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.State.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // reportHeaderSection1
            // 
            this.reportHeaderSection1.CanShrink = true;
            this.reportHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(1.4000000953674316D);
            this.reportHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.ColumnHeaderCertification,
            this.ColumnHeaderCleanroom,
            this.CreatedByLabel,
            this.SampleDataEnd,
            this.CreatedBy,
            this.ClassOrGrade,
            this.ClassOrGradeLabel,
            this.CertificationType,
            this.CertificationLabel,
            this.FloorAreaLabel,
            this.StateLabel,
            this.FloorArea,
            this.State,
            this.AirFlow,
            this.AirFlowLabel,
            this.ColumnHeaderInstruments,
            this.SampleDataStart,
            this.SampleDataEndLabel,
            this.SampleDataStartLabel,
            this.ColumnHeaderSampleData,
            this.SubReportInstruments,
            this.Label_Global_Error,
            this.GlobalError});
            this.reportHeaderSection1.Name = "reportHeaderSection1";
            this.reportHeaderSection1.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Double;
            // 
            // ColumnHeaderInstruments
            // 
            this.ColumnHeaderInstruments.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.0040000000037252903D), Telerik.Reporting.Drawing.Unit.Inch(1.0D));
            this.ColumnHeaderInstruments.Name = "ColumnHeaderInstruments";
            this.ColumnHeaderInstruments.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(7.9990000724792480D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.ColumnHeaderInstruments.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderInstruments.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderInstruments.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderInstruments.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderInstruments.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderInstruments.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderInstruments.Value = "Header_Instruments";
            // 
            // SampleDataStart
            // 
            this.SampleDataStart.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.501D), Telerik.Reporting.Drawing.Unit.Inch(0.19599999487400055D));
            this.SampleDataStart.Name = "SampleDataStart";
            this.SampleDataStart.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.499D), Telerik.Reporting.Drawing.Unit.Inch(0.19999998807907104D));
            this.SampleDataStart.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.SampleDataStart.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.SampleDataStart.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // SampleDataEndLabel
            // 
            this.SampleDataEndLabel.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.1999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.40000000596046448D));
            this.SampleDataEndLabel.Name = "SampleDataEndLabel";
            this.SampleDataEndLabel.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.3009999990463257D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.SampleDataEndLabel.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.SampleDataEndLabel.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.SampleDataEndLabel.Value = "Label_Sample_Data_End";
            // 
            // ColumnHeaderSampleData
            // 
            this.ColumnHeaderSampleData.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.1999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.ColumnHeaderSampleData.Name = "ColumnHeaderSampleData";
            this.ColumnHeaderSampleData.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.7999999523162842D), Telerik.Reporting.Drawing.Unit.Inch(0.196D));
            this.ColumnHeaderSampleData.Style.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.ColumnHeaderSampleData.Style.Color = System.Drawing.Color.White;
            this.ColumnHeaderSampleData.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderSampleData.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.ColumnHeaderSampleData.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.ColumnHeaderSampleData.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.ColumnHeaderSampleData.Value = "Label_Sample_Data";
            // 
            // SubReportInstruments
            // 
            this.SubReportInstruments.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.0040000000037252903D), Telerik.Reporting.Drawing.Unit.Inch(1.196D));
            this.SubReportInstruments.Name = "SubReportInstruments";
            this.SubReportInstruments.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(7.997D), Telerik.Reporting.Drawing.Unit.Inch(0.20400001108646393D));
            // 
            // reportFooterSection1
            // 
            this.reportFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.30801954865455627D);
            this.reportFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBoxSignatureX,
            this.textBoxSignatureLine});
            this.reportFooterSection1.Name = "reportFooterSection1";
            // 
            // textBoxSignatureX
            // 
            this.textBoxSignatureX.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.392001628875732D), Telerik.Reporting.Drawing.Unit.Inch(0.10801956057548523D));
            this.textBoxSignatureX.Name = "textBoxSignatureX";
            this.textBoxSignatureX.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.108D), Telerik.Reporting.Drawing.Unit.Inch(0.2D));
            this.textBoxSignatureX.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(12D);
            this.textBoxSignatureX.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxSignatureX.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Bottom;
            this.textBoxSignatureX.Value = "X";
            // 
            // textBoxSignatureLine
            // 
            this.textBoxSignatureLine.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(5.5009999275207520D), Telerik.Reporting.Drawing.Unit.Inch(0.10801956057548523D));
            this.textBoxSignatureLine.Name = "textBoxSignatureLine";
            this.textBoxSignatureLine.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.399D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.textBoxSignatureLine.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Double;
            this.textBoxSignatureLine.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.textBoxSignatureLine.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxSignatureLine.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxSignatureLine.Value = "";
            // 
            // GlobalError
            // 
            this.GlobalError.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.8000001907348633D), Telerik.Reporting.Drawing.Unit.Inch(0.80000001192092896D));
            this.GlobalError.Name = "GlobalError";
            this.GlobalError.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(4.1999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.GlobalError.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.GlobalError.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            // 
            // Label_Global_Error
            // 
            this.Label_Global_Error.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(2.5999999046325684D), Telerik.Reporting.Drawing.Unit.Inch(0.80000001192092896D));
            this.Label_Global_Error.Name = "Label_Global_Error";
            this.Label_Global_Error.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.Label_Global_Error.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.Label_Global_Error.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.Label_Global_Error.Value = "";
            // 
            // Channel
            // 
            group1.GroupFooter = this.groupFooterSection;
            group1.GroupHeader = this.groupHeaderSection;
            group1.Groupings.Add(new Telerik.Reporting.Grouping("= ChannelLabel"));
            group1.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            group1.Name = "Channel";
            // 
            // ComplianceReport
            // 
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group1});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.groupHeaderSection,
            this.groupFooterSection,
            this.pageHeaderSection1,
            this.detail,
            this.reportHeaderSection1,
            this.reportFooterSection1});
            this.Name = "ComplianceReport";
            this.PageSettings.ContinuousPaper = false;
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Inch(0.25D), Telerik.Reporting.Drawing.Unit.Inch(0.25D), Telerik.Reporting.Drawing.Unit.Inch(0.25D), Telerik.Reporting.Drawing.Unit.Inch(0.25D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Letter;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Inch(8.003D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #region Designer generated code

        /// <summary>
        /// The footer is printed once per channel group. Its label column starts at 4.5 inches and
        /// its value column at 6.501 inches, in rows 0.15 inches apart. For example, the seventh
        /// row, 95 UCL, sits at 0.75 inches.
        /// </summary>
        private Telerik.Reporting.GroupFooterSection groupFooterSection;
        private Telerik.Reporting.TextBox MinSampleVolume;
        private Telerik.Reporting.TextBox ColumnHeaderMinSampleVolumeLimit;
        private Telerik.Reporting.TextBox TargetConcentrationLimit;
        /// <summary>
        /// Classification, CertificationStatus and PassFail all subscribe to
        /// PassFail_ItemDataBound, so any change to that handler changes all three boxes at once.
        /// </summary>
        private Telerik.Reporting.TextBox Classification;
        private Telerik.Reporting.TextBox ColumnHeaderTargetConcentrationLimit;
        private Telerik.Reporting.TextBox ColumnHeaderClassification;
        /// <summary>
        /// Errors is bound to ConcatenateComplianceErrors(CertificationFailures, DataFailures,
        /// Samples95Ucl). Renaming any of those data fields breaks the expression. The box fills
        /// the footer's full 1.351 inch height on the left, beside the statistics columns.
        /// </summary>
        private Telerik.Reporting.TextBox Errors;
        private Telerik.Reporting.TextBox ColumnHeaderMean;
        private Telerik.Reporting.TextBox ColumnHeaderMinimum;
        private Telerik.Reporting.TextBox ColumnHeaderMaximum;
        private Telerik.Reporting.TextBox ColumnHeaderStandardDeviation;
        private Telerik.Reporting.TextBox ColumnHeaderStandardError;
        private Telerik.Reporting.TextBox ColumnHeader95UCL;
        private Telerik.Reporting.TextBox Mean;
        private Telerik.Reporting.TextBox Minimum;
        private Telerik.Reporting.TextBox Maximum;
        private Telerik.Reporting.TextBox StandardDeviation;
        private Telerik.Reporting.TextBox StandardError;
        private Telerik.Reporting.TextBox Samples95UCL;
        /// <summary>
        /// The header repeats for each distinct ChannelLabel. FirstDetail keeps it on the same page
        /// as that channel's first location row.
        /// </summary>
        private Telerik.Reporting.GroupHeaderSection groupHeaderSection;
        private Telerik.Reporting.TextBox ColumnHeaderChannelLabel;
        private Telerik.Reporting.TextBox ColumnHeaderLocation;
        private Telerik.Reporting.TextBox ColumnHeaderSamples;
        private Telerik.Reporting.TextBox ColumnHeaderSampledVol;
        private Telerik.Reporting.TextBox ColumnHeaderSampleAvg;
        private Telerik.Reporting.TextBox ColumnHeaderAverageNormalized;
        private Telerik.Reporting.TextBox ColumnHeaderStatus;
        private Telerik.Reporting.PageHeaderSection pageHeaderSection1;
        private Telerik.Reporting.TextBox ReportStatusLabel;
        private Telerik.Reporting.TextBox CertificationStatus;
        private Telerik.Reporting.TextBox ReportDateLabel;
        private Telerik.Reporting.TextBox ReportDateValue;
        private Telerik.Reporting.TextBox ReportPageLabel;
        private Telerik.Reporting.TextBox ReportPageValue;
        private Telerik.Reporting.PictureBox pictureBoxLogo;
        private Telerik.Reporting.TextBox ReportNameLabel;
        private Telerik.Reporting.TextBox ReportName;
        /// <summary>
        /// Rows where RowNumber() % 2 equals 1 get a light grey background. The column x positions
        /// and widths must match the group header columns, for example Samples at 3.1 inches, 0.7
        /// inches wide.
        /// </summary>
        private Telerik.Reporting.DetailSection detail;
        private Telerik.Reporting.TextBox LocationName;
        private Telerik.Reporting.TextBox SampleCount;
        private Telerik.Reporting.TextBox SampleVolume;
        private Telerik.Reporting.TextBox SampleAverage;
        private Telerik.Reporting.TextBox AverageConcentration;
        private Telerik.Reporting.TextBox PassFail;
        private Telerik.Reporting.TextBox ColumnHeaderCleanroom;
        private Telerik.Reporting.TextBox ColumnHeaderCertification;
        private Telerik.Reporting.TextBox CreatedByLabel;
        private Telerik.Reporting.TextBox SampleDataStartLabel;
        private Telerik.Reporting.TextBox SampleDataEnd;
        private Telerik.Reporting.TextBox CreatedBy;
        private Telerik.Reporting.TextBox ClassOrGrade;
        private Telerik.Reporting.TextBox ClassOrGradeLabel;
        private Telerik.Reporting.TextBox CertificationType;
        private Telerik.Reporting.TextBox CertificationLabel;
        private Telerik.Reporting.TextBox FloorAreaLabel;
        private Telerik.Reporting.TextBox StateLabel;
        private Telerik.Reporting.TextBox AirFlowLabel;
        private Telerik.Reporting.TextBox FloorArea;
        private Telerik.Reporting.TextBox AirFlow;
        private Telerik.Reporting.TextBox State;
        private Telerik.Reporting.ReportHeaderSection reportHeaderSection1;
        private Telerik.Reporting.TextBox ColumnHeaderInstruments;
        private Telerik.Reporting.TextBox SampleDataStart;
        private Telerik.Reporting.TextBox SampleDataEndLabel;
        private Telerik.Reporting.TextBox ColumnHeaderSampleData;
        /// <summary>
        /// The instruments subreport sits in the report header, which can shrink, so it prints once
        /// at the start.
        /// </summary>
        private Telerik.Reporting.SubReport SubReportInstruments;
        private Telerik.Reporting.ReportFooterSection reportFooterSection1;
        private Telerik.Reporting.TextBox textBoxSignatureX;
        private Telerik.Reporting.TextBox textBoxSignatureLine;
        private Telerik.Reporting.TextBox GlobalError;
        private Telerik.Reporting.TextBox Label_Global_Error;

        #endregion
    }
}
