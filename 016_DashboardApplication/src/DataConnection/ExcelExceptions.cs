namespace DashboardApplication.DataConnection
{
    using System;
    using DashboardApplication.Localization;

    /// <summary>
    /// Turns the message of an exception raised while an Excel or Access file is read into the
    /// message the designer shows for it.
    /// </summary>
    public static class ExcelExceptions
    {
        /// <summary>
        /// Gets the designer's message for the exception: a file with no work stream, a cell that
        /// holds no valid OLE automation date, or a file another process holds; any other
        /// exception keeps its own message.
        /// </summary>
        /// <param name="exception">The exception raised by the file's driver.</param>
        /// <returns>The message to show.</returns>
        public static string GetExceptionMessage(Exception exception)
        {
            string message = exception.Message ?? string.Empty;
            if (message.Contains(ResourceWrapper.ExcelExceptionsNoWorkStream))
            {
                return ResourceWrapper.ExcelExceptionsNoWorkStreamMessage;
            }

            if (message.Contains(ResourceWrapper.ExcelExceptionsOleAutoDateException) || message.Contains(ResourceWrapper.ExcelExceptionsOleAuthenticationDateConvertException))
            {
                return ResourceWrapper.ExcelExceptionsOleAutomationDateExceptionMessage;
            }

            if (message.Contains(ResourceWrapper.ExcelExceptionsProcessCannotAccess))
            {
                return ResourceWrapper.ExcelExceptionsProcessCannotAccessMessage;
            }

            return message;
        }
    }
}
