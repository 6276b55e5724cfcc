/*
 * Thrown by the Rights collections of GroupLogic and RoleLogic on a repeated pair.
 */
using System;

namespace UserManagement.Logic
{
    public class RightAlreadyExistsException:Exception
    {
        public RightAlreadyExistsException()
            : base()
        {

        }
    }
}
