/*
 * Loads report definitions from a ReportTemplates.xml file and looks them up by id. The
 * serializable classes form a tree: Templates holds Template entries, each Template names an rdlc
 * file and holds ReportObjects, and each ReportObject holds the DALRequests for one data set.
 * ReportTemplates reads the whole tree once in its constructor and keeps only the template list.
 * GetReportTemplate answers by a linear search of that list.
 */
namespace BeldaTia.ConfigManager
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;
    using BeldaTia.Common;
    using BeldaTia.Common.Data;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <summary>
    /// Root of the deserialized file; only TemplatesList is kept after loading.
    /// </summary>
    [Serializable]
    [XmlRoot("ReportTemplates")]
    public class Templates
    {
        [DataMember]
        public List<Template> TemplatesList;
    }

    [Serializable]
    public class Template
    {
        [DataMember]
        public string id;

        [DataMember]
        public string rdlcName;

        [DataMember]
        public List<ReportObject> ReportObjects;

        [DataMember]
        public IList<string> ReportParameterNames;
    }

    [Serializable]
    public class ReportObject
    {
        [DataMember]
        public string Id;

        [DataMember]
        public string rdlcName;

        [DataMember]
        public string SubreportName;

        [DataMember]
        public string DataSetName;

        [DataMember]
        public List<DALRequest> DalRequests;

        [DataMember]
        public DalRequestSegmentationField DalRequestSegmentationField;
    }

    [Serializable]
    public class DALRequest
    {
        [DataMember]
        public string RequestName;

        [DataMember]
        public DALMethod DALMethod;

        [DataMember]
        public EntityType? EntityType;
        
        [DataMember]
        public StatisticInfo? StatisticInfo;
        
        [DataMember]
        public Metric? Metric;

        [DataMember]
        public TimeScaleType? TimeScaleType;

        [DataMember]
        public ReporterDataFilter ReporterDataFilter;

        [DataMember]
        public PageInfo PageInfo;

        [DataMember]
        public SortInfo SortInfo;

        [DataMember]
        public bool FormatBandWidthAsString;

        [DataMember]
        public bool FormatSurfTimeAsString;

        /// <summary>
        /// [OptionalField] lets data written without this field still be read; a missing value
        /// comes back as the type's default, here false.
        /// </summary>
        [DataMember]
        [OptionalField]
        public bool ForceExactSurfTimeCalculation;

        [DataMember]
        public bool IgnoreAllFilters;

        [DataMember]
        [OptionalField]
        public ReporterSearchDataFilter ReporterSearchDataFilter;

        [OptionalField]
        [DataMember]
        public SearchEntityType? SearchEntityType;

        [DataMember]
        [OptionalField]
        public SearchSort SearchSort;
    }

    [Serializable]
    public class DalRequestSegmentationField
    {
        [DataMember]
        public EntityType EntityType;

        [DataMember]
        public string fieldName;

        [DataMember]
        public string parentDataSetName;

        [DataMember]
        [OptionalField]
        public SearchEntityType SearchEntityType;
    }
    public class ReportTemplates
    {
        public ReportTemplates()
        {
            this.LoadReportTemplates();
        }

        public ReportTemplates(string path)
        {
            // A null or empty path falls back to the Data folder under the application path; see
            // FilePath.
            this.currentPath = path;
            this.LoadReportTemplates();
        }

        private string FilePath
        {
            get
            {
                var generalSettings = new GeneralSettings();

                // Example: path "D:\Reports" gives "D:\Reports\ReportTemplates.xml"; without a
                // path the file is the application path plus "Data\ReportTemplates.xml".
                if (this.currentPath == null || this.currentPath == "")
                {
                    return Path.Combine(generalSettings.GetApplicationInfo().ApplicationPath, "Data", "ReportTemplates.xml");
                }

                return Path.Combine(this.currentPath, "ReportTemplates.xml");
            }
        }

        public Template GetReportTemplate(string reportId)
        {
            // rptTemplates stays null when loading failed, so every lookup then returns null
            // instead of throwing.
            if (this.rptTemplates == null)
            {
                return null;
            }

            // Find calls FindTemplatePredicate, which reads the id from this field, so the field
            // must be set before Find runs. The first template with an equal id wins, and null is
            // returned when none matches.
            this.searchTemplateId = reportId;

            return rptTemplates.Find(FindTemplatePredicate);
        }

        private bool FindTemplatePredicate(Template template)
        {
            // Ordinal, case-sensitive string comparison; a null id matches only a template whose
            // id is also null.
            if (template.id == searchTemplateId)
                return true;

            return false;
        }

        private Templates LoadReportTemplates()
        {
            Templates templates = null;

            templates = (Templates)Serializer.DeserializeObjectDataContract(this.FilePath, typeof(Templates));

            // A null result, or a file without a template list, leaves rptTemplates null and only
            // logs an error. The constructors ignore the returned value.
            if (templates != null && templates.TemplatesList != null)
            {
                this.rptTemplates = templates.TemplatesList;
            }
            else
            {
                Log.Trace.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Unable to load report templates!");
            }
            return templates;
        }

        private List<Template> rptTemplates;
        private string searchTemplateId;

        private string currentPath;
    }
}
