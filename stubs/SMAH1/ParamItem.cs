// Stand-in for the author's helper library SMAH1 (not served anywhere), written from its callers.
namespace SMAH1.Forms
{
    /// <summary>A name and a value, for DisplayMember "Name" and ValueMember "Value".</summary>
    public class ParamItem<TName, TValue>
    {
        public ParamItem(TName name, TValue value)
        {
            Name = name;
            Value = value;
        }

        public TName Name { get; }
        public TValue Value { get; }
    }
}
