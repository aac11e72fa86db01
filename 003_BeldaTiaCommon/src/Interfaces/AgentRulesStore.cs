/*
 * Stores and loads a sequence of remote rules, and exposes a Path string alongside.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface AgentRulesStore
    {
        string Path { get; }
        void Store(IEnumerable<RemoteRule> policies);
        IEnumerable<RemoteRule> Load();
    }
}
