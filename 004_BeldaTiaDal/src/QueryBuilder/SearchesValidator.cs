/*
 * Helper checks that inputs are of the search kind, each throwing ArgumentException with the
 * caller's message. Every check lets a null argument pass, so callers can validate only the inputs
 * they have.
 */
using System;

namespace BeldaTia.Dal.QueryBuilder
{
    internal class SearchesValidator
    {
        public void ValidateTableSelector(ITableSelector tableSelector, string message)
        {
            SearchTableSelectorValidator validator = new SearchTableSelectorValidator();

            if (tableSelector != null && !validator.ValidateTableSelector(tableSelector))
            {
                throw new ArgumentException(message);
            }
        }

        public void ValidateEntityTypeWrapper(EntityTypeWrapperBase entityTypeWrapper, string message)
        {
            if (entityTypeWrapper != null && !entityTypeWrapper.IsSearchEntity)
            {
                throw new ArgumentException(message);
            }
        }

        public void ValidateDataFilter(DataFilterWrapperBase filterWrapper, string message)
        {
            if (filterWrapper != null && !filterWrapper.IsSearchFilter)
            {
                throw new ArgumentException(message);
            }
        }

        public void ValidateEntityTypeTableSelector(EntityTypeTableSelector tableSelector, string message)
        {
            // Only an empty MainTableIdColumnName fails; a null value is not equal to string.Empty
            // and passes.
            if (tableSelector != null && tableSelector.MainTableIdColumnName == string.Empty)
            {
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure. Because all checks
        /// share one message, the exception does not tell which check failed.
        /// </summary>
        public void ValidateAll(ITableSelector tableSelector, DataFilterWrapperBase filterWrapper,
            EntityTypeWrapperBase entityTypeWrapper, EntityTypeTableSelector entityTableSelector, string message)
        {
            ValidateTableSelector(tableSelector, message);
            ValidateEntityTypeWrapper(entityTypeWrapper, message);
            ValidateDataFilter(filterWrapper, message);
            ValidateEntityTypeTableSelector(entityTableSelector, message);
        }
    }
}
