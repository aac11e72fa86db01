/*
 * One ranked row: a name and its long metric value, as produced by GetTopEntities.
 */
namespace LANDETRO.WebMonitor.UI.Services.Models
{ 
    public class TopEntity
    {
        public string Name { get; set; }

        public long Value { get; set; }
    }
}
