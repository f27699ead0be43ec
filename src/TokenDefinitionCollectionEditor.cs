/*
 * Collection editor for TokenDefinition lists; Add offers only that one type, which the base
 * editor creates through Activator.
 */
namespace GarlaNia.DES
{
  using System;
  using System.Web;
  using System.ComponentModel.Design.Serialization;
  using System.Web.UI;
  using System.Web.UI.Design;
  using System.ComponentModel;
  using System.Drawing.Design;
  using System.Windows.Forms;

  /// <summary>
  /// A CollectionEditor for working with TokenDefinition objects.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class TokenDefinitionCollectionEditor : BaseCollectionEditor
  {
    /// <summary>
    /// Constructor.
    /// </summary>
    public TokenDefinitionCollectionEditor (Type pType) : base (pType) {}

    protected override Type CreateCollectionItemType ()
    {
      // Activator.CreateInstance needs a public parameterless constructor on TokenDefinition.
      return typeof(TokenDefinition);
    }
  }
}
