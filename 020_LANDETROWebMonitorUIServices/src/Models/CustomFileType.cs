namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// A file type as the console lists and edits it; a custom type is named by its MIME type.
    /// </summary>
    public class CustomFileType
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string MimeTypeReported { get; set; }
    }
}
