/*
 * Indexes a scan result's nodes once, in the constructor, into four lookups: present and removed
 * nodes, each keyed by physical and by relative path. A node with a null path is left out of that
 * path's lookup. The lookups are built only here, so setting IsRemoved or a path on a Node later
 * does not move it between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Messages.DataContracts.VFS.Infrastructure
{
    /// <summary>
    /// The virtual file system of a scan result: its nodes, looked up by relative or physical path;
    /// the removed ones are kept apart.
    /// </summary>
    public class Vfs
    {
        public Vfs(Guid id, Guid scanResultId, string rootNodePath, IReadOnlyCollection<Node> nodes)
        {
            Id = id;
            ScanResultId = scanResultId;
            RootNodePath = rootNodePath;
            // A null collection becomes empty, so every lookup is empty instead of the constructor
            // failing.
            Nodes = nodes ?? Array.Empty<Node>();
            RemovedNodes = Nodes.Where(x => x.IsRemoved).ToArray();
            var present = Nodes.Where(x => !x.IsRemoved).ToArray();
            // ToDictionary throws ArgumentException when two nodes of one group share a path, so
            // paths must be unique within each group; keys compare case-sensitively.
            PhysicalNodes = present.Where(x => x.PhysicalPath != null).ToDictionary(x => x.PhysicalPath);
            RelativeNodes = present.Where(x => x.RelativePath != null).ToDictionary(x => x.RelativePath);
            PhysicalRemovedNodes = RemovedNodes.Where(x => x.PhysicalPath != null).ToDictionary(x => x.PhysicalPath);
            RelativeRemovedNodes = RemovedNodes.Where(x => x.RelativePath != null).ToDictionary(x => x.RelativePath);
        }

        public Guid Id { get; }

        public Guid ScanResultId { get; }

        public string RootNodePath { get; }

        public IReadOnlyCollection<Node> Nodes { get; }

        public IReadOnlyCollection<Node> RemovedNodes { get; }

        public IReadOnlyDictionary<string, Node> PhysicalNodes { get; }

        public IReadOnlyDictionary<string, Node> RelativeNodes { get; }

        public IReadOnlyDictionary<string, Node> PhysicalRemovedNodes { get; }

        public IReadOnlyDictionary<string, Node> RelativeRemovedNodes { get; }
    }
}
