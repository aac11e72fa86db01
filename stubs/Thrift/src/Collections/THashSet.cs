// Stands in for the Thrift runtime's THashSet, the collection generated code uses for Thrift sets.
using System.Collections.Generic;

namespace Thrift.Collections
{
    public class THashSet<T> : HashSet<T>
    {
    }
}
