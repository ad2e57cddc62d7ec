using System;

namespace AI.Enterprise.Models.User
{
    /// <summary>
    /// A user as the API returns it; users sort by name, ignoring case.
    /// </summary>
    public class UserModel : IComparable<UserModel>
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Login { get; set; }

        public int CompareTo(UserModel other) => string.Compare(Name, other?.Name, StringComparison.OrdinalIgnoreCase);
    }
}
