// Stand-in for Telerik UI for WPF, namespace Telerik.Windows.Data: filter and sort descriptors as
// QuaveTix's grids use them. A filter descriptor tests an item's member against a value; the grid
// applies its descriptors to the items it shows.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Telerik.Windows.Data
{
    public enum FilterOperator
    {
        IsEqualTo,
        IsNotEqualTo,
        Contains,
    }

    /// <summary>An operator, a value and case sensitivity; tests a member value.</summary>
    public abstract class OperatorValueFilterDescriptorBase
    {
        private FilterOperator filterOperator;
        private object value;
        private bool isCaseSensitive;

        public FilterOperator Operator
        {
            get => filterOperator;
            set { filterOperator = value; OnChanged(); }
        }

        public object Value
        {
            get => value;
            set { this.value = value; OnChanged(); }
        }

        public bool IsCaseSensitive
        {
            get => isCaseSensitive;
            set { isCaseSensitive = value; OnChanged(); }
        }

        /// <summary>Called after a condition part changes.</summary>
        protected virtual void OnChanged()
        {
        }

        internal void Reset()
        {
            filterOperator = FilterOperator.IsEqualTo;
            value = null;
            isCaseSensitive = false;
            OnChanged();
        }

        internal bool Matches(object memberValue)
        {
            switch (Operator)
            {
                case FilterOperator.Contains:
                    var text = Convert.ToString(memberValue, CultureInfo.CurrentCulture) ?? string.Empty;
                    var part = Convert.ToString(Value, CultureInfo.CurrentCulture) ?? string.Empty;
                    return text.IndexOf(part, IsCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FilterOperator.IsNotEqualTo:
                    return !AreEqual(memberValue, Value);
                default:
                    return AreEqual(memberValue, Value);
            }
        }

        private bool AreEqual(object memberValue, object value)
        {
            if (memberValue == null || value == null)
            {
                return memberValue == null && value == null;
            }
            if (memberValue is string memberText && value is string valueText)
            {
                return string.Equals(memberText, valueText, IsCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase);
            }
            if (memberValue.GetType() != value.GetType() && value is IConvertible)
            {
                try
                {
                    var type = memberValue.GetType();
                    value = type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
                }
                catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException || e is ArgumentException)
                {
                    return false;
                }
            }
            return memberValue.Equals(value);
        }

        /// <summary>The value of a member path ("A.B") on an item, or null where a step is missing.</summary>
        internal static object GetMemberValue(object item, string memberPath)
        {
            foreach (var name in (memberPath ?? string.Empty).Split('.'))
            {
                if (item == null)
                {
                    return null;
                }
                var property = TypeDescriptor.GetProperties(item)[name];
                if (property == null)
                {
                    return null;
                }
                item = property.GetValue(item);
            }
            return item;
        }
    }

    /// <summary>Keeps the items whose member satisfies operator and value.</summary>
    public class FilterDescriptor : OperatorValueFilterDescriptorBase
    {
        public FilterDescriptor(string member, FilterOperator filterOperator, object filterValue)
        {
            Member = member;
            Operator = filterOperator;
            Value = filterValue;
        }

        public string Member { get; }

        internal bool SatisfiesFilter(object item) => Matches(GetMemberValue(item, Member));
    }

    /// <summary>A sort in one direction.</summary>
    public abstract class SortDescriptorBase
    {
        public ListSortDirection SortDirection { get; set; }

        /// <summary>The member path the items are ordered by.</summary>
        internal abstract string SortMember { get; }
    }

    /// <summary>Sorts by a member path.</summary>
    public class SortDescriptor : SortDescriptorBase
    {
        public string Member { get; set; }

        internal override string SortMember => Member;
    }
}
