/*
 * An alert entry with id, name, link, help text, priority and dismissed flag; TaskAlerts wraps a
 * list of them. Two alerts are equal when all six fields match. The hash is built from the same
 * six fields, so equal alerts hash alike.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BeldaTia.Common.Data
{
  [Serializable]
  public class TaskAlert
  {
    [DataMember]
    public string id = string.Empty;
    
    [DataMember]
    public string alertName = string.Empty;
    
    [DataMember]
    public string link = string.Empty;
    
    [DataMember]
    public string helpMessage = string.Empty;

    [DataMember]
    public int priority;

    [DataMember]
    public bool isDismissed;

    public TaskAlert() { }

    public TaskAlert(string newId, string newAlertName, string newLink, string newHelpMessage, int newPriority, bool newIsDismissed )
    {
      id = newId;
      alertName = newAlertName;
      link = newLink;
      helpMessage = newHelpMessage;
      priority = newPriority;
      isDismissed = newIsDismissed;
    }

    public override bool Equals( object arg )
    {
      bool retVal = false;
      if( ( arg != null ) && ( arg is TaskAlert ) )
      {
        TaskAlert param =  (TaskAlert)arg;
        if(( id == param.id ) &&
          ( alertName == param.alertName ) &&
          ( link == param.link ) &&
          ( helpMessage == param.helpMessage ) &&
          ( isDismissed == param.isDismissed ) &&
          ( priority == param.priority) )
            retVal = true;
      }
      return retVal;
    }

    public override int GetHashCode()
    {
      // XOR ignores field order, so swapping id and alertName gives the same hash. That is
      // allowed, because equality still checks each field.
      int hashCode = id.GetHashCode() ^ alertName.GetHashCode() ^ link.GetHashCode() ^ helpMessage.GetHashCode() ^ priority.GetHashCode() ^ isDismissed.GetHashCode();
      return hashCode;
    }
  }

  public class TaskAlerts
  {
    [DataMember]
    public List<TaskAlert> TaskAlertList = new List<TaskAlert>();
  }

}
