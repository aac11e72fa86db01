using System;
using System.Collections.Generic;
using LANDETRO.WebMonitor.UI.Services.PolicySettings;

namespace LANDETRO.WebMonitor.UI.Services.Models
{
    /// <summary>
    /// Policy Model
    /// </summary>
    public class Policy
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Policy"/> is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is default.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is default; otherwise, <c>false</c>.
        /// </value>
        public bool Default { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { set; get; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { set; get; }

        /// <summary>
        /// Gets or sets the apply policy to.
        /// </summary>
        /// <value>
        /// The apply policy to.
        /// </value>
        public List<UserEntity> ApplyPolicyTo { set; get; }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>
        /// The order.
        /// </value>
        public int Order { get; set; } 

        public bool Expired { get; set; }

        public RuleType RuleType { get; set; }

        public DateTime LastModified { get; set; }
    }
}
