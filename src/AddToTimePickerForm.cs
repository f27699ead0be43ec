/*
 * A modal dialog collects a start time, an end time, a minute increment, two optional titles and a
 * title-after time, then passes them to the TimePicker's Items.AddTimes. The static fSaved fields
 * hold the last accepted choices, and all instances share them. Load copies them into the
 * controls, and ApplyRange writes them back after adding the times. Callers normally use
 * AddToTimePicker, which shows the dialog and calls ApplyRange only on OK. The two ValueChanged
 * handlers keep the end time at least one increment after the start time.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GarlaNia.DES
{
	/// <summary>
	/// Collects information to add a series of times to the TimePicker.
	/// </summary>
	public class AddToTimePickerForm : System.Windows.Forms.Form
	{
    /// <summary>
    /// These are the defaults for the first showing; each ApplyRange replaces them, and Load reads
    /// them on every new form.
    /// </summary>
    private static DateTime fSavedStartTime = new DateTime (2000, 1, 1, 9, 0, 0);
    private static DateTime fSavedEndTime = new DateTime (2000, 1, 1, 17, 0, 0);
    /// <summary>
    /// This must stay within the Increment control's range of 1 to 999, or setting Increment.Value
    /// in Load throws ArgumentOutOfRangeException.
    /// </summary>
    private static int fSavedIncrement = 30;
    private static string fSavedTitle1 = "";
    private static string fSavedTitle2 = "";
    private static DateTime fSavedTitleAfterTime = new DateTime (2000, 1, 1, 12, 0, 0);

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker StartTime;
		private System.Windows.Forms.DateTimePicker EndTime;
		private System.Windows.Forms.Label StartTimeLabel;
		private System.Windows.Forms.Label EndTimeLabel;
		private System.Windows.Forms.NumericUpDown Increment;
		private System.Windows.Forms.Label IncrementLabel;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox Title1;
		private System.Windows.Forms.Label Title1Label;
		private System.Windows.Forms.TextBox Title2;
		private System.Windows.Forms.Label Title2Label;
		private System.Windows.Forms.DateTimePicker TitleAfterTime;
		private System.Windows.Forms.Button OKBtn;
		private System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.CheckBox ClearCheckbox;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddToTimePickerForm()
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
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.StartTime = new System.Windows.Forms.DateTimePicker();
      this.panel1 = new System.Windows.Forms.Panel();
      this.label1 = new System.Windows.Forms.Label();
      this.EndTime = new System.Windows.Forms.DateTimePicker();
      this.StartTimeLabel = new System.Windows.Forms.Label();
      this.EndTimeLabel = new System.Windows.Forms.Label();
      this.Increment = new System.Windows.Forms.NumericUpDown();
      this.IncrementLabel = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.TitleAfterTime = new System.Windows.Forms.DateTimePicker();
      this.Title2 = new System.Windows.Forms.TextBox();
      this.Title1 = new System.Windows.Forms.TextBox();
      this.Title1Label = new System.Windows.Forms.Label();
      this.Title2Label = new System.Windows.Forms.Label();
      this.OKBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.ClearCheckbox = new System.Windows.Forms.CheckBox();
      this.label2 = new System.Windows.Forms.Label();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.Increment)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // StartTime
      // 
      this.StartTime.CustomFormat = "HH:mm";
      this.StartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.StartTime.Location = new System.Drawing.Point(76, 64);
      this.StartTime.Name = "StartTime";
      this.StartTime.ShowUpDown = true;
      this.StartTime.Size = new System.Drawing.Size(68, 20);
      this.StartTime.TabIndex = 0;
      this.StartTime.Value = new System.DateTime(2007, 4, 8, 9, 0, 0, 0);
      this.StartTime.ValueChanged += new System.EventHandler(this.StartTime_ValueChanged);
      // 
      // panel1
      // 
      this.panel1.Anchor = ( (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      |System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.label1});
      this.panel1.Location = new System.Drawing.Point(8, 8);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(372, 44);
      this.panel1.TabIndex = 1;
      // 
      // label1
      // 
      this.label1.Anchor = ( ( ( (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
      |System.Windows.Forms.AnchorStyles.Left)  
      |System.Windows.Forms.AnchorStyles.Right));
      this.label1.Location = new System.Drawing.Point(4, 4);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(360, 32);
      this.label1.TabIndex = 0;
      this.label1.Text = "Adds a range of time values to the Items property on the TimePicker. Specify a tim" +
        "e range and increment.";
      // 
      // EndTime
      // 
      this.EndTime.CustomFormat = "HH:mm";
      this.EndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.EndTime.Location = new System.Drawing.Point(212, 64);
      this.EndTime.Name = "EndTime";
      this.EndTime.ShowUpDown = true;
      this.EndTime.Size = new System.Drawing.Size(68, 20);
      this.EndTime.TabIndex = 2;
      this.EndTime.Value = new System.DateTime(2007, 4, 8, 17, 0, 0, 0);
      this.EndTime.ValueChanged += new System.EventHandler(this.EndTime_ValueChanged);
      // 
      // StartTimeLabel
      // 
      this.StartTimeLabel.Location = new System.Drawing.Point(16, 68);
      this.StartTimeLabel.Name = "StartTimeLabel";
      this.StartTimeLabel.Size = new System.Drawing.Size(56, 20);
      this.StartTimeLabel.TabIndex = 3;
      this.StartTimeLabel.Text = "&Start time";
      // 
      // EndTimeLabel
      // 
      this.EndTimeLabel.BackColor = System.Drawing.SystemColors.Control;
      this.EndTimeLabel.Location = new System.Drawing.Point(164, 68);
      this.EndTimeLabel.Name = "EndTimeLabel";
      this.EndTimeLabel.Size = new System.Drawing.Size(52, 16);
      this.EndTimeLabel.TabIndex = 4;
      this.EndTimeLabel.Text = "&End time";
      // 
      // Increment
      // 
      this.Increment.Location = new System.Drawing.Point(240, 88);
      this.Increment.Maximum = new decimal(new int[] {
        999,
        0,
        0,
        0});
      this.Increment.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
      this.Increment.Name = "Increment";
      this.Increment.Size = new System.Drawing.Size(40, 20);
      this.Increment.TabIndex = 5;
      this.Increment.Value = new decimal(new int[] {
        30,
        0,
        0,
        0});
      // 
      // IncrementLabel
      // 
      this.IncrementLabel.Location = new System.Drawing.Point(16, 92);
      this.IncrementLabel.Name = "IncrementLabel";
      this.IncrementLabel.Size = new System.Drawing.Size(188, 20);
      this.IncrementLabel.TabIndex = 6;
      this.IncrementLabel.Text = "&Number of minutes between times";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.TitleAfterTime,
        this.Title2,
        this.Title1,
        this.Title1Label,
        this.Title2Label});
      this.groupBox1.Location = new System.Drawing.Point(8, 128);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(372, 124);
      this.groupBox1.TabIndex = 7;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Optional Titles";
      // 
      // TitleAfterTime
      // 
      this.TitleAfterTime.CustomFormat = "HH:mm";
      this.TitleAfterTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.TitleAfterTime.Location = new System.Drawing.Point(132, 64);
      this.TitleAfterTime.Name = "TitleAfterTime";
      this.TitleAfterTime.ShowUpDown = true;
      this.TitleAfterTime.Size = new System.Drawing.Size(68, 20);
      this.TitleAfterTime.TabIndex = 7;
      // 
      // Title2
      // 
      this.Title2.Anchor = ( (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      |System.Windows.Forms.AnchorStyles.Right)));
      this.Title2.Location = new System.Drawing.Point(8, 88);
      this.Title2.Name = "Title2";
      this.Title2.Size = new System.Drawing.Size(356, 20);
      this.Title2.TabIndex = 8;
      this.Title2.Text = "";
      // 
      // Title1
      // 
      this.Title1.Anchor = ( (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
      |System.Windows.Forms.AnchorStyles.Right)));
      this.Title1.Location = new System.Drawing.Point(8, 40);
      this.Title1.Name = "Title1";
      this.Title1.Size = new System.Drawing.Size(356, 20);
      this.Title1.TabIndex = 6;
      this.Title1.Text = "";
      // 
      // Title1Label
      // 
      this.Title1Label.Location = new System.Drawing.Point(8, 20);
      this.Title1Label.Name = "Title1Label";
      this.Title1Label.Size = new System.Drawing.Size(348, 16);
      this.Title1Label.TabIndex = 1;
      this.Title1Label.Text = "Title &before the start time";
      // 
      // Title2Label
      // 
      this.Title2Label.Location = new System.Drawing.Point(8, 68);
      this.Title2Label.Name = "Title2Label";
      this.Title2Label.Size = new System.Drawing.Size(112, 16);
      this.Title2Label.TabIndex = 3;
      this.Title2Label.Text = "Title &after this time:";
      // 
      // OKBtn
      // 
      this.OKBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
      this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.OKBtn.Location = new System.Drawing.Point(216, 264);
      this.OKBtn.Name = "OKBtn";
      this.OKBtn.TabIndex = 11;
      this.OKBtn.Text = "&OK";
      // 
      // CancelBtn
      // 
      this.CancelBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(300, 264);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.TabIndex = 12;
      this.CancelBtn.Text = "&Cancel";
      // 
      // ClearCheckbox
      // 
      this.ClearCheckbox.Location = new System.Drawing.Point(16, 264);
      this.ClearCheckbox.Name = "ClearCheckbox";
      this.ClearCheckbox.Size = new System.Drawing.Size(180, 24);
      this.ClearCheckbox.TabIndex = 10;
      this.ClearCheckbox.Text = "C&lear the Items property first";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(288, 68);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(100, 16);
      this.label2.TabIndex = 13;
      this.label2.Text = "(24 hr format)";
      // 
      // AddToTimePickerForm
      // 
      this.AcceptButton = this.OKBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(388, 298);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
        this.label2,
        this.ClearCheckbox,
        this.CancelBtn,
        this.OKBtn,
        this.groupBox1,
        this.Increment,
        this.EndTime,
        this.panel1,
        this.StartTime,
        this.EndTimeLabel,
        this.StartTimeLabel,
        this.IncrementLabel});
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AddToTimePickerForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Add a Series of Time Values";
      this.Load += new System.EventHandler(this.AddToTimePickerForm_Load);
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.Increment)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion

    /// <summary>
    /// Pushes EndTime forward when it is less than one increment after the start: with start 16:45,
    /// increment 30 and end 17:00, the end becomes 17:15. That change fires EndTime_ValueChanged,
    /// which computes 16:45, finds it not below the start, and stops.
    /// </summary>
    private void StartTime_ValueChanged(object sender, System.EventArgs e)
    {
      DateTime lvTime = StartTime.Value.AddMinutes(Convert.ToDouble(Increment.Value));
      if (lvTime > EndTime.Value)
        EndTime.Value = lvTime;
    }

    /// <summary>
    /// This mirrors StartTime_ValueChanged: with end 09:10, start 09:00 and increment 30, the start
    /// becomes 08:40.
    /// </summary>
    private void EndTime_ValueChanged(object sender, System.EventArgs e)
    {
      DateTime lvTime = EndTime.Value.AddMinutes(-Convert.ToDouble(Increment.Value));
      if (lvTime < StartTime.Value)
        StartTime.Value = lvTime;
    }

    private void AddToTimePickerForm_Load(object sender, System.EventArgs e)
    {
      StartTime.Value = fSavedStartTime;
      EndTime.Value = fSavedEndTime;
      // Increment is restored after both times, so the handlers run by Load still use the
      // designer's 30 minutes.
      Increment.Value = fSavedIncrement;
      Title1.Text = fSavedTitle1;
      Title2.Text = fSavedTitle2;
      TitleAfterTime.Value = fSavedTitleAfterTime;
    }

    /// <summary>
    /// Adds the selected range of times to the TimePicker and remembers the choices
    /// for the next time the form is shown.
    /// </summary>
    public void ApplyRange(TimePicker pTimePicker)
    {
      // Clearing runs before AddTimes, so the new series replaces the existing items instead of
      // being appended.
      if (ClearCheckbox.Checked)
        pTimePicker.Items.Clear();
      // The titles are trimmed for AddTimes but saved untrimmed below, so the next showing
      // displays exactly what was typed.
      pTimePicker.Items.AddTimes(StartTime.Value, EndTime.Value, Convert.ToInt32(Increment.Value), 
        Title1.Text.Trim(), Title2.Text.Trim(), TitleAfterTime.Value.TimeOfDay);

      fSavedStartTime = StartTime.Value;
      fSavedEndTime = EndTime.Value;
      fSavedIncrement = Convert.ToInt32(Increment.Value);
      fSavedTitle1 = Title1.Text;
      fSavedTitle2 = Title2.Text;
      fSavedTitleAfterTime = TitleAfterTime.Value;
    }

    /// <summary>
    /// Shows the form and, when the user accepts it, adds the times to the TimePicker.
    /// </summary>
    /// <returns>true when times were added.</returns>
    public static bool AddToTimePicker(TimePicker pTimePicker)
    {
      AddToTimePickerForm lvForm = new AddToTimePickerForm();
      // OKBtn's DialogResult makes ShowDialog return OK. Cancel or closing the window skips
      // ApplyRange, leaving both the picker and the saved values unchanged.
      if (lvForm.ShowDialog() == DialogResult.OK)
      {
        lvForm.ApplyRange(pTimePicker);
        return true;
      }
      return false;
    }
	}
}
