/*
 * Defines the base for action builders and a composite that keeps non-empty builders and, when
 * asked, lets each one append its contract actions to a shared list in the order they were added.
 */
using System.Collections.Generic;

namespace BeldaTia.FilterComm.ContractsConverter
{
    internal abstract class Action
    {
        public bool IsEmpty { get; protected set; }

        public abstract void AsContractAction(List<Contracts.Action> allActions);
    }

    internal class Actions: Action
    {
        protected List<Action> actions = new List<Action>();

        public void AddRange(IEnumerable<Action> builders)
        {
            foreach (var b in builders)
            {
                Add(b);
            }
        }

        public override void AsContractAction(List<Contracts.Action> allActions)
        {
            foreach (var a in actions)
            {
                a.AsContractAction(allActions);
            }
        }

        private void Add(Action action)
        {
            // Null and empty builders are dropped here, so they never reach AsContractAction;
            // keeping one builder marks the composite non-empty.
            if (action != null && !action.IsEmpty)
            {
                actions.Add(action);
                IsEmpty = false;
            }
        }
    }
}
