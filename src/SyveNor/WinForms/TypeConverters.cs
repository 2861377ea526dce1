/*
 * Two property-grid converters: one shows each enum value as its DescriptionAttribute text and
 * turns that text back into the value, and the other limits a string property to the static
 * AvaialbleValues array.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace SyveNor.WinForms
{
    /// <summary>
    /// Shows and accepts each enum member by its Description text, or by its name when it has
    /// none.
    /// </summary>
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        public EnumDescriptionTypeConverter(Type type) : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only a defined single value with a Description takes this path. An undefined number,
            // a combined flags value or a member without the attribute falls back to
            // EnumConverter.
            if (destinationType == typeof(string) && value != null && Enum.IsDefined(EnumType, value))
            {
                var attributes = (DescriptionAttribute[])EnumType.GetField(Enum.GetName(EnumType, value)).GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length > 0)
                    return attributes[0].Description;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Each field's description is compared exactly, case included, and text that matches
            // none, such as a member name, goes to EnumConverter. GetFields also returns the
            // enum's instance value field, which has no Description and so is skipped.
            foreach (var field in EnumType.GetFields())
            {
                var attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length > 0 && attributes[0].Description == value as string)
                    return field.GetValue(null);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>
    /// Offers the strings of AvaialbleValues as the only choices of a string property.
    /// </summary>
    public class ListTypeConverter : StringConverter
    {
        public static string[] AvaialbleValues { get; set; }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive makes the property grid offer only these values in a drop-down list.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(AvaialbleValues);
        }
    }
}
