/*
 * Who started something: its id, the kind of initiator and its name.
 */
using System;
using AI.Enterprise.Contracts.Model.Initiator;

namespace AI.Enterprise.Models.Initiator
{
    public class InitiatorInfoModel
    {
        public Guid Id { get; set; }

        public InitiatorType Type { get; set; }

        public string Name { get; set; }
    }
}
