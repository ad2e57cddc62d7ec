/*
 * The parameters with which a project is created on the server.
 */
namespace Messages.Enterprise
{
    public class CreatingProjectParams
    {
    }
}
