/*
 * Builds a sequence of filter Rule objects on demand, from no input.
 */
using System.Collections.Generic;
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IAnonymousLogonBlockBuilder
    {
        IEnumerable<Rule> BuildRules();
    }
}
