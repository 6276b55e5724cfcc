/*
 * Wraps a User domain object with pending edits and permission checks. Constructors copy the
 * user's roles and groups into observable lists whose change handlers set dirty flags and reject
 * duplicate or unknown names, and the password and email setters set flags the same way. Save
 * applies the flagged changes: it creates the user first when it has no id, syncs role and group
 * membership by name and persists through the data manager. IsAllowed answers access questions
 * from the rights of the user's roles, falling back on ownership and shared groups according to
 * each right's scope.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Authentication.Data.DomainObjects;
using ProjectBase.Collections;
using UserManagement.Core.Data.DataManagement;

namespace UserManagement.Logic
{
    /// <summary>
    /// IsAllowed reads a scope only for matched rights with no object id; AllObjects grants
    /// outright, and the other two test ownership or group ties.
    /// </summary>
    public enum EObjectScope
    {
        AllObjects,
        ObjectsCreatedByUserInSameGroup,
        ObjectsTheUserOwn
    }

    /// <summary>
    /// IsAllowed converts a value with ToString, so Read matches a right detail whose
    /// OperationString is exactly "Read".
    /// </summary>
    public enum EOperation
    {
        UseOperationString,
        Create,
        Read,
        Update,
        Delete
    }

    public class UserLogic : IRightsAssignableLogicInternal
    {
        /// <summary>
        /// Backs every persistence call and supplies the role and group data managers used for
        /// validation and wrapping.
        /// </summary>
        private readonly IUserDataManager _userDataManager;
        /// <summary>
        /// Never loaded from the stored user, so it stays null for a user built by the second
        /// constructor until it is assigned.
        /// </summary>
        private string _password;
        private string _email;
        /// <summary>
        /// Dirty flags are set by the setters and collection handlers and cleared by Save once
        /// applied.
        /// </summary>
        private bool _passwordChanged;
        private bool _emailChanged;
        private bool _rolesChanged;
        private bool _groupsChanged;
        private readonly ObservableCollection<RoleLogic> _roles;
        private readonly ObservableCollection<GroupLogic> _groups;
        /// <summary>
        /// Static, so email changes are serialized across all UserLogic instances, not just per
        /// user.
        /// </summary>
        private static readonly object _lockEmail = new object();

        /// <summary>
        /// Builds an unsaved user; assigning through the Password setter marks the password
        /// changed.
        /// </summary>
        internal UserLogic(IUserDataManager userDataManager, string userName, string password)
            : this(userDataManager, EntityFactory.CreateUser())
        {
            User.UserName = userName;
            Password = password;
        }

        internal UserLogic(IUserDataManager userDataManager, User user)
        {
            _userDataManager = userDataManager;
            User = user;

            // The lists are filled before the handlers are attached, so loading existing roles and
            // groups neither sets a dirty flag nor runs the checks.
            _roles = new ObservableCollection<RoleLogic>();
            _email = user.Membership.Email;
            foreach (var eachRole in User.Roles)
                _roles.Add(new RoleLogic(userDataManager.RoleDataManager, eachRole));

            _roles.CollectionChanged += _roles_CollectionChanged;

            _groups = new ObservableCollection<GroupLogic>();
            foreach (var eachGroup in User.Groups)
                _groups.Add(new GroupLogic(userDataManager.GroupDataManager, eachGroup));

            _groups.CollectionChanged += _groups_CollectionChanged;
        }

        /// <summary>
        /// Runs after the collection has changed, so a newly added role is already counted in
        /// _roles; a count above one means another role with the same name, ignoring case, was
        /// present. Any change, including a removal, sets the flag. Added roles must also resolve
        /// by name through the role data manager.
        /// </summary>
        void _roles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _rolesChanged = true;
            if (e.NewItems == null)
                return;

            if (e.NewItems.OfType<RoleLogic>().Select(newItem => newItem).Any(
                role => _roles.Count(r => string.Equals(r.RoleName, role.RoleName, StringComparison.OrdinalIgnoreCase)) > 1))
            {
                throw new Exception();
            }

            if (e.NewItems.OfType<RoleLogic>().Select(newItem => newItem).Any(
                role => _userDataManager.RoleDataManager.Get(role.RoleName) == null))
            {
                throw new Exception();
            }
        }

        /// <summary>
        /// Applies the same checks as for roles, against group names and the group data manager.
        /// </summary>
        void _groups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _groupsChanged = true;
            if (e.NewItems == null)
                return;

            if (e.NewItems.OfType<GroupLogic>().Select(newItem => newItem).Any(
                group => _groups.Count(r => string.Equals(r.GroupName, group.GroupName, StringComparison.OrdinalIgnoreCase)) > 1))
            {
                throw new Exception();
            }

            if (e.NewItems.OfType<GroupLogic>().Select(newItem => newItem).Any(
                group => _userDataManager.GroupDataManager.Get(group.GroupName) == null))
            {
                throw new Exception();
            }
        }

        public string UserName
        {
            get { return User.UserName; }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                // Assigning the same value leaves the flag unchanged, so Save skips the
                // data-manager call.
                if (_password != value)
                {
                    _password = value;
                    _passwordChanged = true;
                }
            }
        }

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                if (_email != value)
                {
                    _email = value;
                    _emailChanged = true;
                }
            }
        }

        private bool FormAuthenticationOnly
        {
            // Case-sensitive name match; when true, an unsaved user is created as form-only.
            get { return _roles != null && _roles.Any(r=>r.RoleName == "FormOnlyAuthentication"); }
        }

        /// <summary>
        /// Checks the given password against the store by user name, not against the cached
        /// _password.
        /// </summary>
        public bool ValidateUser(string password)
        {
            return _userDataManager.Validate(UserName, password);
        }

        public ICollection<RoleLogic> Roles
        {
            get { return _roles; }
        }

        public ICollection<GroupLogic> Groups
        {
            get { return _groups; }
        }

        /// <summary>
        /// Fails only when a different user holds the address, so re-saving a user's own address
        /// passes.
        /// </summary>
        private void CheckEmailIsUnique(string userName, string email)
        {
            var user = _userDataManager.GetByEmail(email);
            if (user != null && user.UserName != userName)
            {
                throw new EmailAlreadyInUseException();
            }
        }

        private void ChangeEmail(string userName, string email)
        {
            // Updates the store, then mirrors the address on the in-memory membership so both
            // agree.
            lock (_lockEmail)
            {
                _userDataManager.ChangeEmail(userName, email);
                User.Membership.Email = email;
            }
        }

        public void Save()
        {
            lock (User)
            {
                // Uniqueness is checked before creation, so a clash aborts before any user is
                // stored.
                if (_emailChanged)
                {
                    CheckEmailIsUnique(UserName, Email);
                }
                // An empty UserId marks an unsaved user. Creation takes the current password, so
                // _passwordChanged is not applied on this path; both paths clear it.
                if (User.UserId == Guid.Empty)
                {
                    var createdUser = FormAuthenticationOnly
                        ? _userDataManager.CreateFormOnlyUser(UserName, Password)
                        : _userDataManager.Create(UserName, Password);
                    // The created user replaces the wrapped one, so the later steps and the final
                    // save work on the stored entity.
                    User = createdUser;
                }
                else if (_passwordChanged)
                    _userDataManager.ChangePassword(UserName, Password);
                _passwordChanged = false;

                if (_emailChanged)
                {
                    ChangeEmail(UserName, Email);
                    _emailChanged = false;
                }

                if (_rolesChanged)
                {
                    // Membership is reconciled by name, ignoring case: roles in Roles that are
                    // missing from User.Roles are added, then stored roles no longer in Roles are
                    // removed. Example: the list {Admin, editor} against stored {Editor, Guest}
                    // adds Admin and removes Guest. Each selection is materialized with ToList
                    // before User.Roles is mutated.
                    var rolesToAdd = Roles
                        .Where(r => User.Roles.All(rr => !string.Equals(rr.RoleName, r.RoleName, StringComparison.OrdinalIgnoreCase)))
                        .ToList();
                    rolesToAdd
                        .ForEach(r => User.Roles.Add(r.Role));

                    var rolesToRemove = User.Roles
                        .Where(r => Roles.All(rr => !string.Equals(rr.RoleName, r.RoleName, StringComparison.OrdinalIgnoreCase)))
                        .ToList();

                    rolesToRemove
                        .ForEach(r => User.Roles.Remove(r));

                    _rolesChanged = false;
                }

                if (_groupsChanged)
                {
                    // Groups are reconciled the same way as roles.
                    var groupToAdd = Groups
                        .Where(r => User.Groups.All(rr => !string.Equals(rr.GroupName, r.GroupName, StringComparison.OrdinalIgnoreCase)))
                        .ToList();
                    groupToAdd
                        .ForEach(r => User.Groups.Add(r.Group));

                    var groupToRemove = User.Groups
                        .Where(r => Groups.All(rr => !string.Equals(rr.GroupName, r.GroupName, StringComparison.OrdinalIgnoreCase)))
                        .ToList();

                    groupToRemove
                        .ForEach(r => User.Groups.Remove(r));

                    _groupsChanged = false;
                }

                // Runs even when no flag was set.
                _userDataManager.Save(User);
            }
        }

        public void Delete()
        {
            // Deletes the wrapped User entity; pending local changes are left as they are.
            _userDataManager.Delete(this.User);
        }

        /// <summary>
        /// Replaced in Save after creation, so a reference taken before Save may point at the
        /// pre-creation entity.
        /// </summary>
        internal User User { get; private set; }

        public ICollection<RightLogic> Rights
        {
            get
            {
                //This is not implemented
                throw new NotSupportedException();
            }
        }

        public IRightsAssignable RightsAssignable
        {
            // Exposes the wrapped User as the rights holder, since Rights on this class throws.
            get
            {
                return User;
            }
        }



        /// <summary>
        /// Matches groups by exact GroupName through the Intersect overload that takes a
        /// comparison, so names differing only in case do not count as shared.
        /// </summary>
        public bool HasGroupInCommon(UserLogic user)
        {
            if (user == null)
                throw new ArgumentNullException("user", "HasGroupInCommon : user cannot be null");

            return user.Groups
                .Intersect(Groups, (f, s) => f.GroupName == s.GroupName).Any();
        }

        /// <summary>
        /// True when any of the user's groups holds a right on this exact object type and id.
        /// </summary>
        private bool ObjectAssociatedWithOneOfMyGroup(string objectType, string objectId)
        {
            return Groups.Any(group => group.Rights.Any(right => right.ObjectType == objectType && right.ObjectId==objectId));
        }

        public bool IsAllowed(string operation, string objectType, string objectId, string owner, Func<string, UserLogic> getOwner)
        {
            // Collects, across all roles, the rights for this object type that are either general
            // (null ObjectId) or for this object id, keeping only details whose OperationString
            // equals the operation.
            var allRights =
                Roles.SelectMany(
                    role =>
                    role.Rights.Where(right => right.ObjectType == objectType && (right.ObjectId == null || right.ObjectId == objectId))
                        .SelectMany(
                            r =>
                            r.Details.Where(d => d.OperationString == operation),
                            (c, o) => new {c.RightsAssignable,c.ObjectType, c.ObjectId, o.OperationString, o.ObjectScope })).ToList();

            // A matched right tied to this specific object grants access regardless of scope.
            if (allRights.Any(r => r.ObjectId != null))
                return true;
                    

            // Details are checked in order and the first granting scope wins; details without a
            // scope are skipped, and if none grants, the result is false.
            foreach (var currentRightDetail in allRights)
            {
                if (!currentRightDetail.ObjectScope.HasValue)
                    continue;

                switch (currentRightDetail.ObjectScope.Value)
                {
                    case EObjectScope.AllObjects:
                        return true;

                    case EObjectScope.ObjectsTheUserOwn:
                        if (UserName == owner) return true;
                        break;

                    // Grants when the user owns the object, when one of the user's groups has a
                    // right on it, or when the owner resolved by getOwner shares a group. getOwner
                    // is called only in this case, and a null result throws rather than denying.
                    case EObjectScope.ObjectsCreatedByUserInSameGroup:
                        if (owner == UserName) return true;
                        if (ObjectAssociatedWithOneOfMyGroup(objectType, objectId)) return true;

                        //backward compatibility
                        var userOwner = getOwner(owner);
                        if (userOwner == null) throw new CannotResolveGroupOwnerException();
                        if (this.HasGroupInCommon(userOwner)) return true;

                        break;
                }
            }

            return false;
        }

        public bool IsAllowed(EOperation operation, string objectType, string objectId, string owner, Func<string, UserLogic> getOwner)
        {
            // Delegates with the enum name as the operation string.
            return IsAllowed(operation.ToString(), objectType, objectId, owner, getOwner);
        }

        /// <summary>
        /// Fetched from the data manager on every read, not cached.
        /// </summary>
        public DateTime LastLoginDate { get { return _userDataManager.GetLastLoginDate(UserName); } }

        /// <summary>
        /// Resets by user name through the data manager and returns its string result; the cached
        /// _password is not updated.
        /// </summary>
        public string ResetPassword()
        {
            return _userDataManager.ResetPassword(UserName);
        }
    }
}
