/*
 * Hands out user, role, right and group data managers that share one cache manager and one
 * unit-of-work factory. Each property builds its manager on first read and returns the same
 * instance afterwards. The getters reach dependencies through the other properties, so the first
 * read of UserDataManager also builds the role, group and right managers, while RightDataManager
 * depends on none. Dispose releases only the shared cache.
 */
using System;
using UserManagement.Core.Data.DataManagement;
using UserManagement.Data;
using UserManagement.DataManagement.Cache;

namespace UserManagement.DataManagement.DataManagers {
  public class DataManager : IDataManager, IDisposable {
    private readonly CacheManager _cache;
    private readonly UnitOfWorkFactory _unitOfWorkFactory;

    private UserDataManager _userDataManager;
    private RoleDataManager _roleDataManager;
    private RightDataManager _rightDataManager;
    private GroupDataManager _groupDataManager;

    public DataManager(UnitOfWorkFactory unitOfWorkFactory) {
      _unitOfWorkFactory = unitOfWorkFactory;
      // The cache is given the same factory as the managers, so all of them work with one cache
      // instance.
      _cache = new CacheManager(unitOfWorkFactory);
    }

    #region IDataManager Members

    public IUserDataManager UserDataManager {
      get {
        if (_userDataManager == null) {
          // Reading RoleDataManager and GroupDataManager here builds them, and through them the
          // right manager, if they do not exist yet.
          _userDataManager = new UserDataManager(_unitOfWorkFactory, _cache, RoleDataManager, GroupDataManager);
        }
        return _userDataManager;
      }
    }

    public IRoleDataManager RoleDataManager {
      get {
        if (_roleDataManager == null) {
          _roleDataManager = new RoleDataManager(_unitOfWorkFactory, _cache, RightDataManager);
        }
        return _roleDataManager;
      }
    }

    public IRightDataManager RightDataManager {
      get {
        if (_rightDataManager == null) {
          _rightDataManager = new RightDataManager(_unitOfWorkFactory, _cache);
        }
        return _rightDataManager;
      }
    }

    public IGroupDataManager GroupDataManager {
      get {
        if (_groupDataManager == null) {
          _groupDataManager = new GroupDataManager(_unitOfWorkFactory, _cache, RightDataManager);
        }
        return _groupDataManager;
      }
    }

    #endregion

    /// <summary>
    /// The unit-of-work factory is passed in from outside and is left undisposed here.
    /// </summary>
    public void Dispose() {
      _cache.Dispose();
    }
  }
}
