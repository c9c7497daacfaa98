/*
 * Collects the add or remove notices of an observable collection during a suppression window, then
 * raises them as one combined notice. SuppressChangedEvents opens the window and records which
 * action to hold back. OnCollectionChanged then gathers the items of matching notices instead of
 * raising them. FireChangedEvents raises the gathered batch and closes the window, so the two
 * calls must be made in that order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Csbehere.CommonControls
{
    public class SuppressableObservableCollection<T> : ObservableCollection<T>, ISuppressable
    {
        private bool _isSuppressed;
        /// <summary>
        /// Items gathered since the last SuppressChangedEvents; each call starts a new list.
        /// </summary>
        private List<object> _changed;
        private NotifyCollectionChangedAction _action;

        public SuppressableObservableCollection()
        {
        }
        public SuppressableObservableCollection(IEnumerable<T> collection) : base(collection)
        {
        }
        public SuppressableObservableCollection(List<T> list) : base(list)
        {
        }

        /// <summary>
        /// Calls cannot nest; a second call before FireChangedEvents throws.
        /// </summary>
        public void SuppressChangedEvents(NotifyCollectionChangedAction action)
        {
            if (_isSuppressed)
            {
                throw new InvalidOperationException("Already being suppresed");
            }
            _isSuppressed = true;
            _action = action;
            _changed = new List<object>();
        }

        /// <summary>
        /// Sends every gathered item in one notice with the held-back action and ends suppression,
        /// so SuppressChangedEvents may be called again.
        /// </summary>
        public void FireChangedEvents()
        {
            // Cleared before raising, so changes made by handlers of this notice are raised
            // straight away instead of being gathered.
            _isSuppressed = false;
            if (_action == NotifyCollectionChangedAction.Add || _action == NotifyCollectionChangedAction.Remove)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(_action, _changed));
            }
            else
            {
                // Any other held action, such as Replace, is sent as a Reset.
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// Raises a Reset without changing the items; it is swallowed only while Reset itself is
        /// held back.
        /// </summary>
        public void ForceReload()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Only notices of the held-back action are gathered; notices of any other action still
            // pass straight through.
            if (_isSuppressed && e.Action == _action)
            {
                if (_action == NotifyCollectionChangedAction.Add)
                {
                    _changed.AddRange(e.NewItems.OfType<object>().ToList());
                }
                else
                {
                    // Any held action other than Add gathers OldItems; a Reset notice has none, so
                    // nothing is gathered and it is still swallowed.
                    foreach (var oldItem in e.OldItems ?? new List<object>())
                    {
                        _changed.Add(oldItem);
                    }
                }
                return;
            }

            base.OnCollectionChanged(e);
        }
    }
}
