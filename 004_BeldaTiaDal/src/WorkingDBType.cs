/*
 * Database kinds returned by IDataAccessor.GetDBType, plus NotDetermined.
 */
namespace BeldaTia.Dal
{
    public enum WorkingDBType { Firebird, SQL2005, SQL2008, NotDetermined };
}
