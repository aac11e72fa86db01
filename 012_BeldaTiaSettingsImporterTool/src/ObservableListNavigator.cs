/*
 * Tracks a position in a list and raises IndexChanged on every index assignment made by Reset,
 * Next or Back. Next and Back move only when CanHitNext or CanHitBack allow it, so repeated calls
 * stop at the ends. Each of the three returns the item at the resulting position.
 */
using System.Collections.Generic;

namespace BeldaTia.SettingsImporterTool
{
    /// <summary>
    /// Provides an observer-pattern-based navigation class
    /// Instances of it will be used in the WinFormsWizard to navigate back and forth
    /// between "View" panes.
    /// </summary>
    internal class ObservableListNavigator<T> where T : class
    {
        private int currentPaneIndex;
        List<T> sourcePanes;
        public event IndexChangedHandler IndexChanged;


        public T Current
        {
            get
            {
                // Yields null when no list was given or the index is past the end, for example
                // after Reset on an empty list.
                if (sourcePanes != null && currentPaneIndex < sourcePanes.Count)
                {
                    return sourcePanes[currentPaneIndex];
                }
                return default(T);
            }
        }

        public int CurrentIndex
        {
            get { return currentPaneIndex; }
            private set
            {
                currentPaneIndex = value;
                // Fires on every assignment, even an unchanged one, such as Reset while already at
                // 0.
                TriggerIndexChanged(System.EventArgs.Empty);
            }
        }

        public ObservableListNavigator(List<T> panes)
        {
            // Only the reference is stored, so later changes to the caller's list change what
            // navigation sees.
            sourcePanes = panes;
        }


        public T Reset()
        {
            CurrentIndex = 0;
            return Current;
        }

        public bool CanHitNext()
        {
            // With 3 panes this is true only at index 0 or 1. For an empty list Count - 1 is -1,
            // so it is false.
            return sourcePanes != null && currentPaneIndex < sourcePanes.Count - 1;
        }

        public bool CanHitBack()
        {
            return sourcePanes != null && currentPaneIndex > 0;
        }


        public T Next()
        {
            if (CanHitNext())
            {
                CurrentIndex += 1;
            }
            return Current;
        }

        public T Back()
        {
            if (CanHitBack())
            {
                CurrentIndex -= 1;
            }
            return Current;
        }

        private void TriggerIndexChanged(System.EventArgs e)
        {
            if (IndexChanged != null)
                IndexChanged(this, e);
        }
    }
}
