/*
 * Converts contract category data to the common type, copying the name list into a new list so the
 * two objects do not share it; null Names throws ArgumentNullException.
 */
using System.Collections.Generic;

namespace BeldaTia.FilterComm.ContractsConverter
{
    internal static class CategoryDataConverter
    {
        public static Common.Data.CategoryData ConvertCategoryData(Contracts.CategoryData data)
        {
            return new Common.Data.CategoryData(){ 
                                            Names = new List<string>(data.Names),
                                            ReputationIndex = data.ReputationIndex                                            
            };
        }
    }
}
