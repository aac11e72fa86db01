/*
 * Adds to Policy the targets it applies to and two optional notifications. One is a message to the
 * breacher, and the other is a message to administrator email addresses, each switched on by its
 * flag.
 */
using System.Collections.Generic;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    public class InternetPolicy:Policy
    {
        public IEnumerable<string> ApplyPolicyTo{ get; set; }        

        #region Notify breacher
        public bool NotifyBreacher{ get; set; }
        public string NotifyBreacherMessage{ get; set; }
        #endregion

        #region Notify administrators
        public bool NotifyAdministrators{ get; set; }
        public IEnumerable<string> NotifyAdministratorsEmails{ get; set; }
        public string NotifyAdministratorsMessage{ get; set; }
        #endregion
    }
}
