using System.Windows.Forms;

namespace CustomTreeView
{
	/// <summary>
	/// The node of a CustomTreeView: a TreeNode with an ID, a type, a position among
	/// its siblings and an enabled state.
	/// </summary>
	public class CustomTreeNode : TreeNode
	{
		private string m_strID;
		private string m_strType;
		private int m_iPosition;
		private bool m_bEnabled;

		public string ID
		{
			get { return this.m_strID; }
			set { this.m_strID = value; }
		}

		public string Type
		{
			get { return this.m_strType; }
			set { this.m_strType = value; }
		}

		public int Position
		{
			get { return this.m_iPosition; }
			set { this.m_iPosition = value; }
		}

		public bool Enabled
		{
			get { return this.m_bEnabled; }
			set { this.m_bEnabled = value; }
		}

		/// <summary>
		/// The cast requires base.Clone to return a CustomTreeNode. The base does not copy ID,
		/// Type, Position or Enabled, so they are copied here.
		/// </summary>
		public override object Clone()
		{
			CustomTreeNode node = (CustomTreeNode)base.Clone();
			node.ID = this.m_strID;
			node.Type = this.m_strType;
			node.Position = this.m_iPosition;
			node.Enabled = this.m_bEnabled;
			return node;
		}
	}
}
