using System.Collections.Generic;
using Authentication.Data.DomainObjects;

namespace UserManagement.Core.Data.DataManagement {
  /// <summary>
  /// This is the generic interface to declare the functions of a
  /// data manager that can handle 
  /// <see cref="IRightsAssignable"/> entities.
	/// And therefore uses a <see cref="IRightDataManager"/>
  /// </summary>
  public interface IRightsAssignableDataManager<T> where T: IRightsAssignable { 
    /// <summary>
    /// Gets all of the specified <see cref="IRightsAssignable">entities</see>.
    /// </summary>
    IEnumerable<T> GetAll();

    /// <summary>
    /// Gets the <see cref="IRightDataManager">RightDataManager</see> that is
    /// used to manage the rights that are assigned to the supplied 
    /// <see cref="IRightsAssignable">entities</see>.
    /// </summary>
    IRightDataManager RightDataManager { get; }
  }
}
