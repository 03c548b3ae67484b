using System;

namespace Syncfusion.DashboardDesigner.Security
{
    /// <summary>
    /// Defines the exception base class for exceptions thrown during the execution of dashboard designer security handling.
    /// </summary>
    [Serializable]
    public class DesignerSecurityException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerSecurityException"/> class.
        /// </summary>
        public DesignerSecurityException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerSecurityException"/> class with the
        /// specified error message.
        /// </summary>
        /// <param name="message">A <see cref="string"/> value that describes the error.</param>
        public DesignerSecurityException(string message)
        : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerSecurityException"/> class.
        /// </summary>
        /// <param name="info">Serialization Information</param>
        /// <param name="context">Streaming Context</param>
        protected DesignerSecurityException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignerSecurityException"/> class with a specified error message and inner exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception instance that caused the current exception.</param>
        public DesignerSecurityException(string message, Exception innerException) : base(message, innerException)
        {

        }

    }
}
