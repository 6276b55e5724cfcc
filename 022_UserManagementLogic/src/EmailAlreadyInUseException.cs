/*
 * Exception with no message or data; callers tell it apart by its type alone.
 */
using System;

namespace UserManagement.Logic
{
    public class EmailAlreadyInUseException : Exception
    {
        public EmailAlreadyInUseException()
            : base()
        {

        }
    }
}
