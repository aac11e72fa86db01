/*
 * Mutable record for one daily category statistics row: column-name constants, the row's counters,
 * and a merge that adds another row's counters into this one.
 */
using System; 

namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
	public class CategoriesStatisticsData : ICategoryRelatedData<CategoriesStatisticsData>
	{
		public const string DateFieldName = "Date";
		public const string CategoryIdFieldName = "CategoryID";
		public const string BlocksFieldName = "Blocks";
		public const string HitsFieldName = "Hits";
		public const string DownloadFieldName = "Download";
		public const string UploadFieldName = "Upload";

		public DateTime Date { get; set; }
		public int CategoryId { get; set; }
		public long Blocks { get; set; }
		public long Hits { get; set; }
		public long Download { get; set; }
		public long Upload { get; set; }


		public void AddData(CategoriesStatisticsData other)
		{
			// Adds counters only when both rows share Date and differ in CategoryId; e.g. same
			// day, category 3 with Blocks 1 absorbing category 9 with Blocks 2 gives Blocks 3,
			// while a same-category or other-date row changes nothing.
			if (Date != other.Date ||
				CategoryId == other.CategoryId)
			{
				return;
			}

			Blocks += other.Blocks;
			Hits += other.Hits;
			Download += other.Download;
			Upload += other.Upload;
		}
	}
}
