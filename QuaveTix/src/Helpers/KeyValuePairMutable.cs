/*
 * A generic key and value pair whose members can be reassigned after construction; the
 * parameterless constructor sets both to their type defaults, such as null or zero.
 */
namespace QuaveTix.Helpers
{
    public class KeyValuePairMutable<TKey, TValue>
    {
        public TKey Key { get; set; }
        public TValue Value { get; set; }

        public KeyValuePairMutable ()
        {
            Key = default;
            Value = default;
        }

        public KeyValuePairMutable(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }
    }
}
