/*
 * Exception with no message or extra data; only its type signals the failure.
 */
using System;

namespace UserManagement.Logic
{
    public class CannotResolveGroupOwnerException : Exception
    {
        public CannotResolveGroupOwnerException()
            :base()
        {
        }
    }
}
