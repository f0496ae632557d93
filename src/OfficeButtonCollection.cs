/*
 * A strongly typed list of OfficeButtonControl items built on CollectionBase. Every typed member
 * forwards to the inherited List wrapper, so the base class's change hooks and bounds checks still
 * apply. The indexer and the typed enumerator cast items back to OfficeButtonControl, so callers
 * can read items and use foreach without casting. The constructors that take input copy items one
 * at a time through Add, in source order.
 */
using System;
using System.Collections;

namespace OfficeAddinSDK
{
    [Serializable]
    public class OfficeButtonCollection : CollectionBase
    {
        /// <summary>
        /// Initializes a new empty instance of the OfficeButtonCollection class.
        /// </summary>
        public OfficeButtonCollection()
        {

        }

        /// <summary>
        /// Initializes a new instance of the OfficeButtonCollection class, containing elements
        /// copied from another OfficeButtonCollection.
        /// </summary>
        /// <param name="value">
        /// An OfficeButtonCollection whose elements initialize the collection.
        /// </param>
        public OfficeButtonCollection(OfficeButtonCollection value)
        {
            // Copies by reference in index order, so the new collection holds the same button
            // objects, not clones.
            this.AddRange(value);
        }

        public OfficeButtonCollection(OfficeButtonControl[] value)
        {
            this.AddRange(value);
        }

        public OfficeButtonControl this[int index]
        {
            get { return ((OfficeButtonControl)List[index]); }
            set { List[index] = value; }
        }

        public int Add(OfficeButtonControl value)
        {
            // Returns the zero-based position where the item was stored; for example, 2 when two
            // items were already present.
            return (List.Add(value));
        }

        public void AddRange(OfficeButtonControl[] value)
        {
            for (int i = 0; i < value.Length; i++)
            {
                this.Add(value[i]);
            }
        }

        public void AddRange(OfficeButtonCollection value)
        {
            for (int i = 0; i < value.Count; i++)
            {
                this.Add(value[i]);
            }
        }

        public bool Contains(OfficeButtonControl value)
        {
            return (List.Contains(value));
        }

        public void CopyTo(OfficeButtonControl[] array, int index)
        {
            List.CopyTo(array, index);
        }

        public int IndexOf(OfficeButtonControl value)
        {
            return (List.IndexOf(value));
        }

        public void Insert(int index, OfficeButtonControl value)
        {
            List.Insert(index, value);
        }

        /// <summary>
        /// Hides CollectionBase.GetEnumerator so that foreach yields OfficeButtonControl directly;
        /// the untyped enumerator is still reached by casting the collection to IEnumerable.
        /// </summary>
        new public OfficeButtonEnumerator GetEnumerator()
        {
            return new OfficeButtonEnumerator(this);
        }

        public void Remove(OfficeButtonControl value)
        {
            List.Remove(value);
        }

        public class OfficeButtonEnumerator : IEnumerator
        {
            private IEnumerator baseEnumerator;

            public OfficeButtonEnumerator(OfficeButtonCollection collection)
            {
                // The cast to IEnumerable reaches CollectionBase's own enumerator; calling
                // GetEnumerator on the collection directly would pick the hiding method above and
                // build another wrapper instead.
                this.baseEnumerator = ((IEnumerable)collection).GetEnumerator();
            }

            /// <summary>
            /// Returns the same current item as the base enumerator, cast to OfficeButtonControl.
            /// </summary>
            public OfficeButtonControl Current { get { return ((OfficeButtonControl)baseEnumerator.Current); } }
            object IEnumerator.Current { get { return (baseEnumerator.Current); } }
            public bool MoveNext() { return baseEnumerator.MoveNext(); }
            bool IEnumerator.MoveNext() { return baseEnumerator.MoveNext(); }
            public void Reset() { baseEnumerator.Reset(); }
            void IEnumerator.Reset() { baseEnumerator.Reset(); }
        }
    }

}
