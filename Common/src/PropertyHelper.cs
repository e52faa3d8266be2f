using System;

namespace Common
{
    public static class PropertyHelper
    {
        public static object GetValue(object obj, string propertyName)
        {
            return obj.GetType().GetProperty(propertyName).GetValue(obj);
        }

        /// <summary>
        /// The value is converted to the property's type when it is not one already (a decoded
        /// number may come as another integer type).
        /// </summary>
        public static void SetValue(object obj, string propertyName, object value)
        {
            var property = obj.GetType().GetProperty(propertyName);
            property.SetValue(obj, ChangeType(value, property.PropertyType));
        }

        internal static object ChangeType(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }

            type = Nullable.GetUnderlyingType(type) ?? type;

            return type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type);
        }
    }
}
