/*
 * Records tied to a settable category id that can merge another record's data, with contravariant
 * T.
 */
namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
    public interface ICategoryRelatedData<in T>
    {
        int CategoryId { get; set; }
        void AddData(T other);
    }
}
