/*
 * Immutable pair of two values of possibly different types, set only through the constructor.
 */
namespace BeldaTia.Dal.QueryBuilder {
    internal struct KeyTuple<KeyType1, KeyType2> {
        public readonly KeyType1 item1;
        public readonly KeyType2 item2;

        public KeyTuple(KeyType1 item1, KeyType2 item2) {
            this.item1 = item1;
            this.item2 = item2;
        }
    }
}
