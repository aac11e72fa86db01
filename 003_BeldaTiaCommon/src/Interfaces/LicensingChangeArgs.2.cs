/*
 * Event arguments carrying a LicenseType, used by the LicensingController.LicensingChange event.
 */
using System;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public class LicensingChangeArgs : EventArgs
    {
        public LicenseType LicenseType { get; set; }
    }
}
