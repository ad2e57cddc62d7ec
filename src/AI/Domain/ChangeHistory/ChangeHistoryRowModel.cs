/*
 * Change history row type; it declares no members and carries no data.
 */
namespace AI.Domain.ChangeHistory
{
    public class ChangeHistoryRowModel
    {
    }
}
