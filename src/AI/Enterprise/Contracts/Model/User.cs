namespace AI.Enterprise.Contracts.Model
{
    /// <summary>
    /// A user as the security services build it: from a login, a name and whether it is the root
    /// account; Sid names it in memberships.
    /// </summary>
    public class User : UserModel
    {
        public User(string login, string name, bool isRoot)
        {
            Login = login;
            Name = name;
            IsRoot = isRoot;
        }

        public string Sid { get; set; }
    }
}
