/*
 * Wraps a Group entity for editing: rights are held as RightLogic wrappers in an observable
 * collection and copied back into the entity's own Rights collection only when Save runs. Rights
 * loaded from the entity are added before the change handler is attached, so loading neither marks
 * the rights as changed nor checks them for duplicates. After that, every add or remove sets a
 * dirty flag, and every add is checked for a repeated object type and object id pair.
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
    public class GroupLogic : IRightsAssignableLogicInternal, IRightsAssignableLogic
    {
        /// <summary>
        /// Builds a new group: the chained constructor wraps a fresh entity from EntityFactory, and
        /// the name is set afterwards; nothing here calls the data manager.
        /// </summary>
        internal GroupLogic(IGroupDataManager groupDataManager, string groupName)
            : this(groupDataManager, EntityFactory.Create<Group>())
        {
            this.Group.GroupName = groupName;
        }

        internal GroupLogic(IGroupDataManager groupDataManager, Group group)
        {
            this._groupDataManager = groupDataManager;
            this.Group = group;
            this._rights = new ObservableCollection<RightLogic>();

            foreach (Right right in this.Group.Rights)
            {
                this._rights.Add(new RightLogic(groupDataManager.RightDataManager, this, right));
            }

            this._rights.CollectionChanged += _rights_CollectionChanged;
        }

        /// <summary>
        /// Runs after each change to the collection; a removal or a Clear has no NewItems and only
        /// sets the dirty flag.
        /// </summary>
        void _rights_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this._rightsChanged = true;

            if(e.NewItems == null)
            {
                return;
            }

            // reject new items whose object type and id occur more than once
            if (e.NewItems.OfType<RightLogic>().Select(newItem => newItem).Any(right => Rights.Count(r => (r.ObjectType == right.ObjectType)&&(r.ObjectId == right.ObjectId)) > 1))
            {
                // Null object ids compare equal, so two rights with the same type and a null id
                // also count as a duplicate.
                throw new RightAlreadyExistsException();
            }
        }

        readonly IGroupDataManager _groupDataManager;
        readonly ObservableCollection<RightLogic> _rights; 
        bool _rightsChanged;
 
        public string GroupName
        {
            get { return this.Group.GroupName; }
        }

        public void Save()
        {
            // Without the flag the entity's Rights are left as they are and only the Group is
            // saved.
            if (this._rightsChanged)
            {
                // Adds the entity of every wrapper whose pair is missing from Group.Rights, then
                // removes every entity whose pair no wrapper holds; e.g. entity {A/1, B/2} and
                // wrappers {A/1, C/3} end as {A/1, C/3}. ToList snapshots each query first, since
                // changing Group.Rights while enumerating it would throw.
                this.Rights.Where(r => !Group.Rights.Any(rr => rr.ObjectType == r.ObjectType && rr.ObjectId == r.ObjectId))
                        .ToList()
                        .ForEach(r => this.Group.Rights.Add(r.Right));
                this.Group.Rights.Where(r => !Rights.Any(rr => rr.ObjectType == r.ObjectType && rr.ObjectId == r.ObjectId))
                        .ToList()
                        .ForEach(r => this.Group.Rights.Remove(r));
                this._rightsChanged = false;
            }
            this._groupDataManager.Save(this.Group);
        }

        public void Delete()
        {
            this._groupDataManager.Delete(this.Group);
        }

        public void Rename(string newGroupName)
        {
            this._groupDataManager.Rename(this.Group, newGroupName);
        }

        /// <summary>
        /// Returned as ICollection so callers add and remove RightLogic objects directly; those
        /// calls go through the change handler above.
        /// </summary>
        public ICollection<RightLogic> Rights
        {
            get { return this._rights; }
        }

        internal Group Group { get; private set; }

        /// <summary>
        /// RightLogic.Save and LogicService.GetRight cast the owner to the internal interface and
        /// read this to reach the Group entity.
        /// </summary>
        public IRightsAssignable RightsAssignable
        {
            get { return this.Group; }
        }
    }
}
