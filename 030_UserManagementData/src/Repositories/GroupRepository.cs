/*
 * Loads and saves groups with their user memberships and rights, sharing one
 * AuthenticationEntities context with its own RightRepository. Get and GetAll copy each group's
 * Users into PreviousUsers. Save compares the current Users and Rights with PreviousUsers and
 * PreviousRights to find which user links to add or remove and which rights to save or delete,
 * then refreshes both snapshots. PreviousRights is not set here; RightRepository.GetAll fills it
 * for the groups passed to it. Save and Delete therefore depend on those snapshots matching what
 * was last loaded or saved.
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
    public class GroupRepository : BaseRepository<Group>
	{
        /// <summary>
        /// Works on the same context, so right changes are stored in the same save as the group.
        /// </summary>
        private readonly RightRepository _rightRepository;

        /// <summary>
        /// Gets the context as a strongly typed entity
        /// </summary>
        private AuthenticationEntities Context { get { return context as AuthenticationEntities; } }

        /// <summary>
        /// Initializes a Group repository
        /// </summary>
        /// <param name="context"></param>
        public GroupRepository(AuthenticationEntities context)
            : base(context, MergeOption.AppendOnly)
        {
            // Don't use lazy loading
            this.context.ContextOptions.LazyLoadingEnabled = false;
            this.context.ContextOptions.ProxyCreationEnabled = false;
            _rightRepository = new RightRepository(context);
        }

		public IEnumerable<Group> GetAll()
		{
            // Users must be listed as an include, because lazy loading is switched off in the
            // constructor.
            var result = GetAll(u => u.Users).ToList();
            // A new set is built so that later edits to Users do not change the snapshot Save
            // compares against.
            result.ForEach(g=>g.PreviousUsers = new HashSet<User>(g.Users));
            return result;
		}

		public Group Get(string groupName)
		{
            var returnResult = Query(r => r.GroupName == groupName, g => g.Users).FirstOrDefault();
		    // An unknown name gives null, and no snapshot is taken.
		    if(returnResult == null) return null;
            returnResult.PreviousUsers = new HashSet<User>(returnResult.Users);
            return returnResult;
		}

        public override void Delete(Group entity)
        {
            // Clearing Users removes the group's user links; only the rights in PreviousRights are
            // deleted, not any added since the last load or save.
            TryToAttach(entity);
            entity.Users.Clear();
            foreach (Right right in entity.PreviousRights)
            {
                _rightRepository.Delete(right);
            }
            base.Delete(entity);
        }

        public override void Save(Group entity)
        {
            // Only saves of the same group instance are serialized; different instances of one
            // group are not.
            lock (entity)
            {
                // Both differences are materialized before attaching so they reflect the state the
                // caller left. Example: PreviousUsers {A,B} and Users {B,C} give add {C} and
                // deleted {A}.
                var add = entity.Users.Except(entity.PreviousUsers).ToList();
                var deleted = entity.PreviousUsers.Except(entity.Users).ToList();

                var rightsToAdd = entity.Rights.Except(entity.PreviousRights).ToList();
                var rightsToDelete = entity.PreviousRights.Except(entity.Rights).ToList();

                TryToAttach(entity);

                foreach (Right right in rightsToAdd)
                {
                    _rightRepository.Save(right);
                }
                foreach (Right right in rightsToDelete)
                {
                    _rightRepository.Delete(right);
                }

                foreach (var user in add)
                {
                    // The user is attached and only the link is marked Added, so a join row is
                    // written without inserting the user.
                    Context.aspnet_Users.Attach(user);
                    Context.ObjectStateManager.ChangeRelationshipState<Group>(entity, user, ml => ml.Users, EntityState.Added);
                }

                foreach (var user in deleted)
                {
                    Context.aspnet_Users.Attach(user);
                    Context.ObjectStateManager.ChangeRelationshipState<Group>(entity, user, ml => ml.Users, EntityState.Deleted);
                }

                // The snapshots are refreshed only after the base save, so a failing save leaves
                // the old diff in place.
                base.Save(entity);

                entity.PreviousUsers = new HashSet<User>(entity.Users);
                entity.PreviousRights = new HashSet<Right>(entity.Rights);
                // Keeps each affected user's PreviousGroups in step, so a later
                // UserRepository.Save on that user does not add or remove the same link again.
                foreach (var user in add)
                {
                    user.PreviousGroups.Add(entity);
                }
                foreach (var user in deleted)
                {
                    user.PreviousGroups.Remove(entity);
                }
            }
        }
    }
}
