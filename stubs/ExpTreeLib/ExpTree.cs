// Stand-in for the folder-tree control of the folder-tree control library, written from
// frmFileSel's calls: a TreeView over System.IO whose root is the virtual "My Computer" item
// (the drives) or a folder the caller roots it at.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace ExpTreeLib
{
	public class ExpTree : UserControl
	{
		public enum StartDir
		{
			Desktop = 0
		}

		public delegate void ExpTreeNodeSelectedEventHandler(string SelPath, CShItem Item);

		public event ExpTreeNodeSelectedEventHandler ExpTreeNodeSelected;

		private readonly TreeView tree = new TreeView();

		private StartDir startUpDirectory;

		public ExpTree()
		{
			tree.Dock = DockStyle.Fill;
			tree.HideSelection = false;
			tree.BeforeExpand += (sender, e) => Fill(e.Node);
			tree.AfterSelect += (sender, e) => OnSelected(e.Node);
			Controls.Add(tree);
			SetRoot(new CShItem());
		}

		public bool ShowRootLines
		{
			get { return tree.ShowRootLines; }
			set { tree.ShowRootLines = value; }
		}

		public StartDir StartUpDirectory
		{
			get { return startUpDirectory; }
			set
			{
				startUpDirectory = value;
				SetRoot(new CShItem());
			}
		}

		/// <summary>Setting a folder re-roots the tree there and selects it; other items are ignored.</summary>
		public CShItem RootItem
		{
			get { return (CShItem)tree.Nodes[0].Tag; }
			set
			{
				if (value != null && value.IsFolder)
				{
					SetRoot(value);
					Select(tree.Nodes[0]);
				}
			}
		}

		public bool ExpandANode(string path)
		{
			return !string.IsNullOrEmpty(path) && Directory.Exists(path) && ExpandANode(new CShItem(path));
		}

		/// <summary>Expands the folders from the root down to the item and selects it; false if it is not under the root.</summary>
		public bool ExpandANode(CShItem item)
		{
			if (item == null || !item.IsFolder)
			{
				return false;
			}
			TreeNode node = tree.Nodes[0];
			CShItem root = (CShItem)node.Tag;
			List<string> chain = new List<string>();
			if (item.IsFileSystem)
			{
				for (DirectoryInfo dir = new DirectoryInfo(item.Path); dir != null; dir = dir.Parent)
				{
					chain.Insert(0, Normal(dir.FullName));
				}
			}
			if (root.IsFileSystem)
			{
				int start = chain.FindIndex(p => Same(p, root.Path));
				if (start < 0)
				{
					return false;
				}
				chain.RemoveRange(0, start + 1);
			}
			else if (!item.IsFileSystem)
			{
				chain.Clear();
			}
			foreach (string path in chain)
			{
				node.Expand();
				TreeNode next = null;
				foreach (TreeNode child in node.Nodes)
				{
					if (child.Tag != null && Same(((CShItem)child.Tag).Path, path))
					{
						next = child;
					}
				}
				if (next == null)
				{
					return false;
				}
				node = next;
			}
			Select(node);
			return true;
		}

		private void SetRoot(CShItem item)
		{
			tree.Nodes.Clear();
			tree.Nodes.Add(NewNode(item));
			tree.Nodes[0].Expand();
		}

		private void Select(TreeNode node)
		{
			if (tree.SelectedNode == node)
			{
				OnSelected(node);
			}
			else
			{
				tree.SelectedNode = node;
			}
		}

		private void OnSelected(TreeNode node)
		{
			CShItem item = (CShItem)node.Tag;
			ExpTreeNodeSelected?.Invoke(item.Path, item);
		}

		private static TreeNode NewNode(CShItem item)
		{
			TreeNode node = new TreeNode(item.DisplayName);
			node.Tag = item;
			// A placeholder child makes the node expandable until its folders are read.
			node.Nodes.Add(new TreeNode());
			return node;
		}

		private static void Fill(TreeNode node)
		{
			if (node.Nodes.Count == 1 && node.Nodes[0].Tag == null)
			{
				node.Nodes.Clear();
				System.Collections.ArrayList dirs = ((CShItem)node.Tag).GetDirectories(true);
				dirs.Sort();
				foreach (CShItem dir in dirs)
				{
					node.Nodes.Add(NewNode(dir));
				}
			}
		}

		private static string Normal(string path)
		{
			return path == Path.GetPathRoot(path) ? path : path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
		}

		private static bool Same(string a, string b)
		{
			StringComparison comparison = Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			return string.Equals(Normal(a), Normal(b), comparison);
		}
	}
}
