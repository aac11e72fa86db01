/*
 * Holds a callback taking one object, plus a state object for it.
 */
using System;

namespace BeldaTia.Alerter
{
    class WorkItem
    {
        public Action<object> Action;
        public object StateObject;
    }
}
