using System;

namespace Authentication.Data.DomainObjects
{
    /// <summary>
    /// The membership data of a user (table aspnet_Membership), keyed by the user's id.
    /// </summary>
    public class Membership
    {
        public Guid UserId { get; set; }

        public string Email { get; set; }
    }
}
