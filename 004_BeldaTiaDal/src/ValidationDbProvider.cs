/*
 * DbProviderBase whose Configuration returns the DatabaseSettings given to its constructor, stored
 * as passed and never reassigned afterwards.
 */
using System.Data.Common;

using BeldaTia.Common.Data;
using BeldaTia.Dal.QueryBuilder;

namespace BeldaTia.Dal
{
    public class ValidationDbProvider : DbProviderBase
    {
        private DatabaseSettings configuration;

        public ValidationDbProvider(DatabaseSettings configuration)
        {
            this.configuration = configuration;
        }

        protected override DatabaseSettings Configuration
        {
            get { return this.configuration; }
        }
    }
}
