/*
 * Loads roles and saves them with their rights, through its own RightRepository on the shared
 * context. Save compares Rights with PreviousRights, saves the new rights, deletes the removed
 * ones and then refreshes the snapshot. Neither Get nor GetAll sets PreviousRights, so a role must
 * first go through RightRepository.GetAll before Save can compute the difference.
 */
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using Authentication.Data.DomainObjects;
using Authentication.Data.Entities;
using ProjectBase.Data.EntityFramework.Repository;

namespace UserManagement.Data.Repositories
{
    public class RoleRepository : BaseRepository<Role>
    {
        /// <summary>
        /// Gets the context as a strongly typed entity
        /// </summary>
        private AuthenticationEntities Context { get { return context as AuthenticationEntities; } }


        private RightRepository _rightRepository;

        /// <summary>
        /// Initializes a Role repository
        /// </summary>
        /// <param name="context"></param>
        public RoleRepository(AuthenticationEntities context)
            : base(context, MergeOption.AppendOnly)
        {
            // Don't use lazy loading
            this.context.ContextOptions.LazyLoadingEnabled = false;
            this.context.ContextOptions.ProxyCreationEnabled = false;
            _rightRepository = new RightRepository(context);
        }

		public IEnumerable<Role> GetAll()
		{
			// This does not set PreviousRights; RightRepository.GetAll sets it for the roles it is
			// given.
			return base.GetAll();
		}

		public Role Get(string roleName)
		{
			// No related rows are included, and lazy loading is off, so the returned role's Rights
			// are not loaded here.
			return Query(r => r.RoleName == roleName).FirstOrDefault();
		}

        public override void Save(Role entity)
        {
            // Example: PreviousRights {A,B} and Rights {B,C} save C and delete A; B is left
            // untouched.
            lock (entity)
            {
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

                base.Save(entity);

                // A new set is taken so later edits to Rights do not change the next comparison.
                entity.PreviousRights = new HashSet<Right>(entity.Rights);
            }
        }
    }
}
