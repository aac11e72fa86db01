namespace LANDETRO.WebMonitor.UI.Services.Reporter
{
    using System.ServiceModel;
    using System.Collections.Generic;





    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.landetro.com/WebMonitor/Services/", ConfigurationName="Reporter.IReporterService")]
    public interface IReporterService
    {

        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IReporterService/GetReportDataTables", ReplyAction="http://www.landetro.com/WebMonitor/Services/IReporterService/GetReportDataTablesResponse")]
        System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Reporter.ReportDataTables> GetReportDataTables(string reportId, LANDETRO.WebMonitor.UI.Services.Reporter.ReporterBasicFilter filter, ref string rdlcPath, ref System.Collections.Generic.List<LANDETRO.WebMonitor.UI.Services.Reporter.ReportParam> reportParams);

        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IReporterService/AddScheduledReport", ReplyAction="http://www.landetro.com/WebMonitor/Services/IReporterService/AddScheduledReportResponse")]
        bool AddScheduledReport(string reportId);

        [OperationContractAttribute(Action="http://www.landetro.com/WebMonitor/Services/IReporterService/RemoveScheduledReport", ReplyAction="http://www.landetro.com/WebMonitor/Services/IReporterService/RemoveScheduledReportResponse")]
        bool RemoveScheduledReport(string reportId);
    }
}
