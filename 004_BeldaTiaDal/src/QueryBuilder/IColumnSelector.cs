/*
 * Maps a key to the handler for the column selected for that key.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    interface IColumnSelector<KeyType>
    {
        ISelectedColumnHandler GetColumnDataForKey(KeyType key);
    }
}
