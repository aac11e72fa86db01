/*
 * Flags for which tutorials and warnings the UI shows, plus whether disabled policies are hidden.
 * Each flag is false until it is set.
 */
namespace LANDETRO.WebMonitor.UI.Services.Models
{ 
    public class InfoModalSettings
    {
        public bool ShowCreatePolicyTutorial { get; set; }

        public bool ShowEditPolicyTutorial { get; set; }

        public bool ShowManagePoliciesTutorial { get; set; }

        public bool ShowWarningForBlacklist { get; set; }

        public bool ShowWarningForDefaultPolicy { get; set; }

        public bool ShowWarningForWhitelist { get; set; }

        public bool ShowWarningForProxyAuthOff { get; set; }

        public bool HideDisabledPolicies { get; set; }
    }
}
