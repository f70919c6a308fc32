// Stand-in for Telerik Reporting, namespaces Telerik.Reporting.Processing and .Expressions: the processor
// QuaveTix calls to render a report, the processed items its ItemDataBound handlers receive, and the
// user aggregate interface. Rendering is not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    /// <summary>Renders reports.</summary>
    public class ReportProcessor
    {
        /// <summary>
        /// Not rebuilt: laying out a report and writing it as PDF (or any format) is the work of the
        /// library this stand-in does not replace, so it throws rather than return a false document.
        /// </summary>
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            throw new NotSupportedException("Report rendering (" + format + ") is not rebuilt by the Telerik stand-in.");
        }
    }

    /// <summary>The rendered document.</summary>
    public class RenderingResult
    {
        public byte[] DocumentBytes { get; internal set; }
    }

    /// <summary>A processed item: the report item with its data row, as handed to ItemDataBound.</summary>
    public abstract class ProcessingElement
    {
        public Style Style { get; } = new Style();

        public Unit Width { get; set; }

        /// <summary>The data row the item is bound to, by field name.</summary>
        public IDictionary<string, object> DataObject { get; } = new Dictionary<string, object>();
    }

    public class TextBox : ProcessingElement
    {
        public object Value { get; set; }

        /// <summary>The text shown: the value as text.</summary>
        public string Text => Convert.ToString(Value) ?? string.Empty;
    }

    public class PictureBox : ProcessingElement
    {
        public System.Drawing.Image Image { get; set; }
    }
}

namespace Telerik.Reporting.Expressions
{
    /// <summary>A user aggregate: started, fed each row's values, merged, and read.</summary>
    public interface IAggregateFunction
    {
        void Init();

        void Accumulate(object[] values);

        void Merge(IAggregateFunction aggregateFunction);

        object GetValue();
    }

    /// <summary>Names a user aggregate for report expressions.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class AggregateFunctionAttribute : Attribute
    {
        public string Name { get; set; }
    }
}
