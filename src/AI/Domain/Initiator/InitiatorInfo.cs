using System;
using AI.Enterprise.Contracts.Model.Initiator;

namespace AI.Domain.Initiator
{
    /// <summary>
    /// Who started something (a scan, a change): a user, an access token or the system.
    /// </summary>
    public class InitiatorInfo
    {
        public Guid Id { get; set; }

        public InitiatorType Type { get; set; }

        public string Name { get; set; }
    }
}
