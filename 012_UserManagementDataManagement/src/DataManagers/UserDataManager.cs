/*
 * Manages users by reading from the shared cache and writing through ASP.NET Membership, Roles, a
 * unit of work and the cache, in that order. Create adds the membership account first and then
 * loads the user entity from the repository. Save and Delete lock the user object while they
 * update membership, the database and the cache. The role and group managers passed in are only
 * stored and exposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Security;
using Authentication.Data.DomainObjects;
using ProjectBase.Data.EntityFramework;
using UserManagement.Core.Data.DataManagement;
using UserManagement.Data;
using UserManagement.DataManagement.Cache;
using Membership=System.Web.Security.Membership;

namespace UserManagement.DataManagement.DataManagers {
  public class UserDataManager : IUserDataManager {
    private UnitOfWorkFactory _unitOfWorkFactory;
    private CacheManager _cache;

    /// <summary>
    /// Internal, so callers obtain instances through DataManager, which passes its lazily built
    /// role and group managers.
    /// </summary>
    internal UserDataManager(UnitOfWorkFactory unitOfWorkFactory, CacheManager cache, IRoleDataManager roleManager, IGroupDataManager groupDataManager) {
      _unitOfWorkFactory = unitOfWorkFactory;
      _cache = cache;
      RoleDataManager = roleManager;
      GroupDataManager = groupDataManager;
    }

    #region IUserDataManager Members

    public IEnumerable<User> GetAll() {
      // Returns the cached collection itself; Get and GetByEmail scan it in order.
      return _cache.Users;
    }

    /// <summary>
    /// Does nothing, so the cache is not reloaded here.
    /// </summary>
    public void RefreshUsers() {}

    public User Get(string userName) {
      // Matching ignores case, so "Bob" finds "bob"; the first match wins and null comes back when
      // none matches.
      return _cache.Users.FirstOrDefault(u => string.Equals(u.UserName, userName, StringComparison.OrdinalIgnoreCase));
    }

    public User GetByEmail(string email) {
      // Without this guard a null email would match the first cached user whose email is also
      // null, because string.Equals(null, null) is true.
      if (String.IsNullOrEmpty(email)) {
        return null;
      }
      // Every cached user needs a non-null Membership, otherwise this lookup throws.
      return _cache.Users.FirstOrDefault(u => string.Equals(u.Membership.Email, email, StringComparison.OrdinalIgnoreCase));
    }

    public User Create(string userName, string password) {
      try {
        Membership.CreateUser(userName, password);
      } catch (MembershipCreateUserException e) {
        // A duplicate name gets its own error code; every other failure status maps to the generic
        // membership error.
        if (e.StatusCode == MembershipCreateStatus.DuplicateUserName) {
          throw new CreateException(e.Message, e, ECreationError.DuplicateUserName);
        }
        throw new CreateException(e.Message, e, ECreationError.MembershipCreateUserError);
      }
      User user;
      using (var uow = _unitOfWorkFactory.CreateUnitOfWork(false)) {
        // The entity is read only after the membership account exists; if the repository returns
        // null, the next line throws.
        user = uow.UserRepository.Get(userName);
      }
      user.Membership = EntityFactory.Create<Authentication.Data.DomainObjects.Membership>();
      _cache.Update(user);
      return user;
    }

    public User CreateFormOnlyUser(string userName, string password) {
      return Create(userName, password);
    }

    public void ChangePassword(string userName, string password) {
      MembershipUser membershipUser = Membership.GetUser(userName);
      if (membershipUser == null) {
        throw new InvalidOperationException();
      }
      // ResetPassword fails for a locked-out user, so the account is unlocked first. The generated
      // temporary password then acts as the old password, so callers never need the current one.
      membershipUser.UnlockUser();
      string temporaryPassword = membershipUser.ResetPassword();
      membershipUser.ChangePassword(temporaryPassword, password);
    }

    public void ChangeEmail(string userName, string email) {
      MembershipUser membershipUser = Membership.GetUser(userName);
      if (membershipUser == null) {
        throw new InvalidOperationException();
      }
      membershipUser.Email = email;
      Membership.UpdateUser(membershipUser);
    }

    public void Save(User user) {
      // Lock the user first so that there are never 2 saves at the same time
      lock (user) {
        MembershipUser membershipUser = Membership.GetUser(user.UserName);
        // An empty UserId or a missing membership account means Create was never run for this
        // user.
        if (user.UserId == Guid.Empty || membershipUser == null) {
          // Save without create
          throw new CreateException("Create method must be called", null, ECreationError.MembershipCreateUserError);
        }
        // Update Membership user
        membershipUser.Email = user.Membership.Email;
        Membership.UpdateUser(membershipUser);
        // Update Roles
        var roleNames = Roles.GetRolesForUser(user.UserName);
        // Roles are replaced as a whole: a user in A and B whose Roles hold B and C ends up in B
        // and C. The length checks skip calls when there is nothing to remove or add.
        if (roleNames.Length > 0) {
          Roles.RemoveUserFromRoles(user.UserName, roleNames);
        }
        roleNames = user.Roles.Select(r => r.RoleName).ToArray();
        if (roleNames.Length > 0) {
          Roles.AddUserToRoles(user.UserName, roleNames);
        }
        // Save in the database
        using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork(true)) {
          // Membership and role changes have already been applied when this commit runs.
          unitOfWork.UserRepository.Save(user);
          unitOfWork.Commit();
        }
        // Update cache
        _cache.Update(user);
      }
    }

    public IRoleDataManager RoleDataManager { get; private set; }

    public IGroupDataManager GroupDataManager { get; private set; }

    public bool Validate(string userName, string password) {
      // Checks credentials against Membership only, not against the cache.
      return Membership.ValidateUser(userName, password);
    }

    public void Delete(User user) {
      // Lock user so that there are never 2 deletes at the same time
      lock (user) {
        // Group links are cleared and committed before the membership user is deleted, and the
        // cache then drops the user through the Deleted state.
        user.Groups.Clear();
        using (var unitOfWork = _unitOfWorkFactory.CreateUnitOfWork(true)) {
          unitOfWork.UserRepository.Save(user);
          unitOfWork.Commit();
        }
        // After the group links are committed, the membership account is deleted; clearing Roles
        // then changes only the in-memory object.
        Membership.DeleteUser(user.UserName);
        user.Roles.Clear();
        user.ChangeCacheState(EEntityCacheState.Deleted);
        _cache.Update(user);
      }
    }

    public DateTime GetLastLoginDate(string userName) {
      MembershipUser membershipUser = Membership.GetUser(userName);
      // DateTime.MinValue stands for an unknown user name.
      return (membershipUser != null) ? membershipUser.LastLoginDate : DateTime.MinValue;
    }

    public string ResetPassword(string userName) {
      // There is no null check, so an unknown user name throws instead of returning null.
      return Membership.GetUser(userName).ResetPassword();
    }

    #endregion
  }
}
