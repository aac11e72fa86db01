/*
 * Broadcasts a Dal update error to every registered IDalErrorListener after logging an information
 * trace. MEF fills the listener set through ImportMany when the parameterless constructor is used,
 * while the other constructor takes the listeners directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using BeldaTia.Common;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ConfigManager
{
    [Export(typeof(IGeneralSettingsEventManager))]
    public class GeneralSettingsEventManager : IGeneralSettingsEventManager
    {
        [ImportMany]
        private IEnumerable<Lazy<IDalErrorListener>> DalErrorListeners { get; set; }

        public GeneralSettingsEventManager() { }

        public GeneralSettingsEventManager(IEnumerable<Lazy<IDalErrorListener>> newDalErrorListeners)
        {
            // Copies the sequence into a new list, so later changes to the caller's collection do
            // not reach this manager.
            DalErrorListeners = new List<Lazy<IDalErrorListener>>(newDalErrorListeners);
        }

        public void RaiseDalUpdateErrorOccurred()
        {
            Log.Trace.TraceEvent(TraceEventType.Information, 0, "GeneralSettingsEventManager: Triggering dal update error occurred event");

            foreach (var listener in DalErrorListeners)
            {
                // Reading Value creates each lazy listener on first use, and an exception thrown
                // by one listener stops the rest from being notified.
                listener.Value.DalUpdateErrorOccurred();
            }
        }
    }
}
