// Stand-in for Telerik Reporting, namespace Telerik.Reporting.Drawing: units, sizes and styles as the
// QuaveTix report classes build them (written from those callers).
using System;
using System.Collections.Generic;

namespace Telerik.Reporting.Drawing
{
    internal enum UnitType
    {
        Inch,
        Point,
        Pixel,
    }

    /// <summary>
    /// A length in inches, points or pixels (96 per inch). Arithmetic and comparison convert the
    /// right operand to the left one's unit. Value is a float, because the callers pass it where a
    /// float is wanted (System.Drawing.Font's size).
    /// </summary>
    public struct Unit : IEquatable<Unit>
    {
        private Unit(double value, UnitType type)
        {
            Value = (float)value;
            Type = type;
        }

        public static Unit Zero => new Unit(0, UnitType.Inch);

        public float Value { get; }

        internal UnitType Type { get; }

        public static Unit Inch(double value) => new Unit(value, UnitType.Inch);

        public static Unit Point(double value) => new Unit(value, UnitType.Point);

        public static Unit Pixel(double value) => new Unit(value, UnitType.Pixel);

        private static double PointsPer(UnitType type) => type switch
        {
            UnitType.Inch => 72.0,
            UnitType.Pixel => 72.0 / 96.0,
            _ => 1.0,
        };

        private double Points => Value * PointsPer(Type);

        private static Unit FromPoints(double points, UnitType type) => new Unit(points / PointsPer(type), type);

        public static Unit operator +(Unit a, Unit b) => FromPoints(a.Points + b.Points, a.Type);

        public static Unit operator -(Unit a, Unit b) => FromPoints(a.Points - b.Points, a.Type);

        public static Unit operator *(Unit a, int factor) => new Unit(a.Value * factor, a.Type);

        public static Unit operator *(int factor, Unit a) => new Unit(a.Value * factor, a.Type);

        public static bool operator ==(Unit a, Unit b) => a.Equals(b);

        public static bool operator !=(Unit a, Unit b) => !a.Equals(b);

        public static bool operator >(Unit a, Unit b) => a.Points > b.Points;

        public static bool operator <(Unit a, Unit b) => a.Points < b.Points;

        public static bool operator >=(Unit a, Unit b) => a.Points >= b.Points;

        public static bool operator <=(Unit a, Unit b) => a.Points <= b.Points;

        public bool Equals(Unit other) => Points.Equals(other.Points);

        public override bool Equals(object obj) => obj is Unit other && Equals(other);

        public override int GetHashCode() => Points.GetHashCode();

        public override string ToString() => Value + (Type == UnitType.Inch ? "in" : Type == UnitType.Point ? "pt" : "px");
    }

    public struct PointU
    {
        public PointU(Unit x, Unit y)
        {
            X = x;
            Y = y;
        }

        public Unit X { get; }

        public Unit Y { get; }
    }

    public struct SizeU
    {
        public SizeU(Unit width, Unit height)
        {
            Width = width;
            Height = height;
        }

        public Unit Width { get; }

        public Unit Height { get; }
    }

    public class MarginsU
    {
        public MarginsU(Unit left, Unit right, Unit top, Unit bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public Unit Left { get; set; }

        public Unit Right { get; set; }

        public Unit Top { get; set; }

        public Unit Bottom { get; set; }
    }

    public enum HorizontalAlign
    {
        Left,
        Center,
        Right,
    }

    public enum VerticalAlign
    {
        Top,
        Middle,
        Bottom,
    }

    public enum BorderType
    {
        None,
        Solid,
        Double,
    }

    public enum ImageSizeMode
    {
        BestFit,
        ScaleProportional,
        Stretch,
    }

    /// <summary>The look of a report item.</summary>
    public class Style
    {
        public System.Drawing.Color BackgroundColor { get; set; }

        public System.Drawing.Color Color { get; set; }

        public HorizontalAlign TextAlign { get; set; }

        public VerticalAlign VerticalAlign { get; set; }

        public Font Font { get; } = new Font();

        public Padding Padding { get; } = new Padding();

        public BorderStyle BorderStyle { get; } = new BorderStyle();

        public BorderColor BorderColor { get; } = new BorderColor();

        public BorderWidth BorderWidth { get; } = new BorderWidth();
    }

    public class Font
    {
        public string Name { get; set; }

        public Unit Size { get; set; } = Unit.Point(10);

        public bool Bold { get; set; }

        public bool Underline { get; set; }
    }

    public class Padding
    {
        public Unit Left { get; set; }

        public Unit Right { get; set; }

        public Unit Top { get; set; }

        public Unit Bottom { get; set; }
    }

    public class BorderStyle
    {
        public BorderType Default { get; set; }

        public BorderType Left { get; set; }

        public BorderType Right { get; set; }

        public BorderType Top { get; set; }

        public BorderType Bottom { get; set; }
    }

    public class BorderColor
    {
        public System.Drawing.Color Default { get; set; }
    }

    public class BorderWidth
    {
        public Unit Default { get; set; }
    }

    /// <summary>Picks the items a style rule applies to.</summary>
    public interface ISelector
    {
    }

    /// <summary>Selects the items of one type.</summary>
    public class TypeSelector : ISelector
    {
        public TypeSelector(Type type)
        {
            Type = type;
        }

        internal Type Type { get; }
    }

    /// <summary>A style for the items its selectors pick (report StyleSheet).</summary>
    public class StyleRule
    {
        public List<ISelector> Selectors { get; } = new List<ISelector>();

        public Style Style { get; } = new Style();
    }

    /// <summary>A style applied where all its filters hold (ConditionalFormatting).</summary>
    public class FormattingRule
    {
        public FilterCollection Filters { get; } = new FilterCollection();

        public Style Style { get; } = new Style();
    }
}
