/*
 * Builds a landscape Telerik report of sample rows whose columns are laid out at run time from the
 * column list given to the constructor. The constructor fills the page header with localized text.
 * It then walks the columns, non-data columns first and data columns after, and places a header
 * box in the repeating group header and a matching detail box in the detail section for each one.
 * When the 10.5 inch printable width runs out, it starts a new row of boxes. ItemDataBound
 * handlers on those boxes then adjust each rendered cell: they shrink fonts to fit, write status
 * letters and colours, turn seconds into a time span and swap in a user logo. InitializeComponent
 * must run first, because the constructor reads the section heights and page margins it sets.
 */
using QuaveTix.Authentication;
using QuaveTix.Helpers;
using QuaveTix.ValueConverters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading;
using System.Windows;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;

namespace QuaveTix
{
    public class SampleDataReport : Report
    {
        private PageHeaderSection pageHeaderSection1;
        private DetailSection detailSection;
        private PageFooterSection pageFooterSection1;
        /// <summary>
        /// Converter used by TimeSpanTextBoxOnItemDataBound to turn a whole number of seconds into
        /// a time span for the SampleTimeSeconds cells.
        /// </summary>
        private IntegerSecondsToTimeSpan IntegerSecondsToTimeSpan { get; } =
            new IntegerSecondsToTimeSpan();
        private TextBox textBoxReportTitle;
        private TextBox textBoxPageNumber;
        private TextBox textBoxGeneratedAt;
        private PictureBox pictureBoxLogo;
        private GroupHeaderSection groupHeaderSection;
        private GroupFooterSection groupFooterSection;
        private TextBox textBoxStatusLegend;
        private TextBox textBoxFlow;
        private TextBox textBoxLaser;
        private TextBox textBoxService;
        private TextBox textBoxAlarm;
        private TextBox textBoxWarning;
        /// <summary>
        /// The five legend boxes below are more than page decoration: AlertTextBoxOnItemDataBound
        /// reads the letters of the Flow, Laser and Service boxes and the background colours of the
        /// Alarm and Warning boxes. Changing them in InitializeComponent changes what the status
        /// cells show.
        /// </summary>
        private TextBox textBoxStatusLegendFlow;
        private TextBox textBoxStatusLegendLaser;
        private TextBox textBoxStatusLegendService;
        private TextBox textBoxStatusLegendAlarm;
        private TextBox textBoxStatusLegendWarning;
        private TextBox textBoxDataFiltersAppliedHeader;
        private TextBox textBoxDataFiltersApplied;
        private TextBox textBoxGeneratedByUser;

        public SampleDataReport(
            IList<SampleDataReportColumn> columns,
            IList<string> dataFiltersApplied)
        {
            InitializeComponent();

            Style.Font.Name = "Arial Unicode MS"; // This is the font of the Japanese characters

            // TryFindResource returns null for a missing key, so each cast here leaves an empty
            // value rather than throwing.
            textBoxDataFiltersAppliedHeader.Value =
                (string)Application.Current.TryFindResource(
                    "Report_Data_Data_Filters_Applied");
            textBoxStatusLegend.Value =
                (string)Application.Current.TryFindResource("Report_Data_Status_Legend");
            // The doubled braces leave a literal embedded expression, {ToLower('=')}, which
            // renders as an equals sign. This keeps the Value from starting with '=', which
            // Telerik would parse as a whole expression.
            textBoxFlow.Value = $"{{ToLower('=')}} {Application.Current.TryFindResource("Report_Data_Status_Flow")}";
            textBoxLaser.Value = $"{{ToLower('=')}} {Application.Current.TryFindResource("Report_Data_Status_Laser")}";
            textBoxService.Value = $"{{ToLower('=')}} {Application.Current.TryFindResource("Report_Data_Status_Service")}";
            textBoxAlarm.Value = $"{{ToLower('=')}} {Application.Current.TryFindResource("Report_Data_Status_Alarm")}";
            textBoxWarning.Value = $"{{ToLower('=')}} {Application.Current.TryFindResource("Report_Data_Status_Warning")}";
            textBoxFlow.TextWrap = false;
            textBoxLaser.TextWrap = false;
            textBoxService.TextWrap = false;
            textBoxAlarm.TextWrap = false;
            textBoxWarning.TextWrap = false;
            textBoxReportTitle.Value =
                (string)Application.Current.TryFindResource("Report_Data_Report_Title");
            // Unlike the plain strings above, this Value is a report expression: the quoted
            // resource text is joined with Now(), which is evaluated when the report renders.
            textBoxGeneratedAt.Value =
                $"= '{Application.Current.TryFindResource("Report_Generic_Generated_At")}' + Now()";
            // The user name is read once here, when the report object is built, and is not
            // re-evaluated on render.
            textBoxGeneratedByUser.Value =
                (string)Application.Current.TryFindResource(
                    "Report_Generic_Generated_By_User")
                + AuthenticationService.Current.AuthenticatedUsername;
            // Another report expression, so PageNumber and PageCount are filled in per page. With
            // both labels in place it renders like "Page 2 of 7".
            textBoxPageNumber.Value =
                $"= '{Application.Current.TryFindResource("Report_Generic_Page")}' +"
                + $" PageNumber + ' {Application.Current.TryFindResource("Report_Generic_Page_X_of_X")} ' + PageCount";
            // With no filters the heading is hidden and the Join below yields an empty string.
            textBoxDataFiltersAppliedHeader.Visible = dataFiltersApplied.Any();
            textBoxDataFiltersApplied.Value =
                string.Join(dataFiltersApplied.Count <= 5 ? "\r\n" : ", ", dataFiltersApplied);

            var statusLegendBackgroundColor = Color.FromArgb(121, 167, 227);
            groupHeaderSection.Style.BackgroundColor = statusLegendBackgroundColor;

            // Narrow width used for data, status and time-span columns. The wide width below is
            // three times this, 1.5 inches, despite its name.
            var columnWidth = Unit.Inch(0.5);

            // Letter landscape is 11 inches wide and both margins are 0.25 inch, so the printable
            // row width is 10.5 inches.
            var maxWidth =
                Unit.Inch(11) - PageSettings.Margins.Left
                              - PageSettings.Margins.Right;

            // The section heights set in InitializeComponent serve as the height of one row of
            // boxes. Every wrap moves the tops down by one of these.
            var headerHeight = groupHeaderSection.Height;
            var detailHeight = detailSection.Height;

            var doubleSizeColumnWidth = columnWidth * 3;

            // RowNumber() % 2 = 0 shades the even rows light grey. The same rule is also attached
            // to every detail box, so the cells are shaded as well as the section behind them.
            var alternatingRowFormatting = new FormattingRule();
            alternatingRowFormatting.Filters.Add(
                $"= RowNumber() % 2",
                FilterOperator.Equal,
                "= 0");
            alternatingRowFormatting.Style.BackgroundColor =
                Color.LightGray;

            detailSection.ConditionalFormatting.Add(alternatingRowFormatting);

            // Layout cursor: left moves across each row, and the two tops move down together
            // whenever a row wraps. Header and detail boxes therefore stay aligned column for
            // column.
            var left = Unit.Zero;
            var headerTop = Unit.Zero;
            var detailTop = Unit.Zero;

            bool addedFirstAlert = false;
            bool addedFirstDataColumn = false;
            // OrderBy puts false before true and is a stable sort, so non-data columns come first
            // and each group keeps the caller's order.
            var sortedColumns = columns.OrderBy(
                column => column.IsDataColumn);

            foreach (var column in sortedColumns)
            {
                var isTimestampColumn = column.DataMemberBindingPath == "Timestamp";

                var isStartTimeColumn = column.DataMemberBindingPath == "StartTime";

                var isDataColumn = column.IsDataColumn;

                var isVolumeColumn =
                    column.DataMemberBindingPath.StartsWith("SampleVolume");

                var isDprsColumn =
                    column.IsDataColumn && column.Header == "DPRS";

                var isAIRVColumn =
                    column.IsDataColumn && column.Header == "AIRV";

                var isRHColumn =
                    column.IsDataColumn && (column.Header == "RH"
                                            || column.Header == "RH %");

                // Any column bound to a path starting with IsAlert or IsFault counts as status.
                // Only the first of them is drawn; see addedFirstAlert.
                var isStatusColumn =
                    column.DataMemberBindingPath.StartsWith("IsAlert")
                    || column.DataMemberBindingPath.StartsWith("IsFault");

                var isTimeSpanColumn =
                    (column.DataMemberBindingPath == "SampleTimeSeconds")
                    || isVolumeColumn;

                // Non-data, non-status, non-time-span columns, such as Timestamp or StartTime, get
                // the 1.5 inch width.
                var columnSize =
                    isDataColumn || isStatusColumn || isTimeSpanColumn
                        ? columnWidth
                        : doubleSizeColumnWidth;

                // Before the first data column, the block of all data columns is checked for fit
                // on the current row. For example, with left at 6 inches and 10 data columns, 6 +
                // 10 × 0.5 = 11 > 10.5, so the data block starts on a fresh row. On an empty row
                // there is no wrap, even if the block is too wide.
                if (isDataColumn && !addedFirstDataColumn)
                {
                    var columnsToCount = columns.Count(
                        i => i.IsDataColumn);

                    if (left != Unit.Zero
                        && (left + columnsToCount * columnWidth) > maxWidth)
                    {
                        left = Unit.Zero;
                        headerTop += headerHeight;
                        detailTop += detailHeight;
                    }

                    addedFirstDataColumn = true;
                }

                if (isStatusColumn)
                {
                    // Later status columns are skipped entirely, with no box and no width, because
                    // the first status cell shows every alert and fault flag read from the row.
                    if (addedFirstAlert)
                    {
                        continue;
                    }

                    // This changes the Header of the caller's column object, not a copy.
                    column.Header =
                        (string)Application.Current.TryFindResource("Label_Status");
                }

                var headerTextBox = new TextBox
                    {
                        Location = new PointU(left, headerTop),
                        Size = new SizeU(columnSize, headerHeight),
                        Value = column.Header,
                        CanGrow = false,
                        Style =
                        {
                            BackgroundColor = statusLegendBackgroundColor,
                            Color = Color.FromArgb(20, 34, 77),
                            BorderColor =
                            {
                                Default = Color.Black
                            },
                            BorderStyle =
                            {
                                Default = BorderType.Solid
                            },
                            BorderWidth =
                            {
                                Default = Unit.Pixel(1)
                            },
                            Font =
                            {
                                Size = Unit.Point(7)
                            },
                            VerticalAlign = VerticalAlign.Middle,
                            TextAlign = HorizontalAlign.Center
                        }
                    };

                // Runs per rendered header to shrink the font until the caption fits.
                headerTextBox.ItemDataBound += HeaderTextBoxOnItemDataBound;

                groupHeaderSection.Items.Add(headerTextBox);

                // Picks a default format by column kind in this order: dates use "G" and RH uses
                // one optional decimal. AIRV uses two decimals, and volume or DPRS use three.
                // Other data columns use one optional decimal, and everything else is plain. A
                // value of 12.345 in a data column therefore renders as 12.3.
                var dataFormatString =
                    isTimestampColumn || isStartTimeColumn
                        ? "{0:G}"
                        : isRHColumn
                            ? "{0:0.#}"
                            : isAIRVColumn
                                ? "{0:N2}"
                                : isVolumeColumn || isDprsColumn
                                    ? "{0:N3}"
                                    : isDataColumn
                                        ? "{0:0.#}"
                                        : "{0}";

                // A format given on the column wins, but only for data columns. Non-data columns
                // always use the default chosen above.
                if (isDataColumn && !string.IsNullOrWhiteSpace(column.DataFormatString))
                {
                    dataFormatString = column.DataFormatString;
                }

                // The value is a report expression that formats the field with the current
                // thread's culture name, captured when the report is built. Timestamp and
                // StartTime are first converted with CDate so that the "G" date format applies.
                var detailTextBox = new TextBox
                    {
                        Location = new PointU(left, detailTop),
                        Size = new SizeU(columnSize, detailHeight),
                        Value =
                            isTimestampColumn || isStartTimeColumn
                                ? "= FormatWithCulture(\"" + Thread.CurrentThread.CurrentCulture.Name + "\", \"" + dataFormatString
                                    + "\", CDate(Fields.[" + column.DataMemberBindingPath + "]))"
                                : "= FormatWithCulture(\"" + Thread.CurrentThread.CurrentCulture.Name + "\", \"" + dataFormatString
                                    + "\", Fields.[" + column.DataMemberBindingPath + "])",
                        CanGrow = false,
                        Style =
                        {
                            BorderColor =
                            {
                                Default = Color.Black
                            },
                            BorderStyle =
                            {
                                Default = BorderType.Solid
                            },
                            BorderWidth =
                            {
                                Default = Unit.Pixel(1)
                            },
                            Font =
                            {
                                Size = Unit.Point(
                                    (isDataColumn || isTimeSpanColumn) ? 5.5 : 7)
                            },
                            VerticalAlign = VerticalAlign.Middle
                        }
                    };

                detailTextBox.ConditionalFormatting.Add(
                    alternatingRowFormatting);

                // Handlers run in the order they are added, so for status cells the alert handler
                // runs after this one and replaces the value it set.
                detailTextBox.ItemDataBound += DetailTextBoxOnItemDataBound;

                if (isStatusColumn)
                {
                    detailTextBox.Style.TextAlign = HorizontalAlign.Center;
                    detailTextBox.ItemDataBound += AlertTextBoxOnItemDataBound;

                    addedFirstAlert = true;
                }
                else if (
                    column.DataMemberBindingPath
                    == "SampleTimeSeconds")
                {
                    detailTextBox.ItemDataBound +=
                        TimeSpanTextBoxOnItemDataBound;
                }

                detailSection.Items.Add(detailTextBox);

                // Move the cursor past this column. The check below wraps when another column of
                // the same size would not fit. For example, after a 1.5 inch column ends at 9.5
                // inches, 9.5 + 1.5 = 11 > 10.5 wraps, even if the next column is only 0.5 inch
                // wide.
                left += columnSize;

                if ((left + columnSize) > maxWidth)
                {
                    left = Unit.Zero;
                    headerTop += headerHeight;
                    detailTop += detailHeight;
                }
            }
        }

        /// <summary>
        /// Measures the rendered header text with GDI+ on a 1×1 bitmap set to 96 DPI. The font
        /// shrinks in 0.1 point steps until the text is narrower than the box minus 0.05 inch, or
        /// the size reaches 1 point. A 0.5 inch column therefore allows 0.45 inch of text.
        /// </summary>
        private void HeaderTextBoxOnItemDataBound(
            object sender,
            EventArgs e)
        {
            if (!(sender is Telerik.Reporting.Processing.TextBox textBox))
            {
                return;
            }

            var boxWidth = textBox.Width - Unit.Inch(0.05);

            using (var bitmap = new Bitmap(1, 1))
            {
                bitmap.SetResolution(96, 96);

                using (var graphics = Graphics.FromImage(bitmap))
                {
                    while ((textBox.Style.Font.Size > Unit.Point(1)
                            && ((Unit.Pixel(
                                         (double)graphics.MeasureString(
                                                 textBox.Text,
                                                 new System.Drawing.Font(textBox.Style.Font.Name, textBox.Style.Font.Size.Value))
                                             .Width)) >= boxWidth)))
                    {
                        textBox.Style.Font.Size -= Unit.Point(0.1);
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Swaps ordinary spaces for non-breaking spaces, U+00A0, so the fixed-height cell is not
        /// broken at spaces. Text longer than 20 characters restarts at 5.5 points and shrinks in
        /// 0.1 point steps, as the header handler does. Here the measured single-line width may
        /// reach twice the box width minus 0.1 inch; for a 1.5 inch column that is 2.9 inches.
        /// </summary>
        private void DetailTextBoxOnItemDataBound(object sender, EventArgs e)
        {
            if (!(sender is Telerik.Reporting.Processing.TextBox textBox))
            {
                return;
            }

            if (textBox.Value is string value
                && value.Contains(' '))
            {
                textBox.Value = value.Replace(' ', '\u00A0');
            }

            if (textBox.Text.Length > 20)
            {
                textBox.Style.Font.Size = Unit.Point(5.5);

                var boxWidth = textBox.Width * 2 - Unit.Inch(0.1);

                using (var bitmap = new Bitmap(1, 1))
                {
                    bitmap.SetResolution(96, 96);

                    using (var graphics = Graphics.FromImage(bitmap))
                    {
                        while ((textBox.Style.Font.Size
                                > Unit.Point(1)
                                && ((Unit.Pixel(
                                             (double)graphics.MeasureString(
                                                     textBox.Text,
                                                     new System.Drawing.Font(textBox.Style.Font.Name, textBox.Style.Font.Size.Value))
                                                 .Width)) >= boxWidth)))
                        {
                            textBox.Style.Font.Size -= Unit.Point(0.1);
                        }

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the status cell from the row's flag fields, which match only when they are boxed
        /// long values equal to 1. An alarm flag gives the alarm legend's colour and takes
        /// precedence over a warning. F, L and S are appended for flow, laser and service faults,
        /// and "-" is shown when nothing is set. For example, IsAlertWarning = 1 with IsFaultLaser
        /// = 1 gives the warning colour and the text "L".
        /// </summary>
        private void AlertTextBoxOnItemDataBound(object sender, EventArgs e)
        {
            if (!(sender is Telerik.Reporting.Processing.TextBox textBox))
            {
                return;
            }

            textBox.Value = string.Empty;

            bool addedStatus = false;

            if (textBox.DataObject["IsAlertAlarm"] is long isAlertAlarm && isAlertAlarm == 1
                || textBox.DataObject["IsAlertAnalogAlarm"] is long isAlertAnalogAlarm && isAlertAnalogAlarm == 1)
            {
                textBox.Style.BackgroundColor =
                    textBoxStatusLegendAlarm.Style.BackgroundColor;

                addedStatus = true;
            }
            else if (textBox.DataObject["IsAlertWarning"] is long isAlertWarning && isAlertWarning == 1
                     || textBox.DataObject["IsAlertAnalogWarning"] is long isAlertAnalogWarning && isAlertAnalogWarning == 1)
            {
                textBox.Style.BackgroundColor =
                    textBoxStatusLegendWarning.Style.BackgroundColor;

                addedStatus = true;
            }

            if (textBox.DataObject["IsFaultFlow"] is long isFaultFlow
                && isFaultFlow == 1)
            {
                textBox.Value += textBoxStatusLegendFlow.Value;

                addedStatus = true;
            }

            if (textBox.DataObject["IsFaultLaser"] is long isFaultLaser
                && isFaultLaser == 1)
            {
                textBox.Value += textBoxStatusLegendLaser.Value;

                addedStatus = true;
            }

            if (textBox.DataObject["IsFaultService"] is long isFaultService
                && isFaultService == 1)
            {
                textBox.Value += textBoxStatusLegendService.Value;

                addedStatus = true;
            }

            if (!addedStatus)
            {
                textBox.Value = "-";
            }
        }

        /// <summary>
        /// Only text that parses as a whole number is converted. A value such as "12.5" fails to
        /// parse and is left as shown.
        /// </summary>
        private void TimeSpanTextBoxOnItemDataBound(object sender, EventArgs e)
        {
            if (sender is Telerik.Reporting.Processing.TextBox textBox
                && int.TryParse(textBox.Text, out var seconds))
            {
                textBox.Value = IntegerSecondsToTimeSpan.Convert(seconds, typeof(TimeSpan), null, null);
            }
        }

        /// <summary>
        /// The logo embedded in the report resources stays in place unless a user-provided logo is
        /// returned.
        /// </summary>
        private void pictureBoxLogo_ItemDataBound(object sender, EventArgs e)
        {
            if (!(sender is Telerik.Reporting.Processing.PictureBox pictureBox))
            {
                return;
            }

            var bitmapLogo = WindowsFileManagement.GetUserProvidedLogo();

            if (bitmapLogo != null)
            {
                pictureBox.Image = bitmapLogo;
            }
        }

        #region Designer generated code 

        /// <summary>
        /// Sets the fixed layout the constructor builds on. The group header is marked
        /// PrintOnEveryPage, so the generated column captions repeat on every page. Letter
        /// landscape with 0.25 inch margins gives the 10.5 inch width the constructor assumes. A
        /// style rule adds 2 points of left and right padding to every text item, which narrows the
        /// room the fit-to-width handlers measure against.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager
                resources = new System.ComponentModel.ComponentResourceManager(typeof(SampleDataReport));
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.groupFooterSection = new Telerik.Reporting.GroupFooterSection();
            this.groupHeaderSection = new Telerik.Reporting.GroupHeaderSection();
            this.pageHeaderSection1 = new Telerik.Reporting.PageHeaderSection();
            this.textBoxReportTitle = new Telerik.Reporting.TextBox();
            this.textBoxGeneratedAt = new Telerik.Reporting.TextBox();
            this.pictureBoxLogo = new Telerik.Reporting.PictureBox();
            this.textBoxStatusLegend = new Telerik.Reporting.TextBox();
            this.textBoxFlow = new Telerik.Reporting.TextBox();
            this.textBoxLaser = new Telerik.Reporting.TextBox();
            this.textBoxService = new Telerik.Reporting.TextBox();
            this.textBoxAlarm = new Telerik.Reporting.TextBox();
            this.textBoxWarning = new Telerik.Reporting.TextBox();
            this.textBoxStatusLegendFlow = new Telerik.Reporting.TextBox();
            this.textBoxStatusLegendLaser = new Telerik.Reporting.TextBox();
            this.textBoxStatusLegendService = new Telerik.Reporting.TextBox();
            this.textBoxStatusLegendAlarm = new Telerik.Reporting.TextBox();
            this.textBoxStatusLegendWarning = new Telerik.Reporting.TextBox();
            this.textBoxDataFiltersAppliedHeader = new Telerik.Reporting.TextBox();
            this.textBoxDataFiltersApplied = new Telerik.Reporting.TextBox();
            this.textBoxGeneratedByUser = new Telerik.Reporting.TextBox();
            this.detailSection = new Telerik.Reporting.DetailSection();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.textBoxPageNumber = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // groupFooterSection
            // 
            this.groupFooterSection.Height = Telerik.Reporting.Drawing.Unit.Inch(0.052000001072883606D);
            this.groupFooterSection.Name = "groupFooterSection";
            // 
            // groupHeaderSection
            // 
            this.groupHeaderSection.Height = Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D);
            this.groupHeaderSection.Name = "groupHeaderSection";
            this.groupHeaderSection.PrintOnEveryPage = true;
            this.groupHeaderSection.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // pageHeaderSection1
            // 
            this.pageHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(1D);
            this.pageHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBoxReportTitle,
            this.textBoxGeneratedAt,
            this.pictureBoxLogo,
            this.textBoxStatusLegend,
            this.textBoxFlow,
            this.textBoxLaser,
            this.textBoxService,
            this.textBoxAlarm,
            this.textBoxWarning,
            this.textBoxStatusLegendFlow,
            this.textBoxStatusLegendLaser,
            this.textBoxStatusLegendService,
            this.textBoxStatusLegendAlarm,
            this.textBoxStatusLegendWarning,
            this.textBoxDataFiltersAppliedHeader,
            this.textBoxDataFiltersApplied,
            this.textBoxGeneratedByUser});
            this.pageHeaderSection1.Name = "pageHeaderSection1";
            // 
            // textBoxReportTitle
            // 
            this.textBoxReportTitle.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(7.8999998475373308D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.textBoxReportTitle.Name = "textBoxReportTitle";
            this.textBoxReportTitle.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5999999791383743D), Telerik.Reporting.Drawing.Unit.Inch(0.40000000596046448D));
            this.textBoxReportTitle.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(16D);
            this.textBoxReportTitle.Value = "Report_Data_Report_Title";
            // 
            // textBoxGeneratedAt
            // 
            this.textBoxGeneratedAt.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(7.8999998475373308D), Telerik.Reporting.Drawing.Unit.Inch(0.40000000596046448D));
            this.textBoxGeneratedAt.Name = "textBoxGeneratedAt";
            this.textBoxGeneratedAt.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5999999791383743D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.textBoxGeneratedAt.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.textBoxGeneratedAt.Value = "Report_Generic_Generated_At";
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D), Telerik.Reporting.Drawing.Unit.Inch(0.32499998807907104D));
            this.pictureBoxLogo.MimeType = "image/png";
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.8999999761581421D), Telerik.Reporting.Drawing.Unit.Inch(0.30000001192092896D));
            this.pictureBoxLogo.Sizing = Telerik.Reporting.Drawing.ImageSizeMode.BestFit;
            this.pictureBoxLogo.Value = ((object)(resources.GetObject("pictureBoxLogo.Value")));
            this.pictureBoxLogo.ItemDataBound += new System.EventHandler(this.pictureBoxLogo_ItemDataBound);
            // 
            // textBoxStatusLegend
            // 
            this.textBoxStatusLegend.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.6999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.textBoxStatusLegend.Name = "textBoxStatusLegend";
            this.textBoxStatusLegend.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.2000000171038508D), Telerik.Reporting.Drawing.Unit.Inch(0.22499999403953552D));
            this.textBoxStatusLegend.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxStatusLegend.Value = "Report_Data_Status_Legend";
            // 
            // textBoxFlow
            // 
            this.textBoxFlow.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.8999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.22499999403953552D));
            this.textBoxFlow.Name = "textBoxFlow";
            this.textBoxFlow.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D));
            this.textBoxFlow.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(7D);
            this.textBoxFlow.Value = "Report_Data_Status_Flow";
            // 
            // textBoxLaser
            // 
            this.textBoxLaser.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.8999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.32499998807907104D));
            this.textBoxLaser.Name = "textBoxLaser";
            this.textBoxLaser.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D));
            this.textBoxLaser.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(7D);
            this.textBoxLaser.Value = "Report_Data_Status_Laser";
            // 
            // textBoxService
            // 
            this.textBoxService.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.8999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.42500001192092896D));
            this.textBoxService.Name = "textBoxService";
            this.textBoxService.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D));
            this.textBoxService.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(7D);
            this.textBoxService.Value = "Report_Data_Status_Service";
            // 
            // textBoxAlarm
            // 
            this.textBoxAlarm.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.8999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.52499997615814209D));
            this.textBoxAlarm.Name = "textBoxAlarm";
            this.textBoxAlarm.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D));
            this.textBoxAlarm.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(7D);
            this.textBoxAlarm.Value = "Report_Data_Status_Alarm";
            // 
            // textBoxWarning
            // 
            this.textBoxWarning.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.8999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.625D));
            this.textBoxWarning.Name = "textBoxWarning";
            this.textBoxWarning.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1D), Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D));
            this.textBoxWarning.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(7D);
            this.textBoxWarning.Value = "Report_Data_Status_Warning";
            // 
            // textBoxStatusLegendFlow
            // 
            this.textBoxStatusLegendFlow.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.6999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.22499999403953552D));
            this.textBoxStatusLegendFlow.Name = "textBoxStatusLegendFlow";
            this.textBoxStatusLegendFlow.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D), Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D));
            this.textBoxStatusLegendFlow.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(7D);
            this.textBoxStatusLegendFlow.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxStatusLegendFlow.Value = "F";
            // 
            // textBoxStatusLegendLaser
            // 
            this.textBoxStatusLegendLaser.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.6999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.32499998807907104D));
            this.textBoxStatusLegendLaser.Name = "textBoxStatusLegendLaser";
            this.textBoxStatusLegendLaser.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D), Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D));
            this.textBoxStatusLegendLaser.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(7D);
            this.textBoxStatusLegendLaser.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxStatusLegendLaser.Value = "L";
            // 
            // textBoxStatusLegendService
            // 
            this.textBoxStatusLegendService.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.6999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.42500001192092896D));
            this.textBoxStatusLegendService.Name = "textBoxStatusLegendService";
            this.textBoxStatusLegendService.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D), Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D));
            this.textBoxStatusLegendService.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(7D);
            this.textBoxStatusLegendService.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBoxStatusLegendService.Value = "S";
            // 
            // textBoxStatusLegendAlarm
            // 
            this.textBoxStatusLegendAlarm.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.6999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.52499997615814209D));
            this.textBoxStatusLegendAlarm.Name = "textBoxStatusLegendAlarm";
            this.textBoxStatusLegendAlarm.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D), Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D));
            this.textBoxStatusLegendAlarm.Style.BackgroundColor = System.Drawing.Color.Red;
            this.textBoxStatusLegendAlarm.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(7D);
            this.textBoxStatusLegendAlarm.Value = "";
            // 
            // textBoxStatusLegendWarning
            // 
            this.textBoxStatusLegendWarning.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(6.6999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.625D));
            this.textBoxStatusLegendWarning.Name = "textBoxStatusLegendWarning";
            this.textBoxStatusLegendWarning.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D), Telerik.Reporting.Drawing.Unit.Inch(0.10000000149011612D));
            this.textBoxStatusLegendWarning.Style.BackgroundColor = System.Drawing.Color.Yellow;
            this.textBoxStatusLegendWarning.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(7D);
            this.textBoxStatusLegendWarning.Value = "";
            // 
            // textBoxDataFiltersAppliedHeader
            // 
            this.textBoxDataFiltersAppliedHeader.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.2000000476837158D), Telerik.Reporting.Drawing.Unit.Inch(0D));
            this.textBoxDataFiltersAppliedHeader.Name = "textBoxDataFiltersAppliedHeader";
            this.textBoxDataFiltersAppliedHeader.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.8999998569488525D), Telerik.Reporting.Drawing.Unit.Inch(0.22499999403953552D));
            this.textBoxDataFiltersAppliedHeader.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBoxDataFiltersAppliedHeader.Value = "Report_Data_Data_Filters_Applied";
            // 
            // textBoxDataFiltersApplied
            // 
            this.textBoxDataFiltersApplied.CanGrow = false;
            this.textBoxDataFiltersApplied.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(3.2000000476837158D), Telerik.Reporting.Drawing.Unit.Inch(0.22499999403953552D));
            this.textBoxDataFiltersApplied.Name = "textBoxDataFiltersApplied";
            this.textBoxDataFiltersApplied.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(3.5D), Telerik.Reporting.Drawing.Unit.Inch(0.77499997615814209D));
            this.textBoxDataFiltersApplied.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(7D);
            this.textBoxDataFiltersApplied.Value = "";
            // 
            // textBoxGeneratedByUser
            // 
            this.textBoxGeneratedByUser.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(7.8999998092651367D), Telerik.Reporting.Drawing.Unit.Inch(0.60000002384185791D));
            this.textBoxGeneratedByUser.Name = "textBoxGeneratedByUser";
            this.textBoxGeneratedByUser.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(2.5999999791383743D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.textBoxGeneratedByUser.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.textBoxGeneratedByUser.Value = "Report_Generic_Generated_By_User";
            // 
            // detailSection
            // 
            this.detailSection.Height = Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D);
            this.detailSection.Name = "detailSection";
            this.detailSection.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Inch(0.24800000488758087D);
            this.pageFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBoxPageNumber});
            this.pageFooterSection1.Name = "pageFooterSection1";
            // 
            // textBoxPageNumber
            // 
            this.textBoxPageNumber.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Inch(8.8000001907348633D), Telerik.Reporting.Drawing.Unit.Inch(0.048000001162290573D));
            this.textBoxPageNumber.Name = "textBoxPageNumber";
            this.textBoxPageNumber.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Inch(1.7000000476837158D), Telerik.Reporting.Drawing.Unit.Inch(0.20000000298023224D));
            this.textBoxPageNumber.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.textBoxPageNumber.Value = "Report_Generic_Page";
            // 
            // group1
            // 
            group1.GroupFooter = this.groupFooterSection;
            group1.GroupHeader = this.groupHeaderSection;
            group1.GroupKeepTogether = Telerik.Reporting.GroupKeepTogether.FirstDetail;
            group1.Name = "group";
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group1});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.groupHeaderSection,
            this.groupFooterSection,
            this.pageHeaderSection1,
            this.detailSection,
            this.pageFooterSection1});
            this.Name = "SampleDataReport";
            this.PageSettings.ContinuousPaper = false;
            this.PageSettings.Landscape = true;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Inch(0.25D), Telerik.Reporting.Drawing.Unit.Inch(0.25D), Telerik.Reporting.Drawing.Unit.Inch(0.25D), Telerik.Reporting.Drawing.Unit.Inch(0.25D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.Letter;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Inch(10.5D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
