/*
 * A saved graph whose per-axis settings live in a single column. ConfigDbContext converts the
 * whole AxisSettings list with HasJsonConversion. As a result, GraphAxisSettings, GraphAxisSeries,
 * GraphAxisScale and GraphControlLine have no tables or keys of their own and exist only inside
 * that value.
 */
using System;
using System.Collections.Generic;

namespace Database.Model
{
    public class Graph
    {
        public int GraphId { get; set; }

        public string Name { get; set; }

        public DateTime? DataStartDate { get; set; }

        public DateTime? DataEndDate { get; set; }

        public List<GraphAxisSettings> AxisSettings { get; set; }

        public string CreatedByUsername { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime LastAccessed { get; set; }
    }

    public class GraphAxisSettings
    {
        /// <summary>
        /// Series and ControlLines start as empty lists, so a newly constructed axis has none
        /// rather than null.
        /// </summary>
        public List<GraphAxisSeries> Series { get; set; } = new List<GraphAxisSeries>();

        public List<GraphControlLine> ControlLines { get; set; } = new List<GraphControlLine>();

        public int Type { get; set; }

        public bool Norm { get; set; }

        public bool NormFeetCubed { get; set; }

        public bool NormLiters { get; set; }

        public bool NormMilliliters { get; set; }

        public bool NormMeterCubed { get; set; }

        public GraphAxisScale AxisScale { get; set; }
    }

    public class GraphAxisSeries
    {
        public string Color { get; set; }

        public string DataType { get; set; }

        public string Location { get; set; }
    }

    public class GraphAxisScale
    {
        public bool UseLinearAxis { get; set; }

        public bool UseAutoScale { get; set; }

        /// <summary>
        /// Min and Max are nullable, so an axis may leave either bound unset.
        /// </summary>
        public double? Min { get; set; }

        public double? Max { get; set; }
    }

    public class GraphControlLine
    {
        public string Color { get; set; }

        public string Label { get; set; }

        public int Pattern { get; set; }

        public int StrokeThickness { get; set; }

        public double? Value { get; set; }
    }
}
