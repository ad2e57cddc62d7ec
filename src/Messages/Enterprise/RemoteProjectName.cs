/*
 * A project's name, the only data this message carries.
 */
namespace Messages.Enterprise
{
    public class RemoteProjectName
    {
        public string Name { get; set; }
    }
}
