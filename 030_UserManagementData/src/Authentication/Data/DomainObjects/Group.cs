using System.Collections.Generic;
using ProjectBase.Data.EntityFramework;

namespace Authentication.Data.DomainObjects
{
    /// <summary>
    /// A group of users (table Groups). Users is kept in step with the users' Groups;
    /// PreviousUsers, Rights and PreviousRights are not stored with the group.
    /// </summary>
    public class Group : IEntity, IRightsAssignable
    {
        public Group()
        {
            Users = new FixupCollection<User>(u => u.Groups.Add(this), u => u.Groups.Remove(this));
            PreviousUsers = new HashSet<User>();
            Rights = new FixupCollection<Right>(r => r.RightsAssignable = this, r => { if (r.RightsAssignable == this) r.RightsAssignable = null; });
            PreviousRights = new HashSet<Right>();
        }

        public int GroupId { get; set; }

        public string GroupName { get; set; }

        public ICollection<User> Users { get; private set; }

        public HashSet<User> PreviousUsers { get; set; }

        public ICollection<Right> Rights { get; private set; }

        public HashSet<Right> PreviousRights { get; set; }

        public EEntityCacheState CacheState { get; private set; }

        public void ChangeCacheState(EEntityCacheState state)
        {
            CacheState = state;
        }
    }
}
