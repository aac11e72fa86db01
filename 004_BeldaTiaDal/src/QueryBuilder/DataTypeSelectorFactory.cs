/*
 * Returns the selector for a data type from a dictionary filled once in the constructor, so every
 * call for the same type gets the same selector instance. DataType.None is mapped to null
 * explicitly, and any type missing from the dictionary also gives null, so callers must handle
 * null.
 */
using System.Collections.Generic;
namespace BeldaTia.Dal.QueryBuilder
{
    class DataTypeSelectorFactory
    {
        private Dictionary<BeldaTia.Common.Data.DataType, IDataTypeSelector> dataTypeSelectorDictionary;

        public DataTypeSelectorFactory()
        {
            dataTypeSelectorDictionary = new Dictionary<Common.Data.DataType, IDataTypeSelector>()
            {
                { BeldaTia.Common.Data.DataType.Application, new ApplicationDataSelector() },
                { BeldaTia.Common.Data.DataType.Websites, new WebsitesDataSelector() },
                { BeldaTia.Common.Data.DataType.None, null}
            };
        }

        public IDataTypeSelector GetSpecificDataTypeSelector(BeldaTia.Common.Data.DataType dataType)
        {
            if (dataTypeSelectorDictionary.ContainsKey(dataType))
            {
                return dataTypeSelectorDictionary[dataType];
            }
            else
            {
                return null;
            }
        }
    }
}
