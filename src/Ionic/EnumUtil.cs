using System;
using System.ComponentModel;

namespace Ionic
{
    /// <summary>
    /// Comparison of a selection criterion, e.g. "size &gt; 1000".
    /// </summary>
    internal enum ComparisonOperator
    {
        [Description(">")]
        GreaterThan,
        [Description(">=")]
        GreaterThanOrEqualTo,
        [Description("<")]
        LesserThan,
        [Description("<=")]
        LesserThanOrEqualTo,
        [Description("=")]
        EqualTo,
        [Description("!=")]
        NotEqualTo
    }

    /// <summary>
    /// How a compound criterion joins its two sides.
    /// </summary>
    internal enum LogicalConjunction
    {
        NONE,
        AND,
        OR,
        XOR
    }

    internal static class EnumUtil
    {
        /// <summary>The value's Description attribute, else its name.</summary>
        internal static string GetDescription(Enum value)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
    }
}
