using System;

namespace Advise.UserManagement
{
    /// <summary>
    /// The user-management client cannot set up or use the user-management service.
    /// </summary>
    public class UserManagementException : Exception
    {
        public UserManagementException(string message)
            : base(message)
        {
        }
    }
}
