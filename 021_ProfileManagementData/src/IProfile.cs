namespace ProfileManagement.Data
{
    /// <summary>
    /// This interface houses the public methods/indexed property
    /// for the the Profile class and serves as the return type for the factory method;
    /// the Profile class implements it on top of ASP.NET's base profile
    /// implementation and augments only as needed
    /// </summary>
    public interface IProfile
    {
        #region public methods
        /// <summary>
        /// Gets or sets the value of the item with the specified key
        /// </summary>
        /// <param name="key">The key of the item whose value is read or written</param>
        /// <returns>The value stored under the specified key</returns>
        string this[string key] { get; set; }
        /// <summary>
        /// Removes the item with the specified key. The key parameter cannot be null.
        /// </summary>
        /// <param name="key">The key of the item to remove; must not be null</param>
        void Delete(string key);
        #endregion
    }
}
