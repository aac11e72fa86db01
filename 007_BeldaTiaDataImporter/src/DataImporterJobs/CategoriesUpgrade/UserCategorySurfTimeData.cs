/*
 * Represents one UserCategorySurfTime row: day, user, category and surf time. It holds the table's
 * column names as constants and provides AddData to sum another row's surf time into this one.
 */
using System;

namespace BeldaTia.DataImporter.DataImporterJobs.CategoriesUpgrade
{
    public class UserCategorySurfTimeData : ICategoryRelatedData<UserCategorySurfTimeData>
    {
        public const string DateFieldName = "Date";
        public const string UserIdFieldName = "UserID";
        public const string CategoryIdFieldName = "CategoryID";
        public const string SurfTimeFieldName = "SurfTime";

        public const int SurfTimeMax = 1440;
        
        public DateTime Date { get; set; }
        public int UserId { get; set; }
        public int CategoryId { get; set; }
        public long SurfTime { get; set; }
        
        /// <summary>
        /// Adds only rows for the same Date and UserID with a different CategoryID. For example 1000 + 600 is
        /// capped at 1440.
        /// </summary>
        public void AddData(UserCategorySurfTimeData other)
        {
            // Date is compared including its time part. SurfTime is only bounded above.
            if ( Date != other.Date || UserId != other.UserId || CategoryId == other.CategoryId )
                return;
            
            SurfTime += other.SurfTime;
            if(SurfTime > SurfTimeMax)
                SurfTime = SurfTimeMax;
        }
    }
}
