/*
 * A Windows Forms dialog that edits a tree of conditions, showing each one as an MCTreeNode
 * labelled with the condition's type name and Describe() text. On Load the tree is rebuilt from
 * Conditions, recursing into every BaseMultiCondition. Add, Edit, Remove and Move each change both
 * the tree node and the matching ConditionCollection, keeping the two in step. A node's parent
 * holds the multi condition whose collection owns the node's condition; a node with no parent
 * belongs to the top-level Conditions. The static fIsOpen flag is set by the constructor and
 * cleared when the form closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarlaNia.DES {
	/// <summary>
	/// Editor for the conditions of a multi condition.
	/// </summary>
	public class MultiConditionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.Button AddBtn;
    private System.Windows.Forms.Button EditBtn;
    private System.Windows.Forms.Button MoveToBtn;
    private System.Windows.Forms.Button RemoveBtn;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    protected ConditionCollection fConditions;
    /// <summary>
    /// Shared by all instances and a single flag, not a count: closing any one form clears it even
    /// if another is still open.
    /// </summary>
    public static bool fIsOpen = false;

    /// <summary>
    /// MC Conditions to edit
    /// </summary>
    public ConditionCollection Conditions {
      get { return fConditions;}
      set { fConditions = value;}
    }

    /// <summary>
    ///  Constructor
    /// </summary>
    /// <param name="pConditions"></param>
    public MultiConditionForm(ConditionCollection pConditions, BaseMultiCondition pParentCondition)
    {
      InitializeComponent();

      Conditions = pConditions;
      fIsOpen = true;
      // pParentCondition only labels the dialog; edits go to the pConditions collection object the
      // caller passed in.
      label1.Text = pParentCondition.Describe();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    private void InitializeComponent()
		{
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.label1 = new System.Windows.Forms.Label();
			this.OKBtn = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.AddBtn = new System.Windows.Forms.Button();
			this.EditBtn = new System.Windows.Forms.Button();
			this.RemoveBtn = new System.Windows.Forms.Button();
			this.MoveToBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.treeView1.HideSelection = false;
			this.treeView1.HotTracking = true;
			this.treeView1.ImageIndex = -1;
			this.treeView1.Location = new System.Drawing.Point(8, 26);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = -1;
			this.treeView1.ShowLines = false;
			this.treeView1.ShowPlusMinus = false;
			this.treeView1.ShowRootLines = false;
			this.treeView1.Size = new System.Drawing.Size(576, 192);
			this.treeView1.TabIndex = 0;
			this.treeView1.DoubleClick += new System.EventHandler(this.EditBtn_Click);
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			this.treeView1.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeCollapse);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(572, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "label1";
			// 
			// OKBtn
			// 
			this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.Location = new System.Drawing.Point(412, 226);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 2;
			this.OKBtn.Text = "&OK";
			// 
			// CancelBtn
			// 
			this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(504, 226);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 3;
			this.CancelBtn.Text = "&Cancel";
			// 
			// AddBtn
			// 
			this.AddBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.AddBtn.Location = new System.Drawing.Point(20, 226);
			this.AddBtn.Name = "AddBtn";
			this.AddBtn.TabIndex = 4;
			this.AddBtn.Text = "&Add";
			this.AddBtn.Click += new System.EventHandler(this.AddBtn_Click);
			// 
			// EditBtn
			// 
			this.EditBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.EditBtn.Location = new System.Drawing.Point(112, 226);
			this.EditBtn.Name = "EditBtn";
			this.EditBtn.TabIndex = 5;
			this.EditBtn.Text = "&Edit";
			this.EditBtn.Click += new System.EventHandler(this.EditBtn_Click);
			// 
			// RemoveBtn
			// 
			this.RemoveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.RemoveBtn.Location = new System.Drawing.Point(204, 226);
			this.RemoveBtn.Name = "RemoveBtn";
			this.RemoveBtn.TabIndex = 6;
			this.RemoveBtn.Text = "&Remove";
			this.RemoveBtn.Click += new System.EventHandler(this.RemoveBtn_Click);
			// 
			// MoveToBtn
			// 
			this.MoveToBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.MoveToBtn.Location = new System.Drawing.Point(296, 226);
			this.MoveToBtn.Name = "MoveToBtn";
			this.MoveToBtn.TabIndex = 7;
			this.MoveToBtn.Text = "&Move To...";
			this.MoveToBtn.Click += new System.EventHandler(this.MoveToBtn_Click);
			// 
			// MultiConditionForm
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(592, 260);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.MoveToBtn,
																																	this.RemoveBtn,
																																	this.EditBtn,
																																	this.AddBtn,
																																	this.CancelBtn,
																																	this.OKBtn,
																																	this.label1,
																																	this.treeView1});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(580, 200);
			this.Name = "MultiConditionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MultiCondition Editor";
			this.Load += new System.EventHandler(this.MultiConditionForm_Load);
			this.Closed += new System.EventHandler(this.MultiConditionForm_Closed);
			this.ResumeLayout(false);

		}

    private void MultiConditionForm_Load(object sender, System.EventArgs e)
    {
      // Nothing is selected on load, so the selection buttons start disabled until
      // treeView1_AfterSelect enables them.
      EditBtn.Enabled = false;
      MoveToBtn.Enabled = false;
      RemoveBtn.Enabled = false;
      FillInTreeView();
    }

    protected void FillInTreeView()
    {
      treeView1.Nodes.Clear();
      FillInChildren(Conditions, treeView1.Nodes);
      // Expanded once here; since every collapse is cancelled, the tree then stays fully open.
      treeView1.ExpandAll();
    }
    protected void FillInChildren (ConditionCollection pConditions, TreeNodeCollection pNodes) 
    {
      TreeNode lNode;
      foreach (BaseCondition lCondition in pConditions )  {
        lNode = CreateTreeNode(lCondition);
        pNodes.Add(lNode);
        // Recursion follows nested multi conditions to any depth, so the tree mirrors the
        // collection hierarchy.
        if (lCondition is BaseMultiCondition)  {
          FillInChildren (((BaseMultiCondition) lCondition).Conditions, lNode.Nodes);

        }
      }
    }

    private void AddBtn_Click(object sender, System.EventArgs e)
    {
      // The new condition passes through two dialogs in turn: pick a type, then set its
      // properties; cancelling either adds nothing.
      PickConditionForm lForm = new PickConditionForm(null, "");
      lForm.UseNoneButton = false;
      lForm.Text = "Select a condition";
      if (lForm.ShowDialog(this) == DialogResult.OK) {
        PropertyGridForm lPropertyGridForm = new PropertyGridForm();
        lPropertyGridForm.Text = "Add " + lForm.Condition.GetType().Name;
        lPropertyGridForm.Instance = lForm.Condition;
        if (lPropertyGridForm.ShowDialog(this) == DialogResult.OK) {
          AddCondition((BaseCondition) lPropertyGridForm.Instance);
        }
      }
    }
    /// <summary>
    /// The target follows the selection: with none, or a top-level plain condition, it joins
    /// Conditions; a selected multi condition gets it as its last child; any other node gets it as
    /// a sibling at the end of its parent. The new node ends up selected.
    /// </summary>
    protected void AddCondition (BaseCondition pCondition) 
    {
      TreeNode lNode = CreateTreeNode(pCondition);
      if (treeView1.SelectedNode == null) {
        //Add at the top level
        treeView1.Nodes.Add(lNode);
        Conditions.Add(pCondition);
      }
      else if (((MCTreeNode) treeView1.SelectedNode).Condition is BaseMultiCondition)  {
        //Selected node is multi condition, add to the end of that multi condition
        treeView1.SelectedNode.Nodes.Add(lNode);
        ((BaseMultiCondition) ((MCTreeNode) treeView1.SelectedNode).Condition).Conditions.Add(pCondition);
        //expand the node after adding
        treeView1.SelectedNode.ExpandAll();
      }
      else if (treeView1.SelectedNode.Parent != null)  {
        //Selected node is not a multi condition, but it has a parent, so add to the end of the parent
        treeView1.SelectedNode.Parent.Nodes.Add(lNode);
        ((BaseMultiCondition) ((MCTreeNode) treeView1.SelectedNode.Parent).Condition).Conditions.Add(pCondition);
      }
      else  {
        //Top level, so add at the top level
        treeView1.Nodes.Add(lNode);
        Conditions.Add(pCondition);        
      }
      treeView1.SelectedNode = lNode;
    }
    protected TreeNode CreateTreeNode (BaseCondition pCondition)
    {
      MCTreeNode lResult = new MCTreeNode();
      lResult.Condition = pCondition;
      return lResult;
    }

    private void EditBtn_Click(object sender, System.EventArgs e)
    {
      if (treeView1.SelectedNode != null) {        
        PropertyGridForm lPropertyGridForm = new PropertyGridForm();
        // The grid works on a clone, so Cancel leaves the original untouched; on OK the clone
        // replaces the original at the same index in its owning collection and on the node.
        lPropertyGridForm.Instance = ((MCTreeNode) treeView1.SelectedNode).Condition.Clone();
        lPropertyGridForm.Text = "Edit " + lPropertyGridForm.Instance.GetType().Name;
        if (lPropertyGridForm.ShowDialog(this) == DialogResult.OK) {
          ConditionCollection lCollection = Conditions;
          if (treeView1.SelectedNode.Parent != null)
            lCollection = ((BaseMultiCondition) ((MCTreeNode) treeView1.SelectedNode.Parent).Condition).Conditions;
          // The owning collection is the parent node's multi condition, or the top-level
          // Conditions when the node has no parent.
          int lIndex = lCollection.IndexOf(((MCTreeNode) treeView1.SelectedNode).Condition);
          //replace it
          lCollection[lIndex] = lPropertyGridForm.Instance;
          ((MCTreeNode) treeView1.SelectedNode).Condition = (BaseCondition) lPropertyGridForm.Instance;
        }

      }
    }

    private void RemoveBtn_Click(object sender, System.EventArgs e)
    {
      if (treeView1.SelectedNode != null) {
        if (MessageBox.Show(this, "Are you sure you want to delete this condition?", "Delete Condition", MessageBoxButtons.YesNo) == DialogResult.Yes) {
          ConditionCollection lCollection = Conditions;
          if (treeView1.SelectedNode.Parent != null)
            lCollection = ((BaseMultiCondition) ((MCTreeNode) treeView1.SelectedNode.Parent).Condition).Conditions;
          lCollection.Remove(((MCTreeNode) treeView1.SelectedNode).Condition);
          treeView1.Nodes.Remove(treeView1.SelectedNode);
        }
        
      }
    }

    private void treeView1_BeforeCollapse(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
    {
      //Don't let them collapse
      e.Cancel = true;
    }

    private void MultiConditionForm_Closed(object sender, System.EventArgs e)
    {
      fIsOpen = false;
    }

    private void MoveToBtn_Click(object sender, System.EventArgs e)
    {
      //Multi-Condition moving code! (Uses MoveConditionForm.cs)
      if (treeView1.SelectedNode != null) {
        MCTreeNode lOldParent = (MCTreeNode) treeView1.SelectedNode.Parent;
        MoveConditionForm lForm = new MoveConditionForm();
        lForm.Setup(treeView1);
        if (lForm.ShowDialog() == DialogResult.OK) {
          // Choosing the current parent again does nothing. Otherwise the condition leaves its old
          // collection and node, and the chosen node is selected so AddCondition places it by the
          // Add rules; a null ResultNode means the top level.
          if (lForm.ResultNode != lOldParent) {
            ConditionCollection lCollection = Conditions;
            if (lOldParent != null)
              lCollection = ((BaseMultiCondition) lOldParent.Condition).Conditions;
            BaseCondition lSelected = ((MCTreeNode) treeView1.SelectedNode).Condition;
            lCollection.Remove(((MCTreeNode) treeView1.SelectedNode).Condition);
            treeView1.Nodes.Remove(treeView1.SelectedNode);
            treeView1.SelectedNode = lForm.ResultNode;
            AddCondition(lSelected);
          }
        }
      }
    }

    private void treeView1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
      // Any selection enables all three buttons.
      bool lValue = (treeView1.SelectedNode != null);        
      EditBtn.Enabled = lValue;
      MoveToBtn.Enabled = lValue;
      RemoveBtn.Enabled = lValue;
    }
  }
  /// <summary>
  /// Carries its condition; setting Condition refreshes the label so the text matches the current
  /// condition.
  /// </summary>
  internal class MCTreeNode : TreeNode 
  {
    protected BaseCondition fCondition;

    public MCTreeNode () {}
    public BaseCondition Condition {
      get { return fCondition;}
      set { fCondition = value; UpdateAppearance();}
    }
    public virtual void UpdateAppearance () 
    {
      // The label is the type name, a colon and a space, then Describe(); multi conditions are
      // drawn blue.
      Text = fCondition.GetType().Name + ": " + fCondition.Describe();
      if (fCondition is BaseMultiCondition)
        ForeColor = Color.Blue;
    }

  }
}
