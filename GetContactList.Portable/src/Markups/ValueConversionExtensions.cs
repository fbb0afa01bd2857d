/*
 * Converts an object, expected to be a string, to a requested type by trying these in order: a
 * cached TypeConverter, enum parsing, a converter named by a TypeConverterAttribute, a font-size
 * converter for one named double property, and finally Convert.ChangeType with the invariant
 * culture. Converters built from attributes are cached per target type in a static dictionary
 * shared across calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Xamarin.Forms;


namespace GetContactList.Portable.Markups
{
    public static class ValueConversionExtensions
    {
        /// <summary>
        /// Keyed by target type and filled only in the attribute branch, so enum and plain types
        /// never reach it.
        /// </summary>
        static Dictionary<Type, TypeConverter> converters = new Dictionary<Type, TypeConverter>();
        public static object ConvertTo(this object value, Type toType, BindableProperty bindableProperty)
        {
            TypeConverter converter;

            if (converters.TryGetValue(toType, out converter)) //see if we've created this TypeConverter already
            {
                return converter.ConvertFromInvariantString((string)value);
            }

            if (toType.IsEnum)
                return System.Enum.Parse(toType, (string)value);

            // Only types whose namespace starts with this prefix have their attribute inspected.
            if (toType.Namespace.StartsWith(StringTable.bz(432482744)))
            {
                var tcAttribute = toType.GetCustomAttribute<Xamarin.Forms.TypeConverterAttribute>(true);
                if (tcAttribute != null && tcAttribute.ConverterTypeName != null)
                {
                    var tc = System.Type.GetType(tcAttribute.ConverterTypeName);
                    converter = (Xamarin.Forms.TypeConverter)System.Activator.CreateInstance(tc);
                    converters.Add(toType, converter);
                    return converter.ConvertFromInvariantString((string)value);
                }
            }

            if (bindableProperty != null && toType == typeof(double) && bindableProperty.PropertyName.Equals(StringTable.bz(432482388), System.StringComparison.InvariantCultureIgnoreCase))
            {
                return new FontSizeConverter().ConvertFromInvariantString((string)value);
            }

            //default
            return System.Convert.ChangeType(value, toType, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
