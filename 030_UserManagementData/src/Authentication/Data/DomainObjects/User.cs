using System;
using System.Collections.Generic;
using ProjectBase.Data.EntityFramework;

namespace Authentication.Data.DomainObjects
{
    /// <summary>
    /// An account (table aspnet_Users). Roles and Groups are kept in step with the Users of the
    /// other end; PreviousGroups is the last saved set of groups and Rights the rights owned by the
    /// user (neither is stored with the user).
    /// </summary>
    public class User : IEntity, IRightsAssignable
    {
        private Membership _membership;

        public User()
        {
            Roles = new FixupCollection<Role>(r => r.Users.Add(this), r => r.Users.Remove(this));
            Groups = new FixupCollection<Group>(g => g.Users.Add(this), g => g.Users.Remove(this));
            PreviousGroups = new HashSet<Group>();
            Rights = new FixupCollection<Right>(r => r.RightsAssignable = this, r => { if (r.RightsAssignable == this) r.RightsAssignable = null; });
        }

        public Guid UserId { get; set; }

        public string UserName { get; set; }

        public ICollection<Role> Roles { get; private set; }

        public ICollection<Group> Groups { get; private set; }

        /// <summary>
        /// The membership data of the account; it shares the user's key.
        /// </summary>
        public Membership Membership
        {
            get { return _membership; }
            set
            {
                _membership = value;
                if (value != null)
                {
                    value.UserId = UserId;
                }
            }
        }

        public HashSet<Group> PreviousGroups { get; set; }

        public ICollection<Right> Rights { get; private set; }

        public EEntityCacheState CacheState { get; private set; }

        public void ChangeCacheState(EEntityCacheState state)
        {
            CacheState = state;
        }
    }
}
