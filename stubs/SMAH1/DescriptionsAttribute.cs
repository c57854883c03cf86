// Stand-in for the author's helper library SMAH1 (not served anywhere), written from its callers.
using System;

namespace SMAH1.Attributes
{
    /// <summary>Several descriptions of one enum field, read back by index with EnumInfoBase.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DescriptionsAttribute : Attribute
    {
        public DescriptionsAttribute(params string[] descriptions)
        {
            Descriptions = descriptions;
        }

        public string[] Descriptions { get; }
    }
}
