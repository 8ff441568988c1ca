// Small stand-in replacement for the ijw libraries (no package registry serves them):
// only the members this project calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ijw.Next
{
    /// <summary>
    /// 类型转换扩展 / Conversions, all with the invariant culture.
    /// </summary>
    public static class ConvertExtensions
    {
        public static decimal ToDecimal(this string s) => decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);

        public static decimal ToDecimal(this int i) => i;

        public static decimal ToDecimal(this double d) => (decimal)d;

        public static DateTime ToDateTime(this object obj) => Convert.ToDateTime(obj, CultureInfo.InvariantCulture);

        /// <summary>
        /// The text of obj, or fallback for null or DBNull.
        /// </summary>
        public static string ToStringAnyway(this object obj, string fallback)
            => obj == null || obj is DBNull ? fallback : Convert.ToString(obj, CultureInfo.InvariantCulture);

        /// <summary>
        /// The number in obj, or null where there is none.
        /// </summary>
        public static decimal? ToDecimalAnyway(this object obj)
            => decimal.TryParse(obj.ToStringAnyway(""), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : null;

        /// <summary>
        /// Drops text from the end of sb when sb ends with it.
        /// </summary>
        public static StringBuilder RemoveLast(this StringBuilder sb, string text)
            => sb.ToString().EndsWith(text) ? sb.Remove(sb.Length - text.Length, text.Length) : sb;

        public static bool In<T>(this T value, params T[] items) => items.Contains(value);
    }
}

namespace ijw.Next.Collection
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }
    }
}

namespace ijw.Next.Reflection
{
    /// <summary>
    /// 反射扩展 / Public properties by name, and attribute look-ups.
    /// </summary>
    public static class ReflectionExtensions
    {
        /// <summary>
        /// The public property's value, null when obj has no such property.
        /// </summary>
        public static object Get(this object obj, string name) => obj.GetType().GetProperty(name)?.GetValue(obj);

        public static T Get<T>(this object obj, string name) => obj.Get(name) is T value ? value : default;

        /// <summary>
        /// Sets the public property, converting text or a number to its type with the invariant culture.
        /// </summary>
        public static void Set(this object obj, string name, object value)
        {
            var property = obj.GetType().GetProperty(name);
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            property.SetValue(obj, value == null ? null : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
        }

        public static TValue GetAttrValue<TAttr, TValue>(this PropertyInfo pi, Func<TAttr, TValue> selector, TValue fallback) where TAttr : Attribute
            => pi.FirstAttributeOrDefault<TAttr>() is TAttr attr ? selector(attr) : fallback;

        public static TAttr FirstAttributeOrDefault<TAttr>(this PropertyInfo pi) where TAttr : Attribute
            => pi.GetCustomAttributes<TAttr>(true).FirstOrDefault();
    }
}

namespace ijw.Next.AppConfig
{
    /// <summary>
    /// 配置基类 / Base of the project's settings classes.
    /// </summary>
    public abstract class Config
    {
    }
}
