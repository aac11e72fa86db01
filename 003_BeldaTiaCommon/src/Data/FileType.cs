using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
    /// <summary>
    /// A predefined or custom file type, with the MIME types and extensions that identify it.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class FileType
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Content type as stored with the file type in the configuration database.
        /// </summary>
        [DataMember]
        public string ContentType { get; set; }

        /// <summary>
        /// MIME type the filter reports for this file type.
        /// </summary>
        [DataMember]
        public string MimeTypeReported { get; set; }

        [DataMember]
        public DeclaredMimeTypes DeclaredMimeTypes { get; set; }

        [DataMember]
        public DetectedMimeTypes DetectedMimeTypes { get; set; }

        [DataMember]
        public Extensions Extensions { get; set; }
    }
}
