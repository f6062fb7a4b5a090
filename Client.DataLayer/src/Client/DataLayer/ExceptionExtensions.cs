using System;
using System.Text;

namespace Client.DataLayer
{
    internal static class ExceptionExtensions
    {
        /// <summary>
        /// The message of the exception and of each inner one, outermost first, one per line.
        /// </summary>
        public static string GetAllMessages(this Exception exception)
        {
            var messages = new StringBuilder();
            for (var current = exception; current != null; current = current.InnerException)
            {
                messages.AppendLine(current.Message);
            }
            return messages.ToString();
        }
    }
}
