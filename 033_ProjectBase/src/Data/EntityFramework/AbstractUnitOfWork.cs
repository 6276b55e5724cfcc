using System;
using System.Data;
using System.Data.Common;
using System.Data.Objects;

namespace ProjectBase.Data.EntityFramework
{
    /// <summary>
    /// One object context per unit of work. With a transaction the store connection stays open
    /// until Dispose, which rolls back whatever was not committed.
    /// </summary>
    public abstract class AbstractUnitOfWork : IDisposable
    {
        protected ObjectContext context;
        private DbTransaction _transaction;

        protected AbstractUnitOfWork(ObjectContext context, bool beginTransaction, IsolationLevel? isolationLevel)
        {
            this.context = context;
            if (beginTransaction)
            {
                context.Connection.Open();
                _transaction = isolationLevel.HasValue
                    ? context.Connection.BeginTransaction(isolationLevel.Value)
                    : context.Connection.BeginTransaction();
            }
        }

        /// <summary>
        /// Writes every change of the context, then commits the transaction if one was begun.
        /// </summary>
        public void Commit()
        {
            context.SaveChanges();
            if (_transaction != null)
            {
                _transaction.Commit();
                _transaction.Dispose();
                _transaction = null;
            }
        }

        public void Dispose()
        {
            if (_transaction != null)
            {
                _transaction.Rollback();
                _transaction.Dispose();
                _transaction = null;
            }
            context.Dispose();
        }
    }
}
