/*
 * Loads users with their roles and groups and saves their group memberships. Get and GetAll copy
 * Groups into PreviousGroups. Save compares Groups with that snapshot to decide which user-group
 * links to add or delete, then refreshes the snapshot on the user and on each affected group's
 * PreviousUsers.
 */
using System.Collections.Generic;
using System.Linq;
using Authentication.Data.DomainObjects;
using System.Data;
using System.Data.Objects;
using Authentication.Data.Entities;
using ProjectBase.Data.EntityFramework.Repository;

namespace UserManagement.Data.Repositories
{
    public class UserRepository : BaseRepository<User>
    {
        /// <summary>
        /// Gets the context as a strongly typed entity
        /// </summary>
        private AuthenticationEntities Context { get { return context as AuthenticationEntities; } }
        /// <summary>
        /// Created in the constructor but not used by the methods below.
        /// </summary>
        private GroupRepository _groupRepository;

        /// <summary>
        /// Initializes a User repository
        /// </summary>
        /// <param name="context"></param>
        public UserRepository(AuthenticationEntities context)
            : base(context, MergeOption.AppendOnly)
        {
            // Don't use lazy loading
            this.context.ContextOptions.LazyLoadingEnabled = false;
            this.context.ContextOptions.ProxyCreationEnabled = false;
            _groupRepository = new GroupRepository(context);
        }

		public IEnumerable<User> GetAll()
		{
            // GetAll also includes Membership, which Get does not.
            var list = GetAll(u => u.Roles, u => u.Groups, u => u.Membership).ToList();
            list.ForEach(u => u.PreviousGroups = new HashSet<Group>(u.Groups));
            return list;
		}

		public User Get(string userName)
		{
            var returnResult = Query(r => r.UserName == userName, u => u.Roles, u => u.Groups).FirstOrDefault();
            if (returnResult == null) return null;
            returnResult.PreviousGroups = new HashSet<Group>(returnResult.Groups);
            return returnResult;
		}

        public override void Save(User entity)
        {
            lock (entity)
            {
                // Example: PreviousGroups {G1,G2} and Groups {G2,G3} give add {G3} and deleted
                // {G1}.
                var add = entity.Groups.Except(entity.PreviousGroups).ToList();
                var deleted = entity.PreviousGroups.Except(entity.Groups).ToList();
                TryToAttach(entity);

                foreach (var group in add)
                {
                    // Only the link is marked Added or Deleted; the group row itself is attached,
                    // not inserted or removed.
                    Context.Groups.Attach(group);
                    Context.ObjectStateManager.ChangeRelationshipState<User>(entity, group, ml => ml.Groups, EntityState.Added);
                }

                foreach (var group in deleted)
                {
                    Context.Groups.Attach(group);
                    Context.ObjectStateManager.ChangeRelationshipState<User>(entity, group, ml => ml.Groups, EntityState.Deleted);
                }

                base.Save(entity);

                entity.PreviousGroups = new HashSet<Group>(entity.Groups);
                // Keeps each group's PreviousUsers in step, so a later GroupRepository.Save does
                // not apply the same link change again.
                foreach (var group in add)
                {
                    group.PreviousUsers.Add(entity);
                }

                foreach (var group in deleted)
                {
                    group.PreviousUsers.Remove(entity);
                }
            }
        }
    }
}
