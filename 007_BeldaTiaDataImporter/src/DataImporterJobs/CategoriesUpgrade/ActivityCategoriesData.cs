/*
 * Mutable record for one activity-category statistics row: column-name constants, the row's
 * counters, and a merge that adds another row's counters into this one.
 */
namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
	public class ActivityCategoriesData : ICategoryRelatedData<ActivityCategoriesData>
	{
		public const string ActivityStatisticsIdFieldName = "ActivityStatisticsId";
		public const string CategoryIdFieldName = "CategoryID";
		public const string HitsFieldName = "Hits";
		public const string DownloadFieldName = "Download";
		public const string UploadFieldName = "Upload";

		public int ActivityStatisticsId { get; set; }
		public int CategoryId { get; set; }
		public long Hits { get; set; }
		public long Download { get; set; }
		public long Upload { get; set; }


		public void AddData(ActivityCategoriesData other)
		{
			// Adds counters only when both rows share ActivityStatisticsId and differ in
			// CategoryId; e.g. (5, category 3, Hits 2) absorbing (5, category 9, Hits 4) ends with
			// Hits 6, while a same-category or other-statistics row changes nothing.
			if (ActivityStatisticsId != other.ActivityStatisticsId ||
				CategoryId == other.CategoryId)
			{
				return;
			}

			Hits += other.Hits;
			Download += other.Download;
			Upload += other.Upload;
		}
	}
}
