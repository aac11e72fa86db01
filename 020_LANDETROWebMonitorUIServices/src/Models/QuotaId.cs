/*
 * Pairs a rule id string with a username string.
 */
namespace LANDETRO.WebMonitor.UI.Services.Models
{
    public class QuotaId
    {
        public string RuleId { get; set; }

        public string Username { get; set; }
    }
}
