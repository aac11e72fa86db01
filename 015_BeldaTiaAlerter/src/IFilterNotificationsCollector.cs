/*
 * Contract for a notifications collector that has a Start and Stop lifecycle.
 */
using Contracts;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;
using BeldaTia.Common.Data;

namespace BeldaTia.Alerter
{
    interface IFilterNotificationsCollector
    {
        void Start();
        void Stop();
    }
}
