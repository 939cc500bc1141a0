/*
 * A generic set of distinct elements built on a Dictionary whose keys and values are the same
 * element, so membership and count come straight from the dictionary's keys. Elements can only be
 * added, never removed. The comparison methods walk one set with foreach and probe the other with
 * Contains, and enumeration and ToArray both yield the keys in the dictionary's own order.
 */
using System;
using System.Collections.Generic;

namespace DrariVan.Lic
{
    public class HashSet<T> : System.Collections.Generic.IEnumerable<T>
    {
        /// <summary>
        /// Key and value are always the same element, and only the keys are ever read. Dictionary
        /// rejects a null key, so adding null throws ArgumentNullException.
        /// </summary>
        private Dictionary<T, T> dictionary = new Dictionary<T, T>();

        public HashSet() { }
        public HashSet(HashSet<T> that)
        {
            foreach (T t in that.dictionary.Keys)
            {
                Add(t);
            }
        }
        public HashSet(T[] arr)
        {
            foreach (T t in arr)
            {
                Add(t);
            }
        }

        public void Add(T t)
        {
            // Indexer assignment is used instead of Dictionary.Add, so adding an element already
            // present replaces it and leaves Count unchanged instead of throwing.
            dictionary[t] = t;


        }
        public int Count { get { return dictionary.Count; } }
        public bool Contains(T t)
        {
            return dictionary.ContainsKey(t);
        }
        public T[] ToArray() 
        {
            int i = 0;
            T[] arr = new T[dictionary.Count];
            foreach (T t in dictionary.Keys)
            {
                arr[i] = t;
                i++;
            }

            return arr;
        }


        public bool SetEquals(HashSet<T> that)
        {
            // Equal counts are checked first, so sets of different size return false without any
            // lookups.
            if (this.Count != that.Count) return false;

            foreach (T t in that)
            {
                if(!this.Contains(t)) return false;
            }
            foreach (T t in this)
            {
                if (!that.Contains(t)) return false;
            }
            return true;
        }
        public bool IsProperSubsetOf(HashSet<T> that)
        {
            return this.IsSubsetOf(that) && !this.SetEquals(that);
        }
        public bool IsSubsetOf(HashSet<T> that)
        {
            foreach (T t in this)
            {
                if (!that.Contains(t)) return false;
            }
            return true;
        }


        #region Members of IEnumerator<T> and friends
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            foreach (T t in dictionary.Keys)
            {
                yield return t;
            }
        }
        #endregion

    }
}
