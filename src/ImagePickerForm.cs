/*
 * Design-time dialog that lets a user pick one image theme and writes its image paths into string
 * properties of a WebControl. Configure reads an embedded XML resource that lists property names
 * and themes, then builds one radio button with preview pictures per theme and one label with a
 * text box per property, then checks the theme that matches the current values. The property
 * names, text boxes and each theme's file names are parallel lists matched by index: theme file i
 * goes into text box i. On OK the text boxes are written back through reflection.
 * ImagePickerComponentEditor shows the dialog inside a designer transaction with change
 * notifications.
 */
using GarlaNia.DES;
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Web.UI.WebControls;
using System.Xml;
using System.IO;

namespace GarlaNia.DES
{
  public class ImagePickerForm : System.Windows.Forms.Form
  {
    private System.ComponentModel.Container components;
    private System.Windows.Forms.Panel ImagePanel;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Button OKBtn;
    private System.Windows.Forms.Button CancelBtn;
    private System.Windows.Forms.Panel PropertyPanel;
    /// <summary>
    /// The control being edited; its property values are read to fill the text boxes and written
    /// back on OK.
    /// </summary>
    protected WebControl fData = null;
    private System.Windows.Forms.ColorDialog colorDialog1;
    private System.Windows.Forms.Button button1;
    /// <summary>
    /// Property names in the order the resource lists them; fTextBoxes is built in the same order
    /// and read by the same index.
    /// </summary>
    protected System.Collections.ArrayList fPropertyNames = new System.Collections.ArrayList();
    protected System.Collections.ArrayList fThemes = new System.Collections.ArrayList();
    /// <summary>
    /// Inserted between "{APPEARANCE}/" and each file name, so any separator after the folder has
    /// to be part of this string.
    /// </summary>
    protected string fSubFolder = "";

    protected System.Collections.ArrayList fRadioButtons = new System.Collections.ArrayList();
    protected System.Collections.ArrayList fTextBoxes = new System.Collections.ArrayList();

    public ImagePickerForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }
    
    /// <summary>
    /// The order matters: the fill steps read the lists that LoadFromResource builds, and
    /// MatchTextBoxesToTheme needs both the radio buttons and the text boxes to exist.
    /// </summary>
    public void Configure(WebControl pControl, string pResourceName, string pTitle, string pSubFolder)
    {
      this.fData = pControl;
      fSubFolder = pSubFolder;
      this.Text = pTitle;
      LoadFromResource(pResourceName);
      FillInImages();
      FillInProperties();
      MatchTextBoxesToTheme();
    }
    protected void LoadFromResource(string pResourceName)
    {
      System.Type lType = typeof(ImagePickerForm);
      // The Type overload scopes the resource name by that type's namespace, so pResourceName is
      // given without the namespace prefix.
      System.IO.Stream lStream = lType.Module.Assembly.GetManifestResourceStream(lType, 
        pResourceName);
      if (lStream == null)
        throw new ArgumentException("XML Resource not found: " + pResourceName);
      
      byte[] lFileBytes = new byte[lStream.Length];
      lStream.Read(lFileBytes, 0, lFileBytes.Length);
      /*
       * Under Visual C# 2005, there is a blank box in front of the "<?xml" in every
       * file I created. So I remove it here, so it won't confuse the XmlTextReader.
       * I don't know if this happens under other machines, so I'm leaving the check in here just in case.
       */
      string lContents = System.Text.Encoding.ASCII.GetString(lFileBytes, 0, lFileBytes.Length);
      // Anything before the XML declaration is cut; a position of 0 or a missing declaration (-1)
      // leaves the text unchanged.
      int lPos = lContents.IndexOf("<?xml");
      if (lPos > 0)
        lContents = lContents.Remove(0, lPos);

      ProcessXML(lContents);
    }
    
    /// <summary>
    /// Dispatches each top-level section to its reader; the root element itself is passed over,
    /// because the first Read moves from it to its first child.
    /// </summary>
    protected void ProcessXML(string pXML)
    {
      StringReader lString = new StringReader(pXML);
      XmlTextReader lReader = new XmlTextReader(lString);
      
      try
      {
        // A null resolver keeps the reader from resolving external references named in the XML.
        lReader.XmlResolver = null;
        lReader.WhitespaceHandling = WhitespaceHandling.None;
        lReader.MoveToContent();
        bool lStartElement = false;

        // When a section reader returns, the reader already stands on the next unhandled element,
        // so the flag skips Read for one pass and that element is examined instead of passed over.
        while (lStartElement || lReader.Read())
        {
          lStartElement = false;
          if (lReader.NodeType == XmlNodeType.Element)
          {
            lStartElement = true;
            switch (lReader.LocalName)
            {
              case "Properties":
                ReadProperties(lReader);
                break;
              case "ImageThemes":
                ReadImageThemes(lReader);
                break;
              default:
                // An unknown element clears the flag so the next pass reads past it.
                lStartElement = false;
                break;
            }
          }
        }
      }
      finally
      {
        lReader.Close();
        lString.Close();
      }
    }
    
    /// <summary>
    /// Collects the name attribute of each Property element and returns on the first element of any
    /// other name, leaving the reader on it for ProcessXML; end tags are ignored.
    /// </summary>
    private void ReadProperties(XmlTextReader pReader)
    {
      while (pReader.Read())
      {
        if (pReader.NodeType == XmlNodeType.Element)
        {
          if (pReader.LocalName == "Property")
          {
            string lProperty = pReader.GetAttribute("name");
            fPropertyNames.Add(lProperty);
          }
          else
            return;
        }
      }
    }
    
    private void ReadImageThemes(XmlTextReader pReader)
    {
      while (pReader.Read())
      {
        if (pReader.NodeType == XmlNodeType.Element)
        {
          if (pReader.LocalName == "ImageTheme")
          {
            ImageTheme lTheme = new ImageTheme();
            lTheme.fName = pReader.GetAttribute("name");
            fThemes.Add(lTheme);
            // Gathers Image file names until the first end tag or a non-Image element; a non-Image
            // element is skipped by the outer loop's next Read rather than examined.
            while (pReader.Read())
            {
              if (pReader.NodeType == XmlNodeType.Element)
              {
                if (pReader.LocalName == "Image")
                {
                  string lFile = pReader.GetAttribute("filename");
                  lTheme.fFileNames.Add(lFile);
                }
                else
                  break;
              }
              else if (pReader.NodeType == XmlNodeType.EndElement)
                break; // our "Image" node
            }
          }
          else
            return;
        }
      }
    }
    
    /// <summary>
    /// Each theme gets a row 20 pixels tall; the radio button and fThemes share an index because
    /// both are added in theme order.
    /// </summary>
    protected void FillInImages()
    {
      int lPanelRow = 0;
      foreach (ImageTheme lTheme in fThemes)
      {
        // Create the radio button
        System.Windows.Forms.RadioButton lRadio = new System.Windows.Forms.RadioButton();
        fRadioButtons.Add(lRadio);
        ImagePanel.Controls.Add(lRadio);
        lRadio.Location =  new Point(4, 4 + lPanelRow * 20);
        lRadio.Click += new EventHandler(this.RadioButton_Click);
        lRadio.Width = 30;
        
        int lPanelColumn = 0;
        foreach (string lFilename in lTheme.fFileNames)
        {
          // Create the PictureBox
          PictureBox lBox = new PictureBox();
          ImagePanel.Controls.Add(lBox);
          System.Type lType = typeof(ImagePickerForm);
          // Loads the bitmap from an embedded resource under the form's namespace with the
          // "DesignMode.ImagePickerFiles." prefix; a name that is not found makes the constructor
          // throw.
          Bitmap lBmp = new Bitmap(lType, "DesignMode.ImagePickerFiles." + lFilename);
          lBox.Image = lBmp;
          // Pictures step 30 pixels across from x 35: the third image of the second theme sits at
          // x 95, y 24.
          lBox.Location = new Point(35 + lPanelColumn * 30, 4 + lPanelRow * 20);
          lBox.Width = 20;
          lBox.Height = 20;
          lBox.SizeMode = PictureBoxSizeMode.CenterImage;
          lPanelColumn++;
        }
        lPanelRow++;
      }
    }
    protected void FillInProperties()
    {
      int lRow = 0;
      foreach (string lName in fPropertyNames)
      {
        // Create the caption
        System.Windows.Forms.Label lText = new System.Windows.Forms.Label();
        PropertyPanel.Controls.Add(lText);
        lText.Text = lName;
        lText.Location =  new Point(0, 6 + lRow * 20);
        lText.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
        lText.Width = 160;
        lText.Height = 16;

        // Create the TextBox
        System.Windows.Forms.TextBox lBox = new System.Windows.Forms.TextBox();
        fTextBoxes.Add(lBox);
        PropertyPanel.Controls.Add(lBox);
        string lValue = "";
        PropertyInfo lProp = fData.GetType().GetProperty(lName);
        // Each listed name must be a public string property of fData: a missing one leaves lProp
        // null and a non-string one fails the cast.
        lValue =  (string)lProp.GetValue(fData, null);
        lBox.Text = lValue;
        lBox.Location = new Point(164, 4 + lRow * 20);
        lBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
        lBox.Width = 285;
        lBox.Height = 16;
        lRow++;
      }
      // Fits the form to the rows: with 3 rows and a panel 103 high the form shrinks by 103 - 70 =
      // 33; with 6 rows lResize is -27 and the form grows by 27.
      int lResize = PropertyPanel.Height - (4 + lRow * 20 + 6);
      this.Height -= lResize;
    }
    
    /// <summary>
    /// Clears every radio button, then checks only the first theme whose paths all match the text
    /// boxes case-insensitively; a theme with no files matches at once.
    /// </summary>
    protected void MatchTextBoxesToTheme()
    {
      bool lFound = false;
      int lRow = 0;
      foreach (ImageTheme lTheme in fThemes)
      {
        ((System.Windows.Forms.RadioButton)fRadioButtons[lRow]).Checked = false;        
        if (!lFound)
        {
          bool lMatched = true;
          int lCol = 0;
          foreach (string lFile in lTheme.fFileNames)
          {
            // Compares file i with text box i, so a theme must not list more files than there are
            // text boxes.
            if (CaseInsensitiveComparer.Default.Compare("{APPEARANCE}/" + fSubFolder + lFile, ((System.Windows.Forms.TextBox)fTextBoxes[lCol]).Text) != 0)
            {
              lMatched = false;
              break;
            }
            lCol++;
          }
          if (lMatched)
          {
            lFound = true;
            ((System.Windows.Forms.RadioButton)fRadioButtons[lRow]).Checked = true;
          }
        }
        lRow++;
      }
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

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.ImagePanel = new System.Windows.Forms.Panel();
      this.button1 = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.PropertyPanel = new System.Windows.Forms.Panel();
      this.OKBtn = new System.Windows.Forms.Button();
      this.CancelBtn = new System.Windows.Forms.Button();
      this.colorDialog1 = new System.Windows.Forms.ColorDialog();
      this.ImagePanel.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // ImagePanel
      // 
      this.ImagePanel.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.ImagePanel.AutoScroll = true;
      this.ImagePanel.AutoScrollMargin = new System.Drawing.Size(2, 2);
      this.ImagePanel.BackColor = System.Drawing.Color.White;
      this.ImagePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.ImagePanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                              this.button1});
      this.ImagePanel.Location = new System.Drawing.Point(10, 14);
      this.ImagePanel.Name = "ImagePanel";
      this.ImagePanel.Size = new System.Drawing.Size(460, 96);
      this.ImagePanel.TabIndex = 0;
      // 
      // button1
      // 
      this.button1.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.button1.BackColor = System.Drawing.SystemColors.Control;
      this.button1.Location = new System.Drawing.Point(324, 4);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(124, 23);
      this.button1.TabIndex = 0;
      this.button1.Text = "&Background Color...";
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                            this.PropertyPanel});
      this.groupBox1.Location = new System.Drawing.Point(4, 120);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(472, 124);
      this.groupBox1.TabIndex = 1;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Property Values";
      // 
      // PropertyPanel
      // 
      this.PropertyPanel.Anchor = ((System.Windows.Forms.AnchorStyles) ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.PropertyPanel.AutoScroll = true;
      this.PropertyPanel.AutoScrollMargin = new System.Drawing.Size(2, 2);
      this.PropertyPanel.Location = new System.Drawing.Point(6, 15);
      this.PropertyPanel.Name = "PropertyPanel";
      this.PropertyPanel.Size = new System.Drawing.Size(460, 103);
      this.PropertyPanel.TabIndex = 1;
      // 
      // OKBtn
      // 
      this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.OKBtn.Location = new System.Drawing.Point(304, 250);
      this.OKBtn.Name = "OKBtn";
      this.OKBtn.TabIndex = 2;
      this.OKBtn.Text = "&OK";
      this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
      // 
      // CancelBtn
      // 
      this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.CancelBtn.Location = new System.Drawing.Point(396, 250);
      this.CancelBtn.Name = "CancelBtn";
      this.CancelBtn.TabIndex = 3;
      this.CancelBtn.Text = "&Cancel";
      // 
      // colorDialog1
      // 
      this.colorDialog1.AnyColor = true;
      this.colorDialog1.FullOpen = true;
      // 
      // ImagePickerForm
      // 
      this.AcceptButton = this.OKBtn;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.CancelBtn;
      this.ClientSize = new System.Drawing.Size(482, 278);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.CancelBtn,
                                                                  this.OKBtn,
                                                                  this.groupBox1,
                                                                  this.ImagePanel});
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(400, 250);
      this.Name = "ImagePickerForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "ImagePickerForm1";
      this.ImagePanel.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    
    /// <summary>
    /// Writes text box i to property i by name; Enter also runs this, because OKBtn is the
    /// AcceptButton.
    /// </summary>
    private void OKBtn_Click(object pSender, EventArgs pE)
    {
      // Update the underlying property
      int lIndex = 0;
      foreach (string lName in fPropertyNames)
      {
        PropertyInfo lProp = fData.GetType().GetProperty(lName);
        string lValue =  ((System.Windows.Forms.TextBox)fTextBoxes[lIndex]).Text;
        lProp.SetValue(fData, lValue, null);
        lIndex++;
      }
      
      // Setting DialogResult closes the modal dialog and makes ShowDialog return OK.
      DialogResult = DialogResult.OK;
    }
    
    private void RadioButton_Click(object pSender, EventArgs pE)
    {
      // The sender's index in fRadioButtons is the theme index, so the text boxes get that theme's
      // paths; any text box beyond the theme's file count keeps its text.
      int lIndex = fRadioButtons.IndexOf(pSender);
      ImageTheme lTheme = (ImageTheme)fThemes[lIndex];
      int lCol = 0;
      foreach (string lFile in lTheme.fFileNames)
      {
        ((System.Windows.Forms.TextBox)fTextBoxes[lCol]).Text = "{APPEARANCE}/" + fSubFolder + lFile;
        lCol++;
      }
    }

    /// <summary>
    /// Only changes the preview panel's background; the colour is not written to the control.
    /// </summary>
    private void button1_Click(object sender, System.EventArgs e)
    {
      colorDialog1.Color = ImagePanel.BackColor;
      if (colorDialog1.ShowDialog(this) == DialogResult.OK)
      {
        ImagePanel.BackColor = colorDialog1.Color;
      }
    }
  }
  
  internal class ImageTheme
  {
    public string fName = "";
    /// <summary>
    /// File names in the order they fill the text boxes.
    /// </summary>
    public System.Collections.ArrayList fFileNames = new System.Collections.ArrayList();
  }

  /// <summary>
  /// Provides a component editor that shows the ImagePickerForm to assign
  /// image theme files to the properties of a WebControl.
  /// </summary>
  public class ImagePickerComponentEditor : ComponentEditor 
  {
    string fResourceName = "";
    string fTitle = "";
    string fSubFolder = "";
    
    /// <summary>
    /// Stores the resource name, title and subfolder that each edit passes to
    /// ImagePickerForm.Configure.
    /// </summary>
    public ImagePickerComponentEditor(string pResourceName, string pTitle, string pSubFolder)
    {
      fResourceName = pResourceName;
      fTitle = pTitle;
      fSubFolder = pSubFolder;
    }
    
    /// <summary>
    /// Shows the ImagePickerForm to edit the component's image properties.
    /// </summary>
    /// <param name="pContext">A type descriptor context.</param>
    /// <param name="pComponent">The WebControl to edit.</param>
    /// <returns>True if the properties were changed, otherwise false.</returns>
    public override bool EditComponent(ITypeDescriptorContext pContext, object pComponent)
    {
      // The cast throws for a component that is not a WebControl; a null component passes it and
      // gets false.
      WebControl lControl = (WebControl)pComponent;
      if (lControl == null)
        return false;
      
      IServiceProvider provider = lControl.Site;
      IComponentChangeService changeService = null;
      DesignerTransaction trans = null;

      bool lChanged = false;
      try
      {
        // Without a site there is no transaction or notification; the dialog still writes the
        // properties directly.
        if (provider != null)
        {
          IDesignerHost host = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
          trans = host.CreateTransaction("ImagePickerEditor");
          changeService = (IComponentChangeService)provider.GetService(typeof(IComponentChangeService));
          try 
          {
            changeService.OnComponentChanging(lControl, null);
          }
          catch (CheckoutException appEx) 
          {
            // A cancelled checkout returns false before the dialog opens, and the outer finally
            // cancels the transaction.
            if (appEx.Equals(CheckoutException.Canceled)) 
            {
              return false;
            }
            throw appEx;
          }
        }
        
        try
        {
          ImagePickerForm lForm = new ImagePickerForm();
          lForm.Configure(lControl, fResourceName, fTitle, fSubFolder);

          if (lForm.ShowDialog() == DialogResult.OK)
            lChanged = true;
        }
        finally
        {
          if (changeService != null)
          {
            // Changed is raised only after OK, after Changing was raised above.
            if (lChanged)
              changeService.OnComponentChanged(lControl, null, null, null);
          }
        }
      }
      finally
      {
        // if lChanged is false, leave transaction, which unregisters.
        if (trans != null)
        {
          // OK commits the transaction; Cancel, a declined checkout or an exception cancels it.
          if (lChanged)
            trans.Commit();
          else
            trans.Cancel();
        }
      } // finally

      return lChanged;
    }
  }
}
