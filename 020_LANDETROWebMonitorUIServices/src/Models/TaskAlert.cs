namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// A start-up task the console reminds the administrator of; Url points at the page that does
    /// it.
    /// </summary>
    public class TaskAlert
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public int Priority { get; set; }

        public string Message { get; set; }

        public string Url { get; set; }
    }
}
