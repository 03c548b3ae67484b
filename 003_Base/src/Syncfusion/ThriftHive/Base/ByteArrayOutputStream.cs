/*
 * Collects bytes in a growable array. Write appends a slice after the Count bytes already held,
 * GetBytes returns a copy of just those bytes, and Reset sets Count to zero but keeps the array
 * for reuse.
 */
using System;

namespace Syncfusion.ThriftHive.Base
{
	internal class ByteArrayOutputStream
	{
		protected byte[] buf;

		protected int Count
		{
			get;
			private set;
		}

		public ByteArrayOutputStream():this(32)
		{
		}

		public ByteArrayOutputStream(int size)
		{
			if (size <= 0)
			{
				throw new ArgumentException();
			}
			this.buf = new byte[size];
		}

		public void Write(byte[] _buf, int off, int len)
		{
			if (off < 0 || off > _buf.Length || len < 0 || off + len > _buf.Length || off + len < 0)
			{
				throw new IndexOutOfRangeException();
			}
			if (len == 0)
			{
				return;
			}
			int num = this.Count + len;
			if (num > this.buf.Length)
			{
				// Capacity doubles unless one write needs more: at capacity 32, writing 10 bytes
				// onto 30 gives 64, while writing 100 bytes onto 0 gives 100.
				byte[] destinationArray = new byte[Math.Max(this.buf.Length << 1, num)];
				Array.Copy(this.buf, 0, destinationArray, 0, this.Count);
				this.buf = destinationArray;
			}
			Array.Copy(_buf, off, this.buf, this.Count, len);
			this.Count = num;
		}
		public void Reset()
		{
			this.Count = 0;
		}
        public byte[] GetBytes()
		{
			byte[] array = new byte[this.Count];
			Array.Copy(this.buf, 0, array, 0, this.Count);
			return array;
		}
	}
}
