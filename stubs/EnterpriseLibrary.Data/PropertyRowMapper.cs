// Stands in for Enterprise Library Data's default row mapping (MapBuilder<T>.BuildAllProperties): each column
// goes into the public settable property of the same name.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    internal class PropertyRowMapper<TResult> : IRowMapper<TResult> where TResult : new()
    {
        private static readonly Dictionary<string, PropertyInfo> Properties = typeof(TResult)
            .GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanWrite && p.GetIndexParameters().Length == 0)
            .GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);

        public TResult MapRow(IDataRecord row)
        {
            var result = new TResult();
            for (var i = 0; i < row.FieldCount; i++)
            {
                // A column with no property of its name is skipped here, and a property with no
                // column keeps its default; Enterprise Library's BuildAllProperties mapping reads
                // a column for every settable property and throws when the result has no such
                // column.
                if (!Properties.TryGetValue(row.GetName(i), out var property) || row.IsDBNull(i))
                    continue;
                property.SetValue(result, Convert(row.GetValue(i), property.PropertyType));
            }
            return result;
        }

        private static object Convert(object value, Type propertyType)
        {
            var type = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            if (type.IsInstanceOfType(value))
                return value;
            if (type.IsEnum)
                return value is string name ? Enum.Parse(type, name, true) : Enum.ToObject(type, value);
            if (type == typeof(Guid))
                return value is byte[] bytes ? new Guid(bytes) : Guid.Parse(value.ToString());
            if (type == typeof(TimeSpan) && value is DateTime time)
                return time.TimeOfDay;
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
