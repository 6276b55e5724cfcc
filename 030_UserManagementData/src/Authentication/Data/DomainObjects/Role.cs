using System;
using System.Collections.Generic;
using ProjectBase.Data.EntityFramework;

namespace Authentication.Data.DomainObjects
{
    /// <summary>
    /// A role (table aspnet_Roles). Users is kept in step with the users' Roles; Rights and the
    /// last saved PreviousRights are not stored with the role.
    /// </summary>
    public class Role : IEntity, IRightsAssignable
    {
        public Role()
        {
            Users = new FixupCollection<User>(u => u.Roles.Add(this), u => u.Roles.Remove(this));
            Rights = new FixupCollection<Right>(r => r.RightsAssignable = this, r => { if (r.RightsAssignable == this) r.RightsAssignable = null; });
            PreviousRights = new HashSet<Right>();
        }

        public Guid RoleId { get; set; }

        public string RoleName { get; set; }

        public ICollection<User> Users { get; private set; }

        public ICollection<Right> Rights { get; private set; }

        public HashSet<Right> PreviousRights { get; set; }

        public EEntityCacheState CacheState { get; private set; }

        public void ChangeCacheState(EEntityCacheState state)
        {
            CacheState = state;
        }
    }
}
