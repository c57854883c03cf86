/*
 * Turns a HarmonicType value into display titles and a register address taken from its first three
 * descriptions; ushort.Parse throws when the third is not a number from 0 to 65535. FullTitle
 * joins group and item as "Group: Item", or gives the item alone when the group is null or empty.
 */
using System;
using SMAH1;

namespace RALNORIA.Base.Modbus.Online
{
    public class HarmonicTypeInfo
    {
        public HarmonicTypeInfo(HarmonicType fld)
        {
            Type = fld;
            GroupTitle= EnumInfoBase<HarmonicType>.GetFieldDescription(fld,0);
            ItemTitle = EnumInfoBase<HarmonicType>.GetFieldDescription(fld,1);
            Address = ushort.Parse( EnumInfoBase<HarmonicType>.GetFieldDescription(fld,2));
        }

        public HarmonicType Type { get; protected set; }
        public string GroupTitle { get; protected set; }
        public string ItemTitle { get; protected set; }
        public ushort Address { get; protected set; }

        public string FullTitle 
        { 
            get 
            {
                if (string.IsNullOrEmpty(GroupTitle)) return ItemTitle;

                return GroupTitle + ": " + ItemTitle;
            
            } 
        }
    }
}
