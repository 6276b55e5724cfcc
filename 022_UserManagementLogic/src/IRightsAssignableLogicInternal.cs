/*
 * Internal extension of that contract exposing the underlying domain rights holder.
 */
using Authentication.Data.DomainObjects;

namespace UserManagement.Logic
{
    internal interface IRightsAssignableLogicInternal : IRightsAssignableLogic
    {
        IRightsAssignable RightsAssignable { get; }
    }
}
