using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System;

namespace BeldaTia.Common.Utils
{
    /// <summary>
    /// This class defines certain custom extensions to deal with sequences.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Returns <see langword="true"/> if the source enumeration is null or empty
        /// </summary>
        /// <remarks>Empty enumerations are treated as <see langword="null"/></remarks>
        /// <typeparam name="T">The generic type of the enumeration target</typeparam>
        /// <param name="source">The source enumeration to examine</param>
        /// <returns></returns>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            // Any() starts an enumeration, so a deferred source is evaluated here and again by
            // whoever iterates it afterwards.
            return (source == null || !source.Any());
        }

        /// <summary>
        /// This method adds a single element to an enumerable sequence.
        /// </summary>
        /// <param name="source">The sequence to which element is to be added</param>
        /// <param name="itemToAdd">The element to be added</param>
        /// <returns>The returned sequence will have the element as a part of it</returns>
        /// <remarks>
        /// The addition is made for the generic IEnumerable interface IEnumerable&lt;T&gt; and the class specific
        /// interfaces. It is done to avoid collisions.
        /// </remarks>
        public static IEnumerable<T> AddOne<T>(this IEnumerable<T> source, T itemToAdd)
        {
            // Iterator method: nothing runs until the result is iterated, so a null source throws
            // only at that point.
            foreach (T item in source)
            {
                yield return item;
            }

            yield return itemToAdd;
        }

        /// <summary>
        /// This method performs a specific action on every element of an enumerable sequence
        /// and yields the element back.
        /// </summary>
        /// <typeparam name="T">The type of the enumerable sequence</typeparam>
        /// <param name="source">The source sequence for which action is to be performed</param>
        /// <param name="action">A delegate that takes an element of type T and performs
        /// some action defined by the user and yield it back</param>
        /// <returns>The same sequence that was given by the user as input</returns>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            // The action runs only as items are pulled, and again on every iteration of the
            // result. A result that is never consumed never calls it.
            foreach (T item in source)
            {
                action(item);

                yield return item;
            }
        }

        /// <summary>
        /// Intersects the source enumerable, provided it is nonempty and non-null, with the item, if, and only
        /// if, the item is not a "default".
        /// </summary>
        /// <typeparam name="T">The type of the objects in the source.</typeparam>
        /// <param name="source">The original source from which the enumeration comes.</param>
        /// <param name="item">The item to be intersected with the enumeration.</param>
        /// <returns>If the item is "default" or if the enumerable sequence is null or empty, the item is explicitly
        /// returned, else the enumerable sequence with which the item is to be intersected.</returns>
        public static IEnumerable<T> IntersectOneExceptDefault<T>(this IEnumerable<T> source, T item)
        {
            // A default item (null, 0) returns source unchanged, even when source is null.
            if (!EqualityComparer<T>.Default.Equals(item, default(T)))
            {
                if (!source.IsNullOrEmpty())
                {
                    // Intersect also drops duplicates, so the result holds at most the single
                    // item.
                    source = source.Intersect(new T[] { item });

                    if (source.IsNullOrEmpty())
                    {
                        // An empty intersection becomes a single default(T), never an empty
                        // sequence. Example with ints: {1,2} and 3 gives {0}, {1,2} and 2 gives
                        // {2}, and null and 3 gives {3}.
                        source = new T[] { default(T) };
                    }
                }
                else
                {
                    source = new T[] { item };
                }
            }

            return source;
        }

        /// <summary>
        /// This method adds all the key value pairs of a compound source dictionary to the destination
        /// dictionary. The destination object, an IDictionary&lt;TKey, TValue&gt; instance itself.
        /// </summary>
        /// <typeparam name="TKey">The key type of the dictionary</typeparam>
        /// <typeparam name="TValue">The value type of the dictionary</typeparam>
        /// <param name="destination">The destination that gets new key value pairs added</param>
        /// <param name="source">The source from which the key value pairs are taken</param>
        public static void AddRange<TKey, TValue>
        (this IDictionary<TKey, TValue> destination, IDictionary<TKey, TValue> source)
        {
            // A null source is rejected before any pair is copied.
            if (source == null)
            {
                throw new ArgumentNullException("The source dictionary whose elements are to be added is null");
            }

            foreach (KeyValuePair<TKey, TValue> item in source)
            {
                // Not atomic: pairs copied before a duplicate key stay in destination when
                // DuplicateKeyException is thrown.
                if (!destination.ContainsKey(item.Key))
                {
                    destination.Add(item.Key, item.Value);
                }
                else
                {
                    throw new DuplicateKeyException(item.Key, "The key already exists in the destination dictionary");
                }
            }
        }
    }
}
