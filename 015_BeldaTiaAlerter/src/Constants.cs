/*
 * Shared constants for the alerter: week length, the 1024 size factor, content type labels and a
 * relative path to the alerting service data file.
 */
namespace BeldaTia.Alerter
{
    class Constants
    {
        public const byte DaysInWeek = 7;
        public const double Kb = 1024;

        public const string TextHtmlContentType = "text/html";
        public const string HtmlContentType = "html";
        public const string UnknownAttachmentContentType = "unknown attachment";
        public const string UnknownContentType = "unknown";

        public const string AlertingServiceDataFilePath = @"Data\Alerting\AlertingServiceData.bin";
    }
}
