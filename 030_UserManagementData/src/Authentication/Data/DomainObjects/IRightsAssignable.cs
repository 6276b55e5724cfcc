using System.Collections.Generic;

namespace Authentication.Data.DomainObjects
{
    /// <summary>
    /// An owner of rights: a user, a role or a group.
    /// </summary>
    public interface IRightsAssignable
    {
        ICollection<Right> Rights { get; }
    }
}
