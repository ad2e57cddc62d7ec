/*
 * A virtual file tree of one scan result: its root path and its nodes, which are listed flat.
 */
using System;
using System.Collections.Generic;

namespace AI.Enterprise.Models.Vfs
{
    public class VfsModel
    {
        public Guid Id { get; set; }

        public Guid ScanResultId { get; set; }

        public string RootNodePath { get; set; }

        public IReadOnlyCollection<VfsNodeModel> Nodes { get; set; }
    }
}
