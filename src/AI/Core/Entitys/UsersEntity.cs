using System.Collections.Generic;

namespace AI.Core.Entitys
{
    /// <summary>
    /// The operators of the station.
    /// </summary>
    public class UsersEntity
    {
        public List<UserEntity> Items { get; set; } = new List<UserEntity>();
    }
}
