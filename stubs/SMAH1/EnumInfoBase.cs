// Stand-in for the author's helper library SMAH1 (not served anywhere), written from its callers.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using SMAH1.Attributes;

namespace SMAH1
{
    /// <summary>Fields and descriptions of the enum T.</summary>
    public static class EnumInfoBase<T>
    {
        public static ReadOnlyCollection<T> GetFields()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().ToList().AsReadOnly();
        }

        /// <summary>The index-th [Descriptions] string, else [Description], else the field's name.</summary>
        public static string GetFieldDescription(T value, int index = 0)
        {
            string name = Enum.GetName(typeof(T), value);
            var field = typeof(T).GetField(name);
            var many = (DescriptionsAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionsAttribute));
            if (many != null && index < many.Descriptions.Length)
                return many.Descriptions[index];
            var one = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return one != null ? one.Description : name;
        }

        public static string[] GetFieldsDescription(int index)
        {
            return GetFields().Select(f => GetFieldDescription(f, index)).ToArray();
        }
    }
}
