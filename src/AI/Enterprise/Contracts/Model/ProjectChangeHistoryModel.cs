/*
 * Pairs a change history row with a user name and email. The model is immutable and is built
 * through its constructor by both JSON and MessagePack, with MessagePack using the positional keys
 * 0 to 2.
 */
using MessagePack;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Model
{
    [MessagePackObject]
	public class ProjectChangeHistoryModel
	{
        [Key(0)]
        public ProjectChangeHistoryRow ChangeHistoryRow { get; }

        [Key(1)]
        public string UserName { get; }
        
        [Key(2)]
        public string UserEmail { get; }
        
        [JsonConstructor, SerializationConstructor]
        public ProjectChangeHistoryModel(ProjectChangeHistoryRow changeHistoryRow, string userName, string userEmail)
        {
            ChangeHistoryRow = changeHistoryRow;
            UserName = userName;
            UserEmail = userEmail;
        }
	}
}
