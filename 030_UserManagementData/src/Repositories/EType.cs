/*
 * The kinds of holder a right can target; RightRepository stores the member name as the right's
 * Type.
 */
namespace UserManagement.Data.Repositories
{
    internal enum EType
    {
        Role,
        User,
        Group,
    }

}
