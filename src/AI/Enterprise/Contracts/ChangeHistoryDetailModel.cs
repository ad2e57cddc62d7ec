/*
 * Immutable pair of old and new string values, set only through the constructor; a default
 * instance holds null for both.
 */
namespace AI.Enterprise.Contracts
{
    public struct ChangeHistoryDetailModel
    {
        #region Properties
        public string OldValue { get; }

        public string NewValue { get; }
        #endregion Properties

        #region Constructors
        public ChangeHistoryDetailModel(string oldValue, string newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
        #endregion Constructors
    }
}
