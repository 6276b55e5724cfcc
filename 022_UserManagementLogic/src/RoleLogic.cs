/*
 * Wraps a Role entity the way GroupLogic wraps a group: rights are edited as RightLogic wrappers
 * in an observable collection and merged into the entity's Rights on Save. Loaded rights are added
 * before the change handler is attached, so loading marks nothing as changed. Unlike GroupLogic it
 * can replace its wrapped entity: Save swaps a role with an empty RoleId for one created by the
 * data manager, and Rename swaps in the role found under the new name, so a Role read earlier may
 * no longer be the wrapped one.
 */
using Authentication.Data.DomainObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using UserManagement.Core.Data.DataManagement;

namespace UserManagement.Logic
{
    public class RoleLogic : IRightsAssignableLogicInternal, IRightsAssignableLogic
    {
        internal RoleLogic(IRoleDataManager roleDataManager, string roleName)
            : this(roleDataManager, EntityFactory.Create<Role>())
        {
            this.Role.RoleName = roleName;
        }

        internal RoleLogic(IRoleDataManager roleDataManager, Role role)
        {
            this._roleDataManager = roleDataManager;
            this.Role = role;
            this._rights = new ObservableCollection<RightLogic>();

            foreach (Right right in this.Role.Rights)
            {
                this.Rights.Add(new Logic.RightLogic(roleDataManager.RightDataManager, this, right));
            }

            this._rights.CollectionChanged += _rights_CollectionChanged;
        }

        /// <summary>
        /// Any change sets the dirty flag, and an added right whose object type and id pair already
        /// occurs fails with RightAlreadyExistsException.
        /// </summary>
        void _rights_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this._rightsChanged = true;

            if (e.NewItems == null)
            {
                return;
            }

            // reject new items whose object type and id occur more than once
            if (e.NewItems.OfType<RightLogic>().Select(newItem => newItem).Any(right => Rights.Count(r => (r.ObjectType == right.ObjectType) && (r.ObjectId == right.ObjectId)) > 1))
            {
                throw new RightAlreadyExistsException();
            }
        }

        private readonly IRoleDataManager _roleDataManager;
        private bool _rightsChanged;
        private readonly ObservableCollection<RightLogic> _rights;

        public string RoleName
        {
            get { return Role.RoleName; }
        }

        public void Save()
        {
            // An empty RoleId makes Save ask the data manager to create the role under the current
            // name; the wrapper switches to that entity before the rights are merged, so they land
            // on the created one.
            if(this.Role.RoleId == Guid.Empty)
            {
                this.Role = this._roleDataManager.Create(this.RoleName);
            }

            if (this._rightsChanged)
            {
                // Merges as GroupLogic.Save does; after a create, Role.Rights is the new entity's
                // collection, so every wrapper entity whose pair is missing there is added, and
                // ToList snapshots each query before the collection changes.
                this.Rights.Where(r => !Role.Rights.Any(rr => rr.ObjectType == r.ObjectType && rr.ObjectId == r.ObjectId))
                        .ToList()
                        .ForEach(r => this.Role.Rights.Add(r.Right));
                this.Role.Rights.Where(r => !Rights.Any(rr => rr.ObjectType == r.ObjectType && rr.ObjectId == r.ObjectId))
                        .ToList()
                        .ForEach(r => this.Role.Rights.Remove(r));
                this._rightsChanged = false;
            }
            // Saved whether or not the rights changed.
            this._roleDataManager.Save(this.Role);
        }

        public void Delete()
        {
            _roleDataManager.Delete(this.Role);
        }

        public void Rename(string newRoleName)
        {
            _roleDataManager.Rename(this.Role, newRoleName);
            // Renaming replaces the role by a new one; this wrapper goes on with the new role.
            this.Role = _roleDataManager.Get(newRoleName);
        }

        public ICollection<RightLogic> Rights
        {
            get { return this._rights; }
        }

     
        internal Role Role { get; private set; }

        /// <summary>
        /// Because Role can be replaced, RightLogic.Save reads this at save time to link rights to
        /// the current entity.
        /// </summary>
        public IRightsAssignable RightsAssignable
        {
            get { return this.Role; }
        }
    }
}
