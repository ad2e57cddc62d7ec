namespace AI.Core.Entitys
{
    /// <summary>
    /// One operator: name, password and rights level.
    /// </summary>
    public class UserEntity
    {
        public string Name { get; set; }

        public string Password { get; set; }

        public int Rights { get; set; }
    }
}
