using System;
using System.Collections.Generic;
using Authentication.Data.DomainObjects;
using ProjectBase.Utils;

namespace UserManagement.Core.Data.DataManagement {
  /// <summary>
  /// This interface declares the functions to manage <see cref="Right">Rights</see>.
  /// </summary>
  public interface IRightDataManager {
    /// <summary>
    /// Gets all existing <see cref="Right">Rights</see> in the system.
    /// </summary>
    IEnumerable<Right> GetAll();

    /// <summary>
    /// Saves the data of the supplied <see cref="Right"/> within the data model.
    /// </summary>
    /// <param name="right">The <see cref="Right"/> whose data to save.</param>
    void Save(Right right);

    /// <summary>
    /// Removes the <see cref="Right">Right</see> from the data model.
    /// </summary>
    /// <param name="right">The <see cref="Right"/> to delete.</param>
    void Delete(Right right);
    
    /// <summary>
    /// Returns the <see cref="Right">Right</see> of the supplied
    /// <see cref="IRightsAssignable" /> entity.
    /// </summary>
    /// <param name="entity">
    /// The <see cref="IRightsAssignable">entity</see> for which to retrieve
    /// the <see cref="Right">Right</see>.
    /// </param>
    /// <param name="objectId">
    /// The <see cref="Right.ObjectId">ObjectId</see> of the <see cref="Right">Right</see>
    /// to retrieve.
    /// </param>
    /// <param name="objectType">
    /// The <see cref="Right.ObjectType">ObjectType</see> of the <see cref="Right">Right</see>
    /// to retrieve.
    /// </param>
    /// <returns>The <see cref="Right">Right</see> determined by the supplied parameters.</returns>
    Right Get(IRightsAssignable entity, string objectType, string objectId = null);

    /// <summary>
    /// Occurs as soon as a <see cref="Right"/> was deleted.
    /// </summary>
    event EventHandler<EventArgs<Right>> RightDeleted;

    /// <summary>
    /// Deletes all Rights whose <see cref="Right.ObjectType" /> property
    /// equals the supplied object type.
    /// <b>BEWARE:</b>Do not use this method when entities with a specific
    /// Id to that object type have rights that you want to retain.
    /// </summary>
    /// <param name="objectType">
    /// The <see cref="Right.ObjectType">ObjectType</see> whose whole
    /// <see cref="Right">rights</see> to delete.
    /// </param>
    void DeleteAllRightsForObjectType(string objectType);

    /// <summary>
    /// Deletes all Rights whose <see cref="Right.ObjectType" /> property
    /// equals the supplied object type and whose <see cref="Right.ObjectId" />
    /// is also equal to the supplied object id.
    /// </summary>
    /// <param name="objectType">
    /// The <see cref="Right.ObjectType">ObjectType</see> whose
    /// <see cref="Right">Rights</see> to delete.
    /// </param>
    /// <param name="objectId">
    /// Each occurrence of the specified object type will be checked for its
    /// <see cref="Right.ObjectId" /> property to equal the supplied object id.
    /// </param>
    void DeleteAllRightsForObject(string objectType, string objectId);
  }
}
