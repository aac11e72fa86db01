/*
 * Attaches one shared state notifier to each extension passed to Prepare, so state changes of
 * every prepared extension reach the filter through channels from the same communicator factory.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController.Engines
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ExtensionPreparer))]
    internal class SetNotifierExtensionPreparer : ExtensionPreparer
    {
        /// <summary>
        /// Created once per part; because the part is shared, every prepared extension registers
        /// this same notifier object.
        /// </summary>
        private ExtensionStateFilterNotifier notifier;
        [ImportingConstructor]
        public SetNotifierExtensionPreparer(IFilterConfigurationCommunicatorFactory filterChannelFactory)
        {
            this.notifier = new ExtensionStateFilterNotifier(filterChannelFactory);
        }
        public void Prepare(Extension target)
        {
            target.RegisterObserver(notifier);
        }
    }
}
