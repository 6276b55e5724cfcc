/// <summary>
/// The profile class that ASP.NET builds from the profile section of the configuration
/// (inherits="ProfileManagement.Data.Profile"). Mono's ProfileBase.Create only looks for a type of
/// this name (see the ProfileFactory static constructor); without it the profile is a plain
/// DefaultProfile and ProfileFactory returns null.
/// </summary>
class ProfileCommon : ProfileManagement.Data.Profile
{
}
