/*
 * Holds an enum field's value, reading its title from description part 1 and its ushort index by
 * parsing description part 0.
 */
namespace RALNORIA.Base.DnpMap
{
    public class FieldInfo<T>
    { 
        protected FieldInfo(T fld)
        {
            Field = fld;
            Title = SMAH1.EnumInfoBase<T>.GetFieldDescription(fld, 1);
            Index = ushort.Parse(SMAH1.EnumInfoBase<T>.GetFieldDescription(fld, 0));
        }

        public T Field { get; protected set; }

        public string Title { get; protected set; }

        public ushort Index { get; protected set; }
    }
}
