/*
 * Delegate that reads from an IDataReader into a result object, given DALParameters.
 */
using System;
using System.Data;

namespace BeldaTia.Dal.QueryBuilder
{
    public delegate void ReadDataHandler(IDataReader reader, Object result, DALParameters parameters);
}
