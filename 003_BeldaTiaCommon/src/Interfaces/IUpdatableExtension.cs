/*
 * Extension tagged with an EngineType that takes a new update location and update name.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IUpdatableExtension
    {
        EngineType Type { get; }

        void UpdateInstance(string updateLocation, string updateName);
    }
}
