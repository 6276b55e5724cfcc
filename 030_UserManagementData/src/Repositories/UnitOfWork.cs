/*
 * Groups one new AuthenticationEntities context with the repositories that work on it. Each
 * repository is created on first access and reused after that, and all of them share this context,
 * so their changes are stored together. Repositories also create their own nested repositories on
 * the same context.
 */
using ProjectBase.Data.EntityFramework;
using Authentication.Data.Entities;

namespace UserManagement.Data.Repositories
{
    public class UnitOfWork : AbstractUnitOfWork
    {
       
        /// <summary>
        /// Each unit of work gets its own fresh context; beginTransaction is passed on to the base
        /// class.
        /// </summary>
        public UnitOfWork(bool beginTransaction) : base(new AuthenticationEntities(), beginTransaction, null)
        {
        }

        private AuthenticationEntities Context { get { return (AuthenticationEntities)context; } }

        // In the property, lazy instantiate the repository instance
        public UserRepository UserRepository { get { return _userRepository ?? (_userRepository = new UserRepository(Context)); } }
        public RoleRepository RoleRepository { get { return _roleRepository ?? (_roleRepository = new RoleRepository(Context)); } }
        public RightRepository RightRepository { get { return _rightRepository ?? (_rightRepository = new RightRepository(Context)); } }
        public GroupRepository GroupRepository { get { return _groupRepository ?? (_groupRepository = new GroupRepository(Context)); } }

        UserRepository _userRepository;
        RoleRepository _roleRepository;
        RightRepository _rightRepository;
        GroupRepository _groupRepository;
    }
}
