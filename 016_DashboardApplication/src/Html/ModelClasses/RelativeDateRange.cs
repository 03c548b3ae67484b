/*
 * Wraps a private Dictionary behind Add, ContainsKey and an indexer, and implements ISerializable
 * so that runtime serialization stores each entry as a named value. The name is the key's ToString
 * text, and the value is the stored TValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using Newtonsoft.Json.Converters;

namespace DashboardApplication.Html.ModelClasses
{
    /// <summary>
    /// Relative date range class.
    /// </summary>
    /// <typeparam name="TKey">.</typeparam>
    /// <typeparam name="TValue">.</typeparam>
    [Serializable]
    [TypeConverter(typeof(TypeConverter))]
    public class RelativeDateRange<TKey,TValue> : ISerializable
    {
        /// <summary>
        /// Sole storage, so Dictionary rules apply: a null key throws ArgumentNullException on Add,
        /// ContainsKey or the indexer.
        /// </summary>
        Dictionary<TKey, TValue> dict = new Dictionary<TKey, TValue>();
        /// <summary>
        /// RelativeDateRange
        /// </summary>
        public RelativeDateRange() { }
        /// <summary>
        /// RelativeDateRange
        /// </summary>
        protected RelativeDateRange(SerializationInfo info, StreamingContext context)
        {

        }
        /// <summary>
        /// GetObjectData
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (TKey key in dict.Keys)
            {
                // If two different keys have the same ToString text, AddValue throws
                // SerializationException on the second one.
                info.AddValue(key.ToString(), dict[key]);
            }
        }

        /// <summary>
        /// Add
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            // Throws ArgumentException if the key is already present; use the indexer setter to
            // replace a value.
            dict.Add(key, value);
        }
        /// <summary>
        /// ContainsKey
        /// </summary>
        public bool ContainsKey(TKey key)
        {
            return dict.ContainsKey(key);
        }
        /// <summary>
        /// Index
        /// </summary>
        public TValue this[TKey index]
        {
            get
            {
                // Throws KeyNotFoundException for an absent key, so check ContainsKey first.
                return dict[index];
            }
            set
            {
                // Unlike Add, this inserts a missing key or overwrites an existing one without
                // throwing.
                dict[index] = value;
            }
        }

    }
}
