/*
 * Chooses the Firebird or SQL Server implementation of the data accessor and of the query builder
 * from the database type in the current settings. The base class reads that type through the
 * abstract Configuration property on every call, and DbProvider supplies it from the MEF-imported
 * general settings. GetDataAccessor builds a new accessor each time. GetPoolDataAccessor keeps one
 * accessor per provider and replaces it when the configured type changes.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;
using BeldaTia.Dal.Firebird;
using BeldaTia.Dal.QueryBuilder;
using BeldaTia.Dal.SqlServer;

namespace BeldaTia.Dal
{
    public abstract class DbProviderBase
    {
        private IDataAccessor sigletonInstance = null;
        /// <summary>
        /// Starts as Firebird, so the first call with MsSql configured also clears the Firebird
        /// client pools.
        /// </summary>
        private DatabaseType CurrentDBType = DatabaseType.Firebird;

        protected abstract DatabaseSettings Configuration { get; }

        public virtual Select GetEmptySelect()
        {
            switch (Configuration.DatabaseType)
            {
                case DatabaseType.MsSql:
                    return new SqlSelect();
                case DatabaseType.Firebird:
                    return new FBSelect();
                default:
                    return null;
            }
        }

        public virtual IDataAccessor GetPoolDataAccessor()
        {
            var databaseType = Configuration.DatabaseType;
            // A change of type drops the cached accessor. When the switch is away from Firebird,
            // the FirebirdClient connection pools are cleared as well.
            if (CurrentDBType != databaseType)
            {
                sigletonInstance = null;

                if (CurrentDBType == DatabaseType.Firebird)
                    FirebirdSql.Data.FirebirdClient.FbConnection.ClearAllPools();
            }

            if (sigletonInstance == null)
            {
                // For a type not listed here the cache stays null, so null is returned and the
                // next call tries again.
                switch (databaseType)
                {
                    case DatabaseType.MsSql:
                        sigletonInstance = new SqlDataAccessor();
                        break;
                    case DatabaseType.Firebird:
                        sigletonInstance = new FBDataAccessor();
                        break;
                }

                CurrentDBType = databaseType;

                return sigletonInstance;
            }
            else
            {
                return sigletonInstance;
            }
        }

        public IDataAccessor GetDataAccessor()
        {
            switch (Configuration.DatabaseType)
            {
                case DatabaseType.MsSql:
                    return new SqlDataAccessor();
                case DatabaseType.Firebird:
                    return new FBDataAccessor();
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Encapsulate access to embeded database <see cref="IDataAccessor"/> access
    /// </summary>
    public class DbProvider : DbProviderBase
    {
        [Import]
        public IGeneralSettings GeneralSettings { get; set; }

        public DbProvider()
        {
            // Fills GeneralSettings through MEF. Configuration dereferences it, so composition has
            // to finish before any accessor or builder is requested.
            CatalogManager.Instance.ComposeParts(this);
        }

        protected override DatabaseSettings Configuration
        {
            get
            {
                return this.GeneralSettings.GetDatabaseSettings();
            }
        }
    }
}
