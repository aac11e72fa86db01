/*
 * Contract for a startup alert with a string ID that reports whether it is active and whether an
 * inactive state is permanent.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IAutomaticStartUpTaskAlert
    {
        bool CheckIfActive();
        string ID { get; }
        bool IsInactiveStatePermanent { get;}
    }
}
