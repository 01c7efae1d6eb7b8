/*
 * Keeps a type expandable in a property grid, while ConvertTo returns null for every destination
 * type.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace GLAPPanel
{
        public class SimpleTypeConverter : ExpandableObjectConverter
        {
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                return null;
            }
        }
}
