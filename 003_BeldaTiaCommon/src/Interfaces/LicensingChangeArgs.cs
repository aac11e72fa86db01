/*
 * Event arguments carrying a new license key together with its licensing information.
 */
using System;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public class LicensingChangeArgs : EventArgs
    {
        public string NewKey;
        public LicensingInformation Information;
    }
}
