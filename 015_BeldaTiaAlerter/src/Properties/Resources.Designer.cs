namespace BeldaTia.Alerter.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BeldaTia.Alerter.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string AlertEmailMessage
        {
            get
            {
                return ResourceManager.GetString("AlertEmailMessage", resourceCulture);
            }
        }

        internal static string ApprovalRequestDetails
        {
            get
            {
                return ResourceManager.GetString("ApprovalRequestDetails", resourceCulture);
            }
        }

        internal static string ApprovalRequestMessage
        {
            get
            {
                return ResourceManager.GetString("ApprovalRequestMessage", resourceCulture);
            }
        }

        internal static string BreacherAlertPolicyDetails
        {
            get
            {
                return ResourceManager.GetString("BreacherAlertPolicyDetails", resourceCulture);
            }
        }

        internal static string BreacherAlertPolicyInfo
        {
            get
            {
                return ResourceManager.GetString("BreacherAlertPolicyInfo", resourceCulture);
            }
        }

        internal static string LicensedSeatsExceeded
        {
            get
            {
                return ResourceManager.GetString("LicensedSeatsExceeded", resourceCulture);
            }
        }

        internal static string LicensedSeatsExceededMessage
        {
            get
            {
                return ResourceManager.GetString("LicensedSeatsExceededMessage", resourceCulture);
            }
        }

        internal static string PolicyBreach
        {
            get
            {
                return ResourceManager.GetString("PolicyBreach", resourceCulture);
            }
        }

        internal static string PolicyBreachDetails
        {
            get
            {
                return ResourceManager.GetString("PolicyBreachDetails", resourceCulture);
            }
        }

        internal static string PolicyBreachMessage
        {
            get
            {
                return ResourceManager.GetString("PolicyBreachMessage", resourceCulture);
            }
        }

        internal static string TemporaryAccessEmailHint
        {
            get
            {
                return ResourceManager.GetString("TemporaryAccessEmailHint", resourceCulture);
            }
        }

        internal static string TemporaryRuleDescriptionPattern
        {
            get
            {
                return ResourceManager.GetString("TemporaryRuleDescriptionPattern", resourceCulture);
            }
        }

        internal static string TemporaryRuleNamePattern
        {
            get
            {
                return ResourceManager.GetString("TemporaryRuleNamePattern", resourceCulture);
            }
        }
    }
}
