// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): the item
// collections of graphs and legends (plots, axes, cursors, colour scales, legend items).
using System;
using System.Collections.ObjectModel;

namespace NationalInstruments.UI
{
    /// <summary>A list of graph parts that tells its owner when it changes.</summary>
    public class ItemCollection<T> : Collection<T>
    {
        private readonly Action<T> added;
        private readonly Action changed;

        internal ItemCollection(Action<T> added, Action changed)
        {
            this.added = added;
            this.changed = changed;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            added?.Invoke(item);
            changed?.Invoke();
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            added?.Invoke(item);
            changed?.Invoke();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            changed?.Invoke();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            changed?.Invoke();
        }
    }
}
