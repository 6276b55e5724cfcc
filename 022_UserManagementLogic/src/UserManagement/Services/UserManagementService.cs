/*
 * Implements the user-management contract on top of LogicService. Every public operation runs
 * inside Execute, which validates the caller through Sessions and turns business-layer exceptions
 * into the contract's typed faults. Operations fetch logic objects through GetUser, GetRole and
 * GetGroup, which fault on an unknown name, then change them and persist with Save or Delete.
 * Write and Assign bring a user's roles and groups to an exact set, and SetRight replaces or adds
 * a right's details. Results go back as DTOs built by ToDto or by inline projections, and Convert
 * carries enums across by member name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Authentication.Services;
using UserManagement.Common;
using UserManagement.Core.Data.DataManagement;
using UserManagement.Logic;
using Fault = Authentication.Common.Fault;
using EOperation = UserManagement.Common.EOperation;
using EObjectScope = UserManagement.Common.EObjectScope;

namespace UserManagement.Services
{
    /// <summary>
    /// The user-management service over the business layer (<see cref="LogicService"/>). A call
    /// with a token header must name a live session; a call without one is served as well (the
    /// service listens on this machine for the Advise services). Calls run one at a time.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class UserManagementService : IUserManagementService
    {
        /// <summary>
        /// Shared by all calls, because InstanceContextMode.Single keeps one service instance.
        /// </summary>
        private readonly LogicService _logic;
        private readonly Sessions _sessions;
        private readonly string _recoveryUserPassword;

        /// <param name="recoveryUserPassword">Password of the recovery account when
        /// CreateRecoveryUser creates it.</param>
        public UserManagementService(LogicService logic, Sessions sessions, string recoveryUserPassword)
        {
            _logic = logic;
            _sessions = sessions;
            _recoveryUserPassword = recoveryUserPassword;
        }

        #region Users

        public void CreateUser(User user, string password)
        {
            // The DTO's roles are used as given; Write treats null roles as an empty set.
            Execute(() => Create(user, password, user.Roles));
        }

        public void CreateFormAuthentifiedUser(User user, string password)
        {
            // Union adds the form-only role and drops duplicates using case-sensitive default
            // equality: roles {"A"} become {"A", form-only role}, and a list that already holds
            // the role does not get it twice.
            Execute(() => Create(user, password, (user.Roles ?? new string[0]).Union(new[] { Constants.FormOnlyAuthenticationRoleName }).ToArray()));
        }

        public void UpdateUser(User user)
        {
            Execute(() =>
            {
                // Only Email, roles and groups are updated: a null Groups array leaves the groups
                // unchanged, while a null Roles array removes every role.
                var logic = GetUser(user.Username);
                logic.Email = user.Email;
                Write(logic, user.Roles, user.Groups);
            });
        }

        public void ChangePassword(string username, string newPassword)
        {
            Execute(() =>
            {
                var user = GetUser(username);
                user.Password = newPassword;
                user.Save();
            });
        }

        public void DeleteUser(string username)
        {
            // Delete can raise DeleteException, which Execute reports as CannotDeleteObjectFault.
            Execute(() => GetUser(username).Delete());
        }

        public User[] GetUsers()
        {
            return Execute(() => _logic.GetUsers().Select(ToDto).ToArray());
        }

        public void RefreshUsers()
        {
            Execute(() => _logic.RefreshUsers());
        }

        public void CreateRecoveryUser(string[] roles)
        {
            // Reuses the recovery account if it exists, or else creates it with the configured
            // password; either way its roles become exactly the given roles, and its groups are
            // left untouched because null is passed.
            Execute(() => Write(_logic.GetUser(Constants.RecoveryUserLogin) ?? _logic.CreateUser(Constants.RecoveryUserLogin, _recoveryUserPassword), roles, null));
        }

        public User GetUserByToken(string token)
        {
            // Unlike GetUserByUsername, a token whose user is missing gives UnknownUserFault
            // instead of null.
            return Execute(() => ToDto(GetUser(_sessions.UserName(token))));
        }

        public User GetUserByUsername(string username)
        {
            // ToDto maps a missing user to null, so this lookup never faults for an unknown name.
            return Execute(() => ToDto(_logic.GetUser(username)));
        }

        public User GetUserByEmail(string email)
        {
            return Execute(() => ToDto(_logic.GetUserByEmail(email)));
        }

        #endregion

        #region Roles and rights

        public string[] GetAllRoles()
        {
            return Execute(() => _logic.GetRoles().Select(r => r.RoleName).ToArray());
        }

        public void CreateRole(string roleName)
        {
            Execute(() =>
            {
                // The check comes first so that a duplicate name gives a clear message; a
                // CreateException with AlreadyExists would be mapped to the same fault in Execute.
                if (_logic.GetRole(roleName) != null)
                {
                    throw Refuse(new ObjectAlreadyExistsFault("The role '" + roleName + "' already exists."));
                }
                _logic.CreateRole(roleName).Save();
            });
        }

        public void DeleteRole(string roleName)
        {
            Execute(() => GetRole(roleName).Delete());
        }

        public void RenameRole(string roleName, string newRoleName)
        {
            Execute(() =>
            {
                // The old role is resolved first, so an unknown old name faults before the new
                // name is checked; renaming a role to its own name faults as already existing.
                var role = GetRole(roleName);
                if (_logic.GetRole(newRoleName) != null)
                {
                    throw Refuse(new ObjectAlreadyExistsFault("The role '" + newRoleName + "' already exists."));
                }
                role.Rename(newRoleName);
            });
        }

        public void AddOrUpdateRoleRightOnObjectType(string rolename, string objectType, RightDetail[] rightDetails)
        {
            // Each detail is converted by name: the operation always, the scope only when present,
            // so a null scope stays null. A null objectId marks the right as type-level.
            Execute(() => SetRight(GetRole(rolename), objectType, null,
                rightDetails.Select(d => new RightDetailLogic(Convert<Logic.EOperation>(d.Operation), d.ObjectScope == null ? (Logic.EObjectScope?)null : Convert<Logic.EObjectScope>(d.ObjectScope.Value)))));
        }

        public void AddOrUpdateRoleRightOnObject(string rolename, string objectType, string objectId, EOperation[] operations)
        {
            // Object-level operations carry no scope.
            Execute(() => SetRight(GetRole(rolename), objectType, objectId, operations.Select(o => new RightDetailLogic(Convert<Logic.EOperation>(o)))));
        }

        public void AddOrUpdateRoleRightOnObjectComplex(string rolename, string objectType, string objectId, ComplexOperation[] operations)
        {
            // A complex operation keeps its free-text OperationString next to the converted
            // operation, and its scope is null.
            Execute(() => SetRight(GetRole(rolename), objectType, objectId,
                operations.Select(o => new RightDetailLogic(Convert<Logic.EOperation>(o.Operation), null, o.OperationString))));
        }

        public Right[] GetRoleRights(string rolename)
        {
            // Details report the OperationString text rather than the enum, and the scope as its
            // enum name, or null when absent.
            return Execute(() => GetRole(rolename).Rights.Select(r => new Right
            {
                ObjectType = r.ObjectType,
                ObjectId = r.ObjectId,
                Details = r.Details.Select(d => new RightDetailResponse
                {
                    Operation = d.OperationString,
                    ObjectScope = d.ObjectScope == null ? null : d.ObjectScope.ToString()
                }).ToArray()
            }).ToArray());
        }

        public void DeleteRoleRight(string rolename, string objectType, string objectId)
        {
            // A null objectId matches only the type-level right, because ids are compared by plain
            // equality.
            Execute(() => GetRight(GetRole(rolename).Rights, objectType, objectId).Delete());
        }

        public void DeleteAllRoleRights(string rolename)
        {
            // ToList takes a snapshot, so Delete can change Rights without breaking the
            // enumeration.
            Execute(() => GetRole(rolename).Rights.ToList().ForEach(r => r.Delete()));
        }

        public void DeleteAllRightsForObjectType(string objectType)
        {
            Execute(() => _logic.DeleteAllRightsForObjectType(objectType));
        }

        public void DeleteAllRightsForObject(string objectType, string objectId)
        {
            Execute(() => _logic.DeleteAllRightsForObject(objectType, objectId));
        }

        public bool[] CanI(CanIDetail[] details)
        {
            // Each detail is checked against its own user. UseOperationString selects the
            // free-text operation; any other value is checked by its enum name. _logic.GetUser is
            // passed so IsAllowed can resolve users by name. One unknown user faults the whole
            // batch with UnknownUserFault.
            return Execute(() => details.Select(d => GetUser(d.Username).IsAllowed(
                d.Operation == EOperation.UseOperationString ? d.OperationString : d.Operation.ToString(),
                d.ObjectType, d.ObjectId, d.Owner, _logic.GetUser)).ToArray());
        }

        #endregion

        #region Groups

        public string[] GetAllGroups()
        {
            return Execute(() => _logic.GetGroups().Select(g => g.GroupName).ToArray());
        }

        public void CreateGroup(string groupName)
        {
            Execute(() =>
            {
                if (_logic.GetGroup(groupName) != null)
                {
                    throw Refuse(new ObjectAlreadyExistsFault("The group '" + groupName + "' already exists."));
                }
                _logic.CreateGroup(groupName).Save();
            });
        }

        public void DeleteGroup(string groupName)
        {
            Execute(() => GetGroup(groupName).Delete());
        }

        public void RenameGroup(string groupName, string newGroupName)
        {
            Execute(() =>
            {
                var group = GetGroup(groupName);
                if (_logic.GetGroup(newGroupName) != null)
                {
                    throw Refuse(new ObjectAlreadyExistsFault("The group '" + newGroupName + "' already exists."));
                }
                group.Rename(newGroupName);
            });
        }

        public void AddGroupObjectAssociation(string groupName, string objectType, string objectId)
        {
            Execute(() =>
            {
                var group = GetGroup(groupName);
                // An association is stored as a right on the group; matching on type and id allows
                // one association per object.
                if (group.Rights.Any(r => r.ObjectType == objectType && r.ObjectId == objectId))
                {
                    throw Refuse(new ObjectAlreadyExistsFault("The group '" + groupName + "' is already associated with " + objectType + " " + objectId + "."));
                }
                // The new right joins the group's collection and is saved through the group.
                group.Rights.Add(_logic.CreateRight(group, objectType, objectId));
                group.Save();
            });
        }

        public void DeleteGroupObjectAssociation(string groupName, string objectType, string objectId)
        {
            Execute(() => GetRight(GetGroup(groupName).Rights, objectType, objectId).Delete());
        }

        public string[] GetGroupsAssociatedToObject(string objectType, string objectId)
        {
            return Execute(() => _logic.GetGroupsByObject(objectType, objectId).ToArray());
        }

        #endregion

        public EnumEntry[] GetEnums()
        {
            // Flattens both contract enums into entries, one per member: Enum holds the type name
            // ("EOperation" or "EObjectScope"), Name holds the member's name, and Value holds its
            // numeric value.
            return Execute(() => new[] { typeof(EOperation), typeof(EObjectScope) }
                .SelectMany(t => Enum.GetValues(t).Cast<Enum>(), (t, v) => new EnumEntry { Enum = t.Name, Name = v.ToString(), Value = System.Convert.ToInt32(v) })
                .ToArray());
        }

        public string GetVersion()
        {
            return GetType().Assembly.GetName().Version.ToString();
        }

        private void Create(User user, string password, string[] roles)
        {
            // Checked first, so a duplicate user name faults before anything is created.
            if (_logic.GetUser(user.Username) != null)
            {
                throw Refuse(new ObjectAlreadyExistsFault("The user '" + user.Username + "' already exists."));
            }
            var logic = _logic.CreateUser(user.Username, password);
            logic.Email = user.Email;
            // Passes the DTO's groups through, so a null Groups array creates the user without
            // groups.
            Write(logic, roles, user.Groups);
        }

        /// <summary>
        /// Gives the user exactly these roles and (when not null) groups, and saves it.
        /// </summary>
        private void Write(UserLogic user, string[] roles, string[] groups)
        {
            // Roles are always assigned, with null counting as an empty set; groups are assigned
            // only when given.
            Assign(user.Roles, roles ?? new string[0], r => r.RoleName, GetRole);
            if (groups != null)
            {
                Assign(user.Groups, groups, g => g.GroupName, GetGroup);
            }
            // One Save persists email, roles and groups together.
            user.Save();
        }

        /// <summary>
        /// Makes items match names without regard to case. It first removes each item whose name is
        /// not listed, then adds, through get, each listed name that has no item. Example: items
        /// {admin, Editor} with names {ADMIN, viewer} removes Editor, keeps admin and adds viewer.
        /// If get faults on an unknown name, the exception leaves Write before Save is reached.
        /// </summary>
        private static void Assign<T>(ICollection<T> items, string[] names, Func<T, string> name, Func<string, T> get)
        {
            // ToList takes a snapshot of the items to remove, because removing from a collection
            // while enumerating it is not allowed for most collections.
            foreach (var item in items.Where(i => !names.Contains(name(i), StringComparer.OrdinalIgnoreCase)).ToList())
            {
                items.Remove(item);
            }
            foreach (var missing in names.Where(n => !items.Any(i => string.Equals(name(i), n, StringComparison.OrdinalIgnoreCase))).ToList())
            {
                items.Add(get(missing));
            }
        }

        /// <summary>
        /// Replaces the operations of the owner's right on the object (type), or adds the right.
        /// </summary>
        private void SetRight(RoleLogic role, string objectType, string objectId, IEnumerable<RightDetailLogic> details)
        {
            // Rights match on exact type and id; a null id stands for the type-level right.
            var right = role.Rights.FirstOrDefault(r => r.ObjectType == objectType && r.ObjectId == objectId);
            if (right == null)
            {
                // A new right is saved through its role. An existing right has its detail list
                // replaced whole and saves itself, so any operation not passed is dropped.
                role.Rights.Add(_logic.CreateRight(role, objectType, objectId, details.ToArray()));
                role.Save();
            }
            else
            {
                right.Details = details.ToList();
                right.Save();
            }
        }

        private static RightLogic GetRight(IEnumerable<RightLogic> rights, string objectType, string objectId)
        {
            var right = rights.FirstOrDefault(r => r.ObjectType == objectType && r.ObjectId == objectId);
            if (right == null)
            {
                throw Refuse(new UnknownRightFault("There is no right on " + objectType + " " + objectId + "."));
            }
            return right;
        }

        /// <summary>
        /// GetUser, GetRole and GetGroup all turn a null lookup result into the matching
        /// Unknown...Fault, so callers never receive null.
        /// </summary>
        private UserLogic GetUser(string username)
        {
            var user = _logic.GetUser(username);
            if (user == null)
            {
                throw Refuse(new UnknownUserFault("There is no user '" + username + "'."));
            }
            return user;
        }

        private RoleLogic GetRole(string roleName)
        {
            var role = _logic.GetRole(roleName);
            if (role == null)
            {
                throw Refuse(new UnknownRoleFault("There is no role '" + roleName + "'."));
            }
            return role;
        }

        private GroupLogic GetGroup(string groupName)
        {
            var group = _logic.GetGroup(groupName);
            if (group == null)
            {
                throw Refuse(new UnknownGroupFault("There is no group '" + groupName + "'."));
            }
            return group;
        }

        private static User ToDto(UserLogic user)
        {
            // Null in gives null out, which is why lookups by name or e-mail return null for an
            // unknown user.
            return user == null ? null : new User
            {
                Username = user.UserName,
                Email = user.Email,
                Roles = user.Roles.Select(r => r.RoleName).ToArray(),
                Groups = user.Groups.Select(g => g.GroupName).ToArray()
            };
        }

        private static T Convert<T>(Enum value)
        {
            // Converts between enums that share member names by going through text; a member
            // missing from T makes Enum.Parse throw ArgumentException, which Execute reports as a
            // plain Fault.
            return (T)Enum.Parse(typeof(T), value.ToString());
        }

        private void Execute(Action operation)
        {
            // Wraps the action as a Func that returns a dummy true, so both overloads share one
            // error mapping.
            Execute(() =>
            {
                operation();
                return true;
            });
        }

        /// <summary>
        /// Checks the call's token, if it has one, and runs the operation; the store's refusals
        /// come back as the contract's faults.
        /// </summary>
        private T Execute<T>(Func<T> operation)
        {
            // The session check runs outside the try, so whatever Caller throws passes through
            // without being remapped.
            _sessions.Caller();
            try
            {
                return operation();
            }
            catch (FaultException)
            {
                // Faults already raised inside the operation by Refuse are rethrown as they are,
                // so the catch-all further down cannot flatten them into a plain Fault.
                throw;
            }
            catch (CreateException e)
            {
                // AlreadyExists and DuplicateUserName both become ObjectAlreadyExistsFault; every
                // other creation error becomes a plain Fault carrying the store's message.
                if (e.Error == ECreationError.AlreadyExists || e.Error == ECreationError.DuplicateUserName)
                {
                    throw Refuse(new ObjectAlreadyExistsFault(e.Message));
                }
                throw Refuse(new Fault(e.Message));
            }
            catch (EmailAlreadyInUseException)
            {
                throw Refuse(new ObjectAlreadyExistsFault("The e-mail address is already in use."));
            }
            catch (RightAlreadyExistsException)
            {
                throw Refuse(new ObjectAlreadyExistsFault("The right already exists."));
            }
            catch (DeleteException e)
            {
                throw Refuse(new CannotDeleteObjectFault(e.Message));
            }
            catch (CannotResolveGroupOwnerException)
            {
                throw Refuse(new UnknownUserFault("The owner of the object is unknown."));
            }
            catch (Exception e)
            {
                // Any other exception becomes a plain Fault carrying its message.
                throw Refuse(new Fault(e.Message));
            }
        }

        private static FaultException<T> Refuse<T>(T detail) where T : ProjectBase.WCF.Error.Fault
        {
            // The detail's message also serves as the fault reason, so a client sees it without
            // unpacking the detail.
            return new FaultException<T>(detail, detail.Message);
        }
    }
}
