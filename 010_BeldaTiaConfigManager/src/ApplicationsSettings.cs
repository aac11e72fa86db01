/*
 * Serves a read-only catalog of applications parsed from a CSV file in the application's Data
 * folder. The file path and the parsed list are each built on first use and then cached for the
 * shared MEF instance, so later edits to the file are not seen. Queries filter that cached list by
 * name prefix with paging, by ID, by name or by category. The single lookups return placeholder
 * entries instead of null.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using BeldaTia.Common;
using BeldaTia.Common.Data;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof (IApplicationsSettings))]
    public class ApplicationsSettings : IApplicationsSettings
    {
        /// <summary>
        /// Set by MEF after the parameterless constructor runs, or directly by the other
        /// constructor; the first query needs it to find the application path.
        /// </summary>
        [Import]
        private IGeneralSettings GeneralSettings { get; set; }
        private string applicationListFilePath = string.Empty;

        private string ApplicationListFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(this.applicationListFilePath))
                {
                    string applicationPath = this.GeneralSettings.GetApplicationInfo().ApplicationPath;
                    // An application path of C:\App gives C:\App\Data\applicationlist.csv.
                    this.applicationListFilePath = Path.Combine(applicationPath, @"Data", @"applicationlist.csv");
                }

                return this.applicationListFilePath;
            }
        }
        
        private IEnumerable<Application> applicationList;
        private IEnumerable<Application> ApplicationList
        {
            get
            {
                if (this.applicationList == null)
                {
                    // Parsed once, on first access; every later query reuses this sequence.
                    this.applicationList = new CsvSerializer().DeserializeFile<Application>(this.ApplicationListFilePath);
                }

                return this.applicationList;
            }
        }
        
        public ApplicationsSettings()
        {
            
        }

        public ApplicationsSettings(IGeneralSettings generalSettings)
        {
            this.GeneralSettings = generalSettings;
        }
        #region IApplicationsSettings Members

        public IEnumerable<Application> GetAllApplications()
        {
           return this.ApplicationList;            
        }

        public IEnumerable<Application> GetApplications(int startElement, int numberOfElements)
        {
            // An empty prefix matches every name, so this pages through the whole catalog.
            return this.GetApplications("", startElement, numberOfElements);
        }

        public IEnumerable<Application> GetApplications(string namePrefix, int startElement, int numberOfElements)
        {
            // Case is ignored by lowering both sides, and Skip and Take then page the matches.
            // Start 10 with count 5 gives the 11th to 15th matching applications, or fewer near
            // the end. The query runs only when it is enumerated.
            return from application in this.ApplicationList
                                      .Where(application => application.Name.ToLower().StartsWith(namePrefix.ToLower()))
                                      .Skip(startElement)
                                      .Take(numberOfElements)
                   select application;
        }

        public Application GetApplicationById(string appId)
        {
            // Exact, case-sensitive match on GUIDString, and the first hit wins. With no hit, a
            // placeholder comes back that uses the requested ID as both ID and name, with category
            // Unknown.
            return
                this.ApplicationList.Where(app => app.GUIDString.Equals(appId)).DefaultIfEmpty(new Application
                                                                                                   {
                                                                                                       GUIDString = appId,
                                                                                                       Name = appId,
                                                                                                       Category = "Unknown"
                                                                                                   }).First();
        }

        public Application GetApplicationByName(string appName)
        {
            // The same pattern by exact name; here the placeholder's GUIDString is empty.
            return this.ApplicationList.Where(app => app.Name.Equals(appName)).DefaultIfEmpty(new Application
                                                                                              {
                                                                                                  GUIDString =
                                                                                                      string.Empty,
                                                                                                  Name = appName,
                                                                                                  Category = "Unknown"
                                                                                              }).First();
        }
        
        public IEnumerable<Application> GetApplicationsByCategory(string category)
        {
            // The category match ignores case. The sequence is never empty: with no match it holds
            // one entry with an empty ID and name and the requested category.
            return
                this.ApplicationList.Where(
                    app =>
                    app.Category.Equals(category, System.StringComparison.InvariantCultureIgnoreCase))
                    .DefaultIfEmpty(new Application
                                        {
                                            GUIDString = string.Empty,
                                            Name = string.Empty,
                                            Category = category
                                        });
        }

        public IEnumerable<string> GetApplicationsCategories()
        {
            // Distinct uses ordinal string equality, so categories that differ only in case are
            // listed separately.
            return (from app in this.ApplicationList
                    select app.Category).Distinct();
        }

        public IEnumerable<Application> GetApplicationsForCategories(IEnumerable<string> categories)
        {
            // Here Contains is case-sensitive, and a missing category gives an empty result, not a
            // placeholder.
            return from app in this.ApplicationList
                   where categories.Contains(app.Category)
                   select app;
        }

        #endregion
    }
}
