/*
 * Dialog that shows a condition tree so the user can pick a new parent for the selected condition.
 * Setup must be called after construction, because InitializeComponent creates panel1, and before
 * the dialog is shown. Setup walks the tree recursively and adds one row per node to panel1. It
 * adds a "Root" radio button first, then a radio button for each BaseMultiCondition node and a
 * label for every other condition. The radio button checked at start and each later check write
 * fResultNode, which the caller reads through ResultNode after OK.
 */
namespace GarlaNia.DES
{
  using System.Drawing;
  using System.ComponentModel;
  using System.Windows.Forms;

  /// <summary>
  /// Dialog that lets the user choose the new parent for a condition.
  /// </summary>
  internal class MoveConditionForm : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button OKBtn;
    private System.Windows.Forms.Button CancelBtn;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Null means Root was chosen, because the Root radio button carries a null node.
    /// </summary>
    protected TreeNode fResultNode;
    public TreeNode ResultNode
    {
      get { return fResultNode; }
      set { fResultNode = value; }
    }

    public MoveConditionForm ()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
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

    /// <summary>
    /// Row counter shared by AddRadioButton and AddCondition; each adds one row. It is never reset,
    /// so a second Setup call would add rows below the first set.
    /// </summary>
    private int fRBPos;

    /// <summary>
    /// Expects SelectedNode to be set, because AddRadioButton reads its Parent. Root sits at nest
    /// level 0 and top-level nodes at level 1.
    /// </summary>
    public void Setup (TreeView pTreeView)
    {
      AddRadioButton (null, pTreeView.SelectedNode, 0);
      AddNodes (pTreeView.Nodes, pTreeView.SelectedNode, 1);
    }
    protected void AddNodes (TreeNodeCollection pNodes, TreeNode pSelectedNode, int pNestLevel)
    {
      // Each node is cast to MCTreeNode, so a node of any other type throws InvalidCastException.
      foreach (MCTreeNode ln in pNodes) {
        // Only multi-conditions can be parents, so only they get radio buttons and have their
        // children listed one level deeper.
        if (ln.Condition is BaseMultiCondition) {
          AddRadioButton (ln, pSelectedNode, pNestLevel);
          AddNodes (ln.Nodes, pSelectedNode, pNestLevel + 1);
        }
        else
          AddCondition (ln, pSelectedNode, pNestLevel);
      }
    }

    /// <summary>
    /// Radio Button that has a reference to the TreeNode
    /// </summary>
    protected void AddRadioButton (TreeNode pTreeNode, TreeNode pSelectedNode, int pNestLevel)
    {
      MCRadioButton rb = new MCRadioButton();
      if (pTreeNode == null) {
        rb.Text = "Root";
        rb.Checked = pSelectedNode.Parent == null;
      }
      else {
        rb.Text = ((MCTreeNode)pTreeNode).Condition.Name + ": " + ((MCTreeNode)pTreeNode).Condition.Describe();
        // The button starts checked when this node is the selected node's current parent, so the
        // current parent is preselected.
        rb.Checked = pSelectedNode.Parent == pTreeNode;
      }
      rb.fAssociatedNode = pTreeNode;
      rb.CheckedChanged += new System.EventHandler (this.Node_CheckedChanged);
      // The handler is attached after Checked is set, so it does not fire for the starting state;
      // this line records the preselected node.
      if (rb.Checked)
        fResultNode = pTreeNode;

      // Indents 15 px per level and uses 18 px rows; for example, level 2 and row 3 give x = 8 +
      // 30 = 38 and y = 3 * 18 + 8 = 62.
      rb.Location = new System.Drawing.Point( 8 + pNestLevel * 15, fRBPos * 18 + 8);
      rb.Size = new System.Drawing.Size(508, 20);
      panel1.Controls.Add (rb);
      fRBPos++;
    }
    /// <summary>
    /// Label that desribes the condition
    /// </summary>
    protected void AddCondition (TreeNode pTreeNode, TreeNode pSelectedNode, int pNestLevel)
    {
      Label lb = new Label();
      lb.Text = ((MCTreeNode)pTreeNode).Condition.Name + ": " + ((MCTreeNode)pTreeNode).Condition.Describe();
      lb.Location = new System.Drawing.Point( 8 + pNestLevel * 15, fRBPos * 18 + 8 );
      lb.Size = new System.Drawing.Size(508, 18);
      // The selected node is shown in red and all other conditions in gray.
      lb.ForeColor = ( pSelectedNode == pTreeNode ?  Color.Red : Color.Gray );
      lb.AutoSize = true;
      panel1.Controls.Add (lb);
      fRBPos++;
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.OKBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.AutoScroll = true;
      this.panel1.Location = new System.Drawing.Point(2, 2);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(534, 222);
      this.panel1.TabIndex = 0;
      // 
      // OKBtn
      // 
      this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKBtn.Location = new System.Drawing.Point(354, 232);
      this.OKBtn.Name = "OKBtn";
      this.OKBtn.TabIndex = 1;
      this.OKBtn.Text = "&OK";
      // 
      // CancelBtn
      // 
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(448, 232);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.TabIndex = 2;
      this.CancelBtn.Text = "&Cancel";
      // 
      // MoveConditionForm
      // 
      this.AcceptButton = this.OKBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(538, 266);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.CancelBtn,
                                                                  this.OKBtn,
                                                                  this.panel1});
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MoveConditionForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Move Condition To";
      this.ResumeLayout(false);

    }
    #endregion

    private void Node_CheckedChanged (object sender, System.EventArgs e)
    {
      // Unchecking the previous button also raises CheckedChanged, so only the newly checked
      // button sets the result.
      if (((MCRadioButton)sender).Checked)
        fResultNode = ((MCRadioButton)sender).fAssociatedNode;
    }
  }

  /// <summary>
  /// Radio Button that includes a reference to the TreeNode that will be associated with it.
  /// </summary>
  [ToolboxItem (false)]
  internal class MCRadioButton : System.Windows.Forms.RadioButton
  {
    /// <summary>
    /// Null for the Root button.
    /// </summary>
    public TreeNode fAssociatedNode;
  }

}
