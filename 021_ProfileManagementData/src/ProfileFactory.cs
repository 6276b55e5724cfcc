namespace ProfileManagement.Data
{
    /// <summary>
    /// This class is used to create a user's profile on the fly
    /// based upon a provided username
    /// </summary>
    public class ProfileFactory
    {
        /// <summary>
        /// Mono's ProfileBase.Create asks for the type "ProfileCommon" by name only; it is in this
        /// assembly.
        /// </summary>
        static ProfileFactory()
        {
            System.AppDomain.CurrentDomain.TypeResolve += (sender, args) =>
                args.Name == "ProfileCommon" ? typeof(ProfileFactory).Assembly : null;
        }

        #region public methods
        /// <summary>
        /// Retrieves the UserProfile for the specified username
        /// </summary>
        /// <param name="username">The name of the user in the system whose profile
        /// is to be returned</param>
        /// <returns>The specified username's profile info</returns>
        public static IProfile GetUserProfile(string username)
        {
            // The as cast yields null rather than throwing when the created profile does not
            // implement IProfile.
            return System.Web.Profile.ProfileBase.Create(username)
                as IProfile;
        }
        #endregion
    }
}
