/*
 * Event handler signature used by ObservableListNavigator to announce that its current index was
 * assigned.
 */
using System;

namespace BeldaTia.SettingsImporterTool{
        public delegate void IndexChangedHandler(object sender, EventArgs args);
}
