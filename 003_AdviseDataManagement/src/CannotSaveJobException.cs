/*
 * Exception that carries a message plus the exception that caused it.
 */
using System;


namespace Advise.DataManagement
{
    public class CannotSaveJobException : Exception
    {
        /// <summary>
        /// Passes both arguments unchanged to the base Exception constructor.
        /// </summary>
        public CannotSaveJobException(String message, Exception innerException) : base(message,innerException) { }
    }
}
