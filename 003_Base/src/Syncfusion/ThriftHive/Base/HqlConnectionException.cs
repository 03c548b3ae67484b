/*
 * An Exception subtype that callers can catch on its own. Its three constructors just forward an
 * optional message and inner exception to Exception.
 */
using System;

namespace Syncfusion.ThriftHive.Base
{
    public class HqlConnectionException : Exception
    {
        public HqlConnectionException()
            : base()
        { }

        public HqlConnectionException(string message)
            : base(message)
        { }

        public HqlConnectionException(string message,Exception innerException)
            : base(message,innerException)
        { }
    }
}
