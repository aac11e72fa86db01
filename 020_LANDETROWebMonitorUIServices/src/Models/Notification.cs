using System;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// A produced notification object.
    /// </summary>
    public class Notification
    {
        /// <summary>
        /// Unique id.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Notification type.
        /// </summary>
        public NotificationType Type { get; set; }

        /// <summary>
        /// Date and time of the notification.
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Message of the notification.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Detailed info of the notification.
        /// </summary>
        public string Details { get; set; }
        
        /// <summary>
        /// Determines if a notification has been approved or not
        /// </summary>
        public bool IsApproved { get; set; }
    }
}
