/*
 * A branch reduced to just its id and its name.
 */
using System;

namespace AI.Enterprise.Models.Branch
{
    public class BranchLightModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
