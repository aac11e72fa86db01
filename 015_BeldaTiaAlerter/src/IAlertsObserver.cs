/*
 * Callback contract for receiving a batch of user alerts as one list in a single call.
 */
using Contracts;
using System.Collections.Generic;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.Alerter
{
    internal interface IAlertsObserver
    {
        void OnUserAlerts(List<UserAlertInfo> notifications);
    }
}
