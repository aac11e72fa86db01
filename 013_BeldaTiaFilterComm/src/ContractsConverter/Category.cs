

/*
 * Wraps an integer category value and narrows it to sbyte or ushort.
 */
namespace BeldaTia.FilterComm.ContractsConverter
{
    public class Category
    {
        public int Value { get; set; }

        public Category()
        {
            Value = 0;
        }

        public Category(Category old)
        {
            Value = old.Value;
        }

        public sbyte AsContractCategory()
        {
            // The cast is unchecked by default, so values outside -128..127 wrap, e.g. 200 becomes
            // -56.
            return (sbyte)(Value);
        }

        public ushort AsRemoteCategory()
        {
            return (ushort)(Value);
        }
    }
}
