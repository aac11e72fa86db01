using System;
using System.Collections.Generic;
using System.Linq;

namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
    public class DataToDeleteAndUpdateSorter
    {
        /// <summary>
        /// For each pair i &lt; j of categoryIds, rows carrying categoryIds[j] go to updateFunction
        /// with target categoryIds[i], and those same rows then go to deleteFunction. The
        /// order of categoryIds therefore decides which id is kept.
        /// </summary>
        public void Sort<T, TU>(IDictionary<T, List<TU>> dataFromDb, List<int> categoryIds, 
                                                            Action<List<TU>, int> updateFunction, Action<List<TU>> deleteFunction)
            where TU : ICategoryRelatedData<TU>
        {
            for ( int i = 0; i < categoryIds.Count; i++ )
            {
                int id = categoryIds[i];
                for ( int j = i + 1; j < categoryIds.Count; j++ )
                {
                    int categoryId = categoryIds[j];
                    foreach( var keyAndValueList in dataFromDb )
                    {
                        // Filtering is done per dictionary key, so updates and deletes are issued
                        // one group (day or statistics id) at a time.
                        var dataToUpdate = keyAndValueList.Value.Where( d => d.CategoryId == categoryId ).ToList();
                        if(dataToUpdate.Count > 0)
                            updateFunction( dataToUpdate, id );

                        var dataToDelete = keyAndValueList.Value.Where( d => d.CategoryId == categoryId ).ToList();

                        if(dataToDelete.Count > 0)
                            deleteFunction( dataToDelete );
                    }
                }
            }
        }
    }
}
