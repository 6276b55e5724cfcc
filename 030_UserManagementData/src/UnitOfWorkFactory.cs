/*
 * Creates a new UnitOfWork, and so a new context, on every call.
 */
using UserManagement.Data.Repositories;

namespace UserManagement.Data
{
    public class UnitOfWorkFactory
    {
        public UnitOfWork CreateUnitOfWork(bool beginTransaction)
        {
            return new UnitOfWork(beginTransaction);
        }
    }
}
