/*
 * Wraps a Right entity together with its owner and a list of RightDetailLogic objects. The Details
 * list is the editable view; it is written into Right.RightDetails when a new right is built and
 * on every Save, which also points the entity at the owner's entity before handing it to the data
 * manager. Delete removes the entity and takes this wrapper out of its owner's Rights collection.
 */
using UserManagement.Core.Data.DataManagement;
using Authentication.Data.DomainObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace UserManagement.Logic
{
    public class RightLogic
    {
        IRightDataManager _rightDataManager;
        
        /// <summary>
        /// Chains to the loading constructor with a fresh entity, so Details starts as wrappers of
        /// that entity's details; a non-null details argument replaces them before they are copied
        /// into the entity.
        /// </summary>
        internal RightLogic(IRightDataManager rightDataManager, IRightsAssignableLogic rightsAssignable, String objectType, string objectId = null, IEnumerable<RightDetailLogic> details = null)
            :this(rightDataManager, rightsAssignable, EntityFactory.Create<Right>())
        {
            this.Right.ObjectType = objectType;
            this.Right.ObjectId = objectId;
            this.RightsAssignable = rightsAssignable;
            if(details != null)
            {
                this.Details = details;
            }
            this.Details.ToList().ForEach(d => this.Right.RightDetails.Add(d.Detail));
        }

        internal RightLogic(IRightDataManager rightDataManager, IRightsAssignableLogic rightsAssignable, Right right)
        {
            this.RightsAssignable = rightsAssignable;
            this._rightDataManager = rightDataManager;
            this.Right = right;

            // Building each RightDetailLogic also rewrites its detail's operation string, so
            // loading normalizes parsed operations to their enum names.
            var details = this.Right.RightDetails.Select(detail => new RightDetailLogic(detail)).ToList();

            this.Details =  new List<RightDetailLogic>(details);
        }

        public IRightsAssignableLogic RightsAssignable { get; private set; }

        public String ObjectType
        {
            get { return this.Right.ObjectType; }
        }

        public string ObjectId
        {
            get { return this.Right.ObjectId; }
        }

        public void Save()
        {
            // Locks on the entity so two Save calls on the same Right cannot interleave the
            // clearing and refilling of RightDetails.
            lock (this.Right)
            {
                // Reads the owner's current entity at save time, which for a RoleLogic may have
                // been replaced by its Save or Rename.
                this.Right.RightsAssignable = ((IRightsAssignableLogicInternal)this.RightsAssignable).RightsAssignable;
                this.Right.RightDetails.Clear();
                this.Details.ToList().ForEach(d => this.Right.RightDetails.Add(d.Detail));
                this._rightDataManager.Save(this.Right);
            }
        }

        public void Delete()
        {
            this._rightDataManager.Delete(this.Right);
            if(this.RightsAssignable != null)
            {
                // Remove raises the owner's CollectionChanged, marking its rights as changed so
                // the owner's next Save drops the entity from its own Rights; RightLogic does not
                // override Equals, so only this instance is removed.
                this.RightsAssignable.Rights.Remove(this);
            }
        }

        /// <summary>
        /// Public and settable; a new list reaches the entity only at the next Save.
        /// </summary>
        public IEnumerable<RightDetailLogic> Details { get; set; }

        internal Right Right { get; private set; }
    }
}
