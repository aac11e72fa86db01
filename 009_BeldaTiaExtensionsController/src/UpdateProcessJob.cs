/*
 * Pairs an update's location and name with the engine type it targets. The strings go to the base
 * constructor, and the type is kept.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.ExtensionsController
{
    class UpdateProcessJob : UpdateJob
    {
        public EngineType ExtensionType { get; set; }

        public UpdateProcessJob(string updateLocation, string updateName, EngineType engineType)
            : base(updateLocation, updateName)
        {
            this.ExtensionType = engineType;
        }
    }
}
