using System;

namespace UserManagement.Core.Data.DataManagement {
  /// <summary>
  /// This interface declares the main access to the user-management system.
  /// This interface declares the property by which access to access to the
  /// different loosely-coupled DataManagers, such as
  /// <see cref="IUserDataManager" />,
  /// <see cref="IRoleDataManager" />,
  /// <see cref="IRightDataManager" />.
  /// and <see cref="IGroupDataManager" /> is governed.
  /// </summary>
  public interface IDataManager : IDisposable {
    /// <summary>
    /// Gets the <see cref="IUserDataManager"/> of this <see cref="IDataManager"/>.
    /// Use this property to access the users data.
    /// </summary>
    IUserDataManager UserDataManager { get; }

    /// <summary>
    /// Gets the <see cref="IRoleDataManager"/> of this <see cref="IDataManager"/>.
    /// Use this property to access the roles data.
    /// </summary>
    IRoleDataManager RoleDataManager { get; }

    /// <summary>
    /// Gets the <see cref="IRightDataManager"/> of this <see cref="IDataManager"/>.
    /// Use this property to access the rights data.
    /// </summary>
    IRightDataManager RightDataManager { get; }

    /// <summary>
    /// Gets the <see cref="IGroupDataManager"/> of this <see cref="IDataManager"/>.
    /// Use this property to access the groups data.
    /// </summary>
    IGroupDataManager GroupDataManager { get; }
  }
}
