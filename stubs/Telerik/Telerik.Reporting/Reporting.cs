// Stand-in for Telerik Reporting, namespace Telerik.Reporting: the report model (report, sections, items,
// groups, filters, report sources) as the QuaveTix report classes build it, written from those callers.
// It holds what the designer code sets; evaluating "= ..." expressions and laying out pages are not
// rebuilt (see Processing.ReportProcessor).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    /// <summary>A document that can be rendered.</summary>
    public interface IReportDocument
    {
    }

    /// <summary>Where a report comes from.</summary>
    public abstract class ReportSource
    {
    }

    /// <summary>A report given as an instance.</summary>
    public class InstanceReportSource : ReportSource
    {
        public IReportDocument ReportDocument { get; set; }
    }

    [Flags]
    public enum AnchoringStyles
    {
        None = 0,
        Left = 1,
        Right = 2,
    }

    public enum FilterOperator
    {
        Equal,
    }

    public enum GroupKeepTogether
    {
        None,
        FirstDetail,
    }

    /// <summary>The base of every report item: name, style, children and data binding event.</summary>
    public abstract class ReportItemBase
    {
        public string Name { get; set; }

        public Style Style { get; } = new Style();

        public bool Visible { get; set; } = true;

        public List<ReportItemBase> Items { get; } = new List<ReportItemBase>();

        public List<FormattingRule> ConditionalFormatting { get; } = new List<FormattingRule>();

        /// <summary>Raised for each processed item while rendering (rendering is not rebuilt).</summary>
        public event EventHandler ItemDataBound;
    }

    /// <summary>An item placed in a section.</summary>
    public abstract class ReportItem : ReportItemBase
    {
        public PointU Location { get; set; }

        public SizeU Size { get; set; }

        public AnchoringStyles Anchoring { get; set; }
    }

    public abstract class TextItemBase : ReportItem
    {
        public string Value { get; set; }

        public bool CanGrow { get; set; }

        public bool TextWrap { get; set; } = true;

        public string Format { get; set; }
    }

    public class TextBox : TextItemBase
    {
    }

    public class HtmlTextBox : TextItemBase
    {
    }

    public class PictureBox : ReportItem
    {
        public object Value { get; set; }

        public string MimeType { get; set; }

        public ImageSizeMode Sizing { get; set; }
    }

    public class SubReport : ReportItem
    {
        public ReportSource ReportSource { get; set; }
    }

    public abstract class ReportSectionBase : ReportItemBase
    {
        public Unit Height { get; set; }

        public bool CanShrink { get; set; }
    }

    public class DetailSection : ReportSectionBase
    {
    }

    public class PageHeaderSection : ReportSectionBase
    {
    }

    public class PageFooterSection : ReportSectionBase
    {
    }

    public class ReportHeaderSection : ReportSectionBase
    {
    }

    public class ReportFooterSection : ReportSectionBase
    {
    }

    public class GroupHeaderSection : ReportSectionBase
    {
        public bool PrintOnEveryPage { get; set; }
    }

    public class GroupFooterSection : ReportSectionBase
    {
    }

    /// <summary>Rows grouped by its groupings, with a header and footer per group.</summary>
    public class Group
    {
        public string Name { get; set; }

        public GroupHeaderSection GroupHeader { get; set; }

        public GroupFooterSection GroupFooter { get; set; }

        public GroupKeepTogether GroupKeepTogether { get; set; }

        public List<Grouping> Groupings { get; } = new List<Grouping>();
    }

    /// <summary>The expression a group is keyed by.</summary>
    public class Grouping
    {
        public Grouping(string expression)
        {
            Expression = expression;
        }

        internal string Expression { get; }
    }

    /// <summary>A condition: expression, operator, value.</summary>
    public class Filter
    {
        public Filter(string expression, FilterOperator @operator, string value)
        {
            Expression = expression;
            Operator = @operator;
            Value = value;
        }

        internal string Expression { get; }

        internal FilterOperator Operator { get; }

        internal string Value { get; }
    }

    public class FilterCollection : List<Filter>
    {
        public void Add(string expression, FilterOperator @operator, string value)
        {
            Add(new Filter(expression, @operator, value));
        }
    }

    public class PageSettings
    {
        public MarginsU Margins { get; set; }

        public bool Landscape { get; set; }

        public bool ContinuousPaper { get; set; }

        public System.Drawing.Printing.PaperKind PaperKind { get; set; }
    }

    /// <summary>A report: its sections (Items), groups, style sheet, page settings and data.</summary>
    public class Report : ReportItemBase, IReportDocument, ISupportInitialize
    {
        public virtual object DataSource { get; set; }

        public string DocumentName { get; set; }

        public Unit Width { get; set; }

        public List<Group> Groups { get; } = new List<Group>();

        public List<StyleRule> StyleSheet { get; } = new List<StyleRule>();

        public PageSettings PageSettings { get; } = new PageSettings();

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
