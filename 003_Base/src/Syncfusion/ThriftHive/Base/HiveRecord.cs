/*
 * Holds one result row for enumeration and for binding through a PropertyDescriptor. HiveRecord
 * keeps its values in insertion order beside ColumnType, a list of column names filled from
 * outside the class. A lookup by name uses the name's position in ColumnType as the value's index,
 * so both lists must be in the same order. Enumerator walks the value list with a cursor.
 * ResultPropertyDescriptor presents one column of a HiveRecord as a property by finding its Name
 * in a column-name list on every call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace Syncfusion.ThriftHive.Base
{  
    public class Enumerator : IEnumerator
    {
        private List<object> rowCollection;
        private int Cursor;

        public Enumerator(List<object> intarr)
        {
            // Keeps the caller's list itself, so values added to the record show up in an
            // enumeration that is already under way.
            rowCollection = intarr;
            Cursor = -1;
        }

        void IEnumerator.Reset()
        {
            Cursor = -1;
        }

        /// <summary>
        /// The cursor stops at Count. With two values, MoveNext returns true, true, then false on
        /// every later call until Reset.
        /// </summary>
        bool IEnumerator.MoveNext()
        {
            if (Cursor < rowCollection.Count)
            {
                Cursor++;
            }
            return (Cursor != rowCollection.Count);
        }

        object IEnumerator.Current
        {
            get
            {
                if (Cursor < 0 || Cursor == rowCollection.Count)
                    throw new InvalidOperationException();
                return rowCollection[Cursor];
            }
        }   
    }
    
    public class HiveRecord : IEnumerable
    {
        private readonly List<object> values = new List<object>();

        internal List<string> ColumnType = new List<string>();
        public void Add(object value)
        {
            values.Add(value);
        }

        public int Count
        {
            get { return values.Count;}
        }

        //interface IEnumerable member
        IEnumerator IEnumerable.GetEnumerator()
        {
            return new Enumerator(values);
        }
        // implement the default member Item[]
        public object this[int key]
        {
            // An index at or past Count gives null, but a negative index still throws from the
            // list.
            get { return values.Count>key?values[key]:null; }
            internal set { values[key] = value; }
        }

        public object this[string key]
        {
            get
            {
                // Matching is case-sensitive and takes the first equal name. A name whose position
                // is past the last value throws.
                if (ColumnType.Contains(key))
                {
                   int k = ColumnType.IndexOf(key);
                    return values[k];
                }
             return null;
            }
        }
    }

    internal class ResultPropertyDescriptor : PropertyDescriptor
    {
        private List<string> ColumnName = new List<string>();
        public ResultPropertyDescriptor(string name, ref List<string> columnsName)
        : base(name, null)
        {
            ColumnName = columnsName;
        }

        public override object GetValue(object component)
        {
          
           HiveRecord s = (HiveRecord)component;
           // A Name absent from the list gives -1, which the int indexer rejects by throwing.
           int k = ColumnName.IndexOf(Name); 
           return s[k];
        }

        public override void SetValue(object component, object value)
        {
        }

        public override void ResetValue(object component)
        {
            HiveRecord s = (HiveRecord)component;
            int k = ColumnName.IndexOf(Name);
            ((HiveRecord)component)[k] = null;
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override bool ShouldSerializeValue(object component)
        {
            HiveRecord s = (HiveRecord)component;
            int k = ColumnName.IndexOf(Name);
            return ((HiveRecord)component)[k] != null;
        }

        public override Type PropertyType
        {
            get { return typeof(string); }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type ComponentType
        {
            get { return typeof(HiveRecord); }
        }
    }
}
