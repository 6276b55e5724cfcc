using System.Collections.Generic;
using ProjectBase.Data.EntityFramework;

namespace Authentication.Data.DomainObjects
{
    /// <summary>
    /// A right on an object type, or on one object of it when ObjectId is set (table Rights). The
    /// owner is stored by Name and Type. A detail added to RightDetails takes the right's key; one
    /// removed waits in ItemsToDelete until the right is saved.
    /// </summary>
    public class Right : IEntity
    {
        private IRightsAssignable _rightsAssignable;

        public Right()
        {
            ItemsToDelete = new List<RightDetail>();
            RightDetails = new FixupCollection<RightDetail>(d => { ItemsToDelete.Remove(d); d.RightId = RightId; }, d => ItemsToDelete.Add(d));
        }

        public int RightId { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string ObjectType { get; set; }

        public string ObjectId { get; set; }

        public ICollection<RightDetail> RightDetails { get; private set; }

        public List<RightDetail> ItemsToDelete { get; private set; }

        /// <summary>
        /// The owner; setting it moves the right from the Rights of the previous owner to the new
        /// one's.
        /// </summary>
        public IRightsAssignable RightsAssignable
        {
            get { return _rightsAssignable; }
            set
            {
                if (_rightsAssignable == value)
                {
                    return;
                }
                var previous = _rightsAssignable;
                _rightsAssignable = value;
                if (previous != null)
                {
                    previous.Rights.Remove(this);
                }
                if (value != null)
                {
                    value.Rights.Add(this);
                }
            }
        }

        public EEntityCacheState CacheState { get; private set; }

        public void ChangeCacheState(EEntityCacheState state)
        {
            CacheState = state;
        }
    }
}
