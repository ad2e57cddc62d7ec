/*
 * Event arguments that carry one TreeNode, set once in the constructor and read back through the
 * read-only Node property.
 */
using System;
using System.Windows.Forms;
using Meldemex.Control;

namespace Meldemex.Control
{
	#region Nested Class

	public class MultiColumnTreeEventArgs : EventArgs
	{
		private TreeNode _node;

		public MultiColumnTreeEventArgs(TreeNode node)
		{
			_node = node;
		}

		public TreeNode Node
		{
			get{return _node;}
		}
	}

	#endregion
}
