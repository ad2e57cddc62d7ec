/*
 * Payload-free broadcast signalling a package upload; each instance gets a new Guid as its id.
 */
using AI.Enterprise.Notifications.Messages.Common;

using MessagePack;

namespace AI.Enterprise.Notifications.Messages.Update
{
    [MessagePackObject]
    public sealed class NewPackageUploadedMessage : BroadcastMessage
    {
        public NewPackageUploadedMessage() : base(Guid.NewGuid())
        {
        }
    }
}
