/*
 * Names three binary input points, each tagged with its zero-based number as text and a label
 * counted from 1.
 */
using SMAH1.Attributes;


namespace RALNORIA.Base.DnpMap
{
    public enum BinaryInputField
    {
        [Descriptions("0", "Binary Input 1")]
        BinaryInput1,
        
        [Descriptions("1", "Binary Input 2")]
        BinaryInput2,
        
        [Descriptions("2", "Binary Input 3")]
        BinaryInput3,
    }
    
}
