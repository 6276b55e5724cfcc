using ProjectBase.Data.EntityFramework;

namespace Authentication.Data.DomainObjects
{
    /// <summary>
    /// One operation granted by a right, with its object scope (table RightDetails).
    /// </summary>
    public class RightDetail
    {
        public int RightDetailId { get; set; }

        public int RightId { get; set; }

        public string Operation { get; set; }

        public string ObjectScope { get; set; }

        /// <summary>
        /// Unchanged once the detail has a key from the database, Added before.
        /// </summary>
        public EEntityState EntityState
        {
            get { return RightDetailId == 0 ? EEntityState.Added : EEntityState.Unchanged; }
        }
    }
}
