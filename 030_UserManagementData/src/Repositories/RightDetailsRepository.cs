/*
 * A plain repository for RightDetail rows. RightRepository uses it on a shared context to save and
 * delete a right's details, with lazy loading and proxies off.
 */
using Authentication.Data.DomainObjects;
using Authentication.Data.Entities;
using ProjectBase.Data.EntityFramework.Repository;
using System.Data.Objects;

namespace UserManagement.Data.Repositories
{
    public class RightDetailsRepository : BaseRepository<RightDetail>
    {
        public RightDetailsRepository(AuthenticationEntities context)
            : base(context, MergeOption.AppendOnly)
        {
            // Don't use lazy loading
            this.context.ContextOptions.LazyLoadingEnabled = false;
            this.context.ContextOptions.ProxyCreationEnabled = false;
            
        }
    }
}
