// Stand-in for the KBCsv library's CsvReader (not served on any registry): reads comma-separated
// records from a stream, with double-quoted values (a doubled quote inside stands for one quote,
// and quoted values may hold separators and line breaks). Written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Kent.Boogaart.KBCsv
{
    /// <summary>The values of one record.</summary>
    public class RecordBase : IEnumerable<string>
    {
        private readonly List<string> values;

        internal RecordBase(List<string> values)
        {
            this.values = values;
        }

        public int Count
        {
            get { return this.values.Count; }
        }

        public string this[int index]
        {
            get { return this.values[index]; }
        }

        public IEnumerator<string> GetEnumerator()
        {
            return this.values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    /// <summary>The column names, read from the first record.</summary>
    public sealed class HeaderRecord : RecordBase
    {
        internal HeaderRecord(List<string> values)
            : base(values)
        {
        }
    }

    /// <summary>One record of data.</summary>
    public sealed class DataRecord : RecordBase
    {
        internal DataRecord(List<string> values)
            : base(values)
        {
        }
    }

    /// <summary>Reads CSV records one at a time.</summary>
    public class CsvReader : IDisposable
    {
        /// <summary>
        /// Separator and delimiter are fixed here, unlike KBCsv, where they can be set on the
        /// reader.
        /// </summary>
        private const char ValueSeparator = ',';

        private const char ValueDelimiter = '"';

        private readonly TextReader reader;

        public CsvReader(Stream stream)
            : this(new StreamReader(stream, Encoding.UTF8, true))
        {
        }

        public CsvReader(TextReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            this.reader = reader;
        }

        public HeaderRecord HeaderRecord { get; private set; }

        /// <summary>Whether any character is left to read.</summary>
        public bool HasMoreRecords
        {
            get { return this.reader.Peek() != -1; }
        }

        public HeaderRecord ReadHeaderRecord()
        {
            List<string> values = this.ReadValues();
            this.HeaderRecord = values == null ? null : new HeaderRecord(values);
            return this.HeaderRecord;
        }

        /// <summary>The next record, or null at the end of the data.</summary>
        public DataRecord ReadDataRecord()
        {
            List<string> values = this.ReadValues();
            return values == null ? null : new DataRecord(values);
        }

        public void Dispose()
        {
            this.reader.Dispose();
        }

        private List<string> ReadValues()
        {
            if (this.reader.Peek() == -1)
            {
                return null;
            }

            List<string> values = new List<string>();
            StringBuilder value = new StringBuilder();
            bool quoted = false;
            while (true)
            {
                int read = this.reader.Read();
                if (read == -1)
                {
                    values.Add(value.ToString());
                    return values;
                }

                char c = (char)read;
                if (quoted)
                {
                    if (c == ValueDelimiter)
                    {
                        if (this.reader.Peek() == ValueDelimiter)
                        {
                            value.Append((char)this.reader.Read());
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        value.Append(c);
                    }
                }
                else if (c == ValueDelimiter)
                {
                    quoted = true;
                }
                else if (c == ValueSeparator)
                {
                    values.Add(value.ToString());
                    value.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && this.reader.Peek() == '\n')
                    {
                        this.reader.Read();
                    }

                    values.Add(value.ToString());
                    return values;
                }
                else
                {
                    value.Append(c);
                }
            }
        }
    }
}
