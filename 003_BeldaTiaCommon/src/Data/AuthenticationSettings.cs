/*
 * Data contracts for access control: a switch plus a list of named rule settings. Each rule
 * setting applies to a set of Windows accounts or groups, names whose data may be viewed, and
 * grants a set of view and edit permissions. AuthorizationRule is a second shape of the same
 * grant, tied to one account, with the viewable users given as numeric IDs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
  #region Identity
  /// <summary>
  /// Name and Sid identify an account; IsGroup marks an entry that is a group.
  /// </summary>
  [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
  public class WindowsAccount
  {
    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public string Sid { get; set; }

    [DataMember]
    public bool IsGroup { get; set; }
  }


  /// <summary>
  /// Name, security identifier and client IP address of a signed-in user.
  /// </summary>
  [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
  public class LoginUserIdentity
  {
    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public string Sid { get; set; }

    [DataMember]
    public string IPAddress { get; set; }
  } 
  #endregion

  /// <summary>
  /// Each flag grants one area on its own. All flags default to false, so a newly built instance
  /// grants nothing.
  /// </summary>
  [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
  public class AuthorizationAccess
  {
    [DataMember]
    public bool ViewDashboards { get; set; }

    [DataMember]
    public bool ViewRealTimeTraffic { get; set; }

    [DataMember]
    public bool ViewQuarantine { get; set; }

    [DataMember]
    public bool ViewReports { get; set; }

    [DataMember]
    public bool EditReports { get; set; }

    [DataMember]
    public bool ViewSettings { get; set; }

    [DataMember]
    public bool ViewQuotas { get; set; }

  }

  [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
  public class AuthorizationRule
  {
    [DataMember]
    public WindowsAccount User { get; set; }

    [DataMember]
    public AuthorizationAccess AuthorizationAccess { get; set; }

    [DataMember]
    public IEnumerable<long> ViewDataForUsers { get; set; }
  }

  [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
  public class AuthorizationRuleSettings
  {
    [DataMember]
    public Guid Id { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public bool Enabled { get; set; }

    [DataMember]
    public IEnumerable<WindowsAccount> ApplyTo { get; set; }

    [DataMember]
    public IEnumerable<WindowsAccount> ViewDataFor { get; set; }

    [DataMember]
    public AuthorizationAccess AuthorizationAccess { get; set; }
  }

  [DataContract( Namespace = "http://www.landetro.com/WebMonitor/Services/" )]
  public class AuthenticationSettings
  {
    [DataMember]
    public bool Enabled { get; set; }

    [DataMember]
    public IEnumerable<AuthorizationRuleSettings> AuthorizationRulesList { get; set; }
  }

}
