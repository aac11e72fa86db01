/*
 * Pairs an update's location and name with the updatable extension it applies to. Both strings go
 * to the base constructor, and the extension is stored.
 */
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController
{
    class UpdateFilterExtensionJob : UpdateJob
    {
        public IUpdatableExtension Extension
        {
            get;
            set;
        }

        public UpdateFilterExtensionJob(string updateLocation, string updateName, IUpdatableExtension extension)
            : base(updateLocation, updateName)
        {
            this.Extension = extension;
        }
    }
}
