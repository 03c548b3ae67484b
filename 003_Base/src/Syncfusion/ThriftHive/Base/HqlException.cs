/*
 * A plain Exception subtype with no added state. Each constructor passes its message and inner
 * exception unchanged to the base class.
 */
using System;

namespace Syncfusion.ThriftHive.Base
{
    public class HqlException : Exception
    {
        public HqlException()
            : base()
        {   
        }

        public HqlException(string message)
            : base(message)
        {
        }

        public HqlException(string message,Exception innerException)
            : base(message,innerException)
        {
        }
    }
}
