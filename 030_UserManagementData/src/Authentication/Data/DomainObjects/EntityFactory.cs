namespace Authentication.Data.DomainObjects
{
    /// <summary>
    /// Creates new, unsaved entities with empty collections.
    /// </summary>
    public static class EntityFactory
    {
        public static T Create<T>() where T : new()
        {
            return new T();
        }

        /// <summary>
        /// A new user with an empty membership and an empty UserId, the mark of a user that was
        /// never created.
        /// </summary>
        public static User CreateUser()
        {
            return new User { Membership = new Membership() };
        }
    }
}
