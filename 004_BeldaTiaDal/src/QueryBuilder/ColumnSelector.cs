/*
 * Generic keyed registry of column handler builders: subclasses register builders by key, and
 * GetColumnDataForKey asks the matching builder for a handler.
 */
using System.Collections.Generic;

namespace BeldaTia.Dal.QueryBuilder {
	internal class ColumnSelector<KeyType> : IColumnSelector<KeyType> {
        Dictionary<KeyType, ISeletedColumnHandlerBuilder> builderDictionary;

		public ColumnSelector() {
            this.builderDictionary = new Dictionary<KeyType, ISeletedColumnHandlerBuilder>();
		}

		public void AddColumnBuilder(KeyType key, ISeletedColumnHandlerBuilder builder) {
			// Dictionary.Add throws ArgumentException on a repeated key, so each key can be
			// registered only once.
			builderDictionary.Add(key, builder);
		}

		public void AddColumnBuilder<BuilderType>(KeyType key, BuilderType builder) where BuilderType : ISeletedColumnHandlerBuilder {
			builderDictionary.Add(key, builder);
		}

		/// <summary>
		/// Unknown keys yield null instead of throwing.
		/// </summary>
		public virtual ISelectedColumnHandler GetColumnDataForKey(KeyType key) {
			if (builderDictionary.ContainsKey(key)) {
                return builderDictionary[key].GetColumn();
			}
			return null;
		}
	}
}
