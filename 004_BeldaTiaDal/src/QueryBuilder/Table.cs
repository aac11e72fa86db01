/*
 * A table reference for a query: its name and its alias.
 */
namespace BeldaTia.Dal.QueryBuilder
{
    public struct Table
    {
        public string Name;
        public string Alias;
    }
}
