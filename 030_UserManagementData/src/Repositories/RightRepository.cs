/*
 * Stores rights, each tied to a holder by a Name and by a Type string taken from EType, together
 * with their RightDetail rows. The details go through a RightDetailsRepository on the same
 * context. GetAll with arrays of users, roles and groups works back from Name and Type to the
 * holder object and sets the roles' and groups' PreviousRights snapshots. Save goes the other way:
 * it writes Name and Type from the holder, then stores removed and current details before the
 * right itself. Delete only marks the right and its details for deletion.
 */
using Authentication.Data.DomainObjects;
using System.Data.Objects;
using Authentication.Data.Entities;
using System.Collections.Generic;
using System.Linq;
using System;
using ProjectBase.Data.EntityFramework;
using ProjectBase.Data.EntityFramework.Repository;

namespace UserManagement.Data.Repositories
{
    public class RightRepository : BaseRepository<Right>
    {
        private RightDetailsRepository _rightDetailsRepository;

        public RightRepository(AuthenticationEntities context)
            : base(context, MergeOption.AppendOnly)
        {
            // Don't use lazy loading
            this.context.ContextOptions.LazyLoadingEnabled = false;
            this.context.ContextOptions.ProxyCreationEnabled = false;
            _rightDetailsRepository = new RightDetailsRepository(context);
        }

		public IEnumerable<Right> GetAll()
		{
			return GetAll(right => right.RightDetails); 
		}

        /// <summary>
        /// The arrays must not be null even when unused. A right whose name matches no holder of
        /// its kind gets a null RightsAssignable, and one whose Type is none of the three keeps its
        /// current value.
        /// </summary>
        public IEnumerable<Right> GetAll(User[] users, Role[] roles, Group[] groups)
        {
            var all = this.GetAll(right => right.RightDetails);

            foreach (var right in all)
            {
                // Type holds the enum member name, such as "Role", while Name is compared ignoring
                // case, so a right named "admins" matches a role named "Admins".
                if (right.Type == EType.Role.ToString())
                {
                    right.RightsAssignable = roles.FirstOrDefault(r => string.Equals(r.RoleName, right.Name, StringComparison.OrdinalIgnoreCase));
                }
                else if (right.Type == EType.User.ToString())
                {
                    right.RightsAssignable = users.FirstOrDefault(r => string.Equals(r.UserName, right.Name, StringComparison.OrdinalIgnoreCase));
                }
                else if (right.Type == EType.Group.ToString())
                {
                    right.RightsAssignable = groups.FirstOrDefault(r => string.Equals(r.GroupName, right.Name, StringComparison.OrdinalIgnoreCase));
                }
            }

            // The role and group snapshots are set here, so rights loaded through this call are
            // diffed correctly in RoleRepository.Save and GroupRepository.Save/Delete.
            roles.ToList().ForEach(r => r.PreviousRights = new HashSet<Right>(r.Rights));
            groups.ToList().ForEach(g => g.PreviousRights = new HashSet<Right>(g.Rights));
            return all;
        }

        public override void Save(Right entity)
        {
            // A null holder leaves Name and Type as they were.
            if (entity.RightsAssignable != null && entity.RightsAssignable is User)
            {
                entity.Name = ((User)entity.RightsAssignable).UserName;
                entity.Type = EType.User.ToString();
            }
            else if (entity.RightsAssignable != null && entity.RightsAssignable is Role)
            {
                entity.Name = ((Role)entity.RightsAssignable).RoleName;
                entity.Type = EType.Role.ToString();
            }
            else if (entity.RightsAssignable != null && entity.RightsAssignable is Group)
            {
                entity.Name = ((Group)entity.RightsAssignable).GroupName;
                entity.Type = EType.Group.ToString();
            }

            // Only details still in the Unchanged state are deleted; any others in ItemsToDelete
            // are just dropped when the list is cleared.
            foreach (RightDetail rightDetail in entity.ItemsToDelete.Where(e => e.EntityState == EEntityState.Unchanged))
            {
                _rightDetailsRepository.Delete(rightDetail);
            }
            entity.ItemsToDelete.Clear();

            // Every current detail is saved before the right itself.
            foreach (var rightDetail in entity.RightDetails)
            {
                _rightDetailsRepository.Save(rightDetail);
            }

            base.Save(entity);
        }

        public override void Delete(Right entity)
        {
            TryToAttach(entity);
            // The details are copied to a list before the right is marked, so the loop walks a
            // fixed set.
            var rightdetails = entity.RightDetails.ToList();
            MarkAsDelete(entity);
            foreach (var rightDetail in rightdetails)
            {
                _rightDetailsRepository.MarkAsDelete(rightDetail);
            }
        }
    }
}
