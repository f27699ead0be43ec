using System.Windows.Forms;

namespace GarlaNia.DES
{
  /// <summary>
  /// Shown by the ErrorFormatterUITypeEditor when ErrorFormatterSkinID names an existing skin: that skin, not the
  /// ErrorFormatter property, formats the errors, so its properties are shown here to edit. OK stores the skin under its
  /// name in custom.DES.config, as SaveErrorFormatterForm stores a skin, and the editor goes on to the ErrorFormatter
  /// property; Cancel changes nothing.
  /// </summary>
  public class ErrorFormatterSkinForm : PropertyGridForm
  {
    /// <summary>
    /// pErrorFormatter is the skin that ErrorFormatterSkinID names: the copy that Globals.GetErrorFormatterByName
    /// returns, so the grid's edits reach the configuration only through OK. It must not be null.
    /// </summary>
    public ErrorFormatterSkinForm(BaseErrorFormatter pErrorFormatter)
    {
      Name = "ErrorFormatterSkinForm";
      Configure(pErrorFormatter, "the skin '" + pErrorFormatter.Name + "' of ErrorFormatterSkinID");
    }

    /// <summary>
    /// On OK, writes the edited skin to custom.DES.config under its name, which also rereads the configuration.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      if (DialogResult == DialogResult.OK)
      {
        BaseErrorFormatter lSkin = (BaseErrorFormatter)Instance;
        ConfigFileEditor lEditor = new ConfigFileEditor();
        lEditor.ModifyNamePropertiesNode(lEditor.PrepNodePath("/ErrorFormatters"), "ErrorFormatter", lSkin.Name, lSkin, true);
      }
      base.OnFormClosing(e);
    }
  }
}
