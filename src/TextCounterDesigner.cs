/*
 * Provides design-time support for a TextCounter. The designer shows a notice in place of the
 * control until TextBoxControlID is set, and it hands out a smart-tag action list. The action list
 * groups its items under TextBox, Messages and Appearance headers. It chooses the items from the
 * counter's current CountType and two static toggles. The ShowMinMaxCmd and ShowTokensCmd command
 * items flip these toggles to reveal the maximum, minimum and milestone settings with their
 * messages, and a read-only list of message tokens. Property items are bound by name to wrapper
 * properties that read the cached TextCounter and write through SetPropertyValue.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;

using GarlaNia.DES;

#region TextCounterDesigner
namespace GarlaNia.DES
{
  #region Class
  /// <summary>
  /// Designer for a TextCounter. It supplies the license ID and the empty-control notice through
  /// overrides of BaseDESDesigner.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class TextCounterDesigner : BaseDESDesigner
  {
    #region GetXXXX Functions
    /// <summary>
    /// Returns the same fixed ID for every control; pControl is not read.
    /// </summary>
    public override int GetProductLicenseID(Control pControl)
    {
      return 4;
    }

    /// <summary>
    /// Returns an empty string once TextBoxControlID has any text, and otherwise the result of
    /// FormatEmptyControl with the unassigned message. pControl is cast to TextCounter, so any
    /// other control type throws InvalidCastException.
    /// </summary>
    protected override string GetNotEnoughToOutput(Control pControl)
    {
      if (((TextCounter)pControl).TextBoxControlID.Length > 0)
        return "";

      return FormatEmptyControl(pControl, "TextBoxControlID is unassigned.", true);
    }
    public override DESDesignerActionList CreateDesignerActionList(BaseDESDesigner pDesigner)
    {
      return new TextCounterDesignerActionList(pDesigner);
    }
    #endregion

  #region Class TextCounterDesignerActionList
    /// <summary>
    /// Smart-tag panel for a TextCounter. Every item string that names a property or method must
    /// match a public member of this class, since the designer action framework resolves them by
    /// name.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class TextCounterDesignerActionList : DESDesignerActionList
    {
      #region Fields
      /// <summary>
      /// The counter being designed, cast from the designer's Component in the constructor.
      /// </summary>
      protected TextCounter fTextCounter;

      /// <summary>
      /// These fields are static, so the toggles are shared by every TextCounterDesignerActionList
      /// in the process. Showing tokens for one counter shows them for all, and the state persists
      /// between panels. Both start hidden.
      /// </summary>
      protected static bool fShowTokens = false;
      protected static bool fShowMinMax = false;
      #endregion

      #region Constructor
      public TextCounterDesignerActionList(BaseDESDesigner pDesigner)
        :base(pDesigner)
      {
        fTextCounter = (TextCounter)pDesigner.Component;
      }
      #endregion

      #region Public Overrides
      protected override void AddCategoryNames(DesignerActionItemCollection pItems)
      {
        base.AddCategoryNames(pItems);

        pItems.Add(
          new DesignerActionHeaderItem("TextBox", "TextBox"));
        pItems.Add(
          new DesignerActionHeaderItem("Messages", "Messages"));
        pItems.Add(
          new DesignerActionHeaderItem("Appearance", "Appearance"));
      }
      /// <summary>
      /// Builds the panel in order: the TextBox items, the optional min/max block, the messages,
      /// the optional token list, then DisplayMode. Labels read the current CountType and toggle
      /// state each time this runs.
      /// </summary>
      protected override void AddPropertyItems(DesignerActionItemCollection pItems)
      {
        base.AddPropertyItems(pItems);

        pItems.Add(
          new DesignerActionPropertyItem("TextBoxControlID",
          "TextBox Control ID",
          "TextBox",
          "The ID to the textbox control whose text will be counted."));

        #region Min Max properties
        pItems.Add(
          new DesignerActionPropertyItem("CountType", "Count type", "TextBox",
          "Count by either characters or words."));
        // Any CountType other than Characters yields "words". With CountType.Words, Maximum's
        // description reads "Maximum number of words before showing the Above Maximum message."
        string words = (fTextCounter.CountType == CountType.Characters) ? "characters" : "words";

        // The method item names ShowMinMaxCmd, which the framework invokes by that name. The label
        // flips between Show and Hide to match the current state, for example "Hide Maximum and/or
        // Minimum settings" while ShowMinMax is true.
        pItems.Add(
          new DesignerActionMethodItem(this,
             "ShowMinMaxCmd",
             ((!ShowMinMax) ? "Show" : "Hide") + " Maximum and/or Minimum settings",
             "TextBox", "", false)
        );
        if (ShowMinMax)
        {
          pItems.Add(
            new DesignerActionPropertyItem("Maximum", "Maximum", "TextBox",
            "Maximum number of "+words+" before showing the Above Maximum message."));
          pItems.Add(
            new DesignerActionPropertyItem("Milestone1", "Milestone1: "+words+" before Maximum", "TextBox",
            "The number of "+words+" before Maximum is reached when Milestone1Message is first displayed and Milestone1CssClass is applied."));
          pItems.Add(
            new DesignerActionPropertyItem("Milestone2", "Milestone2: "+words+" before Maximum", "TextBox",
            "The number of "+words+" before Maximum is reached when Milestone2Message is first displayed and Milestone2CssClass is applied."));
          pItems.Add(
            new DesignerActionPropertyItem("Minimum", "Minimum", "TextBox",
            "Minimum number of "+words+" before showing the Below Minimum message."));
        }
        #endregion
        #region Messages
        pItems.Add(
          new DesignerActionPropertyItem("NormalMessage", "Normal message", "Messages",
          "The message when the count is less than any milestone and Maximum."));

        // The next messages require the Maximum and/or Minimum to have a valid value.
        if (ShowMinMax)
        {
          pItems.Add(
            new DesignerActionPropertyItem("Milestone1Message", "Reached Milestone1 message", "Messages",
            "The message when the count reaches Milestone1. If left blank, it uses the text from NormalMessage."));
          pItems.Add(
            new DesignerActionPropertyItem("Milestone2Message", "Reached Milestone2 message", "Messages",
            "The message when the count reaches Milestone2. If left blank, it uses the text from NormalMessage."));
          pItems.Add(
            new DesignerActionPropertyItem("AboveMaximumMessage", "Above the Maximum message", "Messages",
            "The message when the count exceeds the maximum. If left blank, it uses the text from NormalMessage."));
          pItems.Add(
            new DesignerActionPropertyItem("BelowMinimumMessage", "Below the Minimum message", "Messages",
            "The message when the count is below the minimum. If left blank, it uses the text from NormalMessage."));
        }

        // The text items under ShowTokens are plain labels listing the placeholders that messages
        // may contain. Only the {COUNT} line varies, taking the counted unit from words.
        pItems.Add(
          new DesignerActionMethodItem(this,
            "ShowTokensCmd", 
            ((!ShowTokens)?"Show":"Hide")+" Tokens used in Messages", 
            "Messages","", false) 
        );
        if (ShowTokens)
        {
          pItems.Add(
            new DesignerActionTextItem("{COUNT} - number of "+ words, "Messages")
          );
          pItems.Add(
            new DesignerActionTextItem("{COUNT:singular:plural} - singular and plural terms based on {COUNT}", "Messages")
          );
          pItems.Add(
            new DesignerActionTextItem("{NEARNESS} - how close the {COUNT} is to the Maximum or Minimum", "Messages")
          );
          pItems.Add(
            new DesignerActionTextItem("{NEARNESS:singular:plural} - singular and plural terms based on {NEARNESS}", "Messages")
          );
          pItems.Add(
            new DesignerActionTextItem("{MAXIMUM} - the Maximum property value", "Messages")
          );
          pItems.Add(
            new DesignerActionTextItem("{MINIMUM} - the Minimum property value", "Messages")
          );
        }
        #endregion

        pItems.Add(
          new DesignerActionPropertyItem("DisplayMode", "Display mode", "Appearance",
          "Determines where the messages are shown. They can appear within this control and in the textbox's Hint feature."));

      }
      #endregion

      #region Additional Properties & Commands

      public bool ShowTokens
      {
        get { return fShowTokens; }
        set
        {
          fShowTokens = value;
        }
      }
      /// <summary>
      /// Flips the shared toggle only when BeforePropertyChange(null) returns true, and calls
      /// AfterPropertyChange(null) only after that flip. If the first call returns false, nothing
      /// changes.
      /// </summary>
      public void ShowTokensCmd()
      {
        if (BeforePropertyChange(null))
        {
          ShowTokens = !ShowTokens;
          AfterPropertyChange(null);
        }
      }

      public bool ShowMinMax
      {
        get { return fShowMinMax; }
        set
        {
          fShowMinMax = value;
        }
      }
      /// <summary>
      /// Follows the same pattern as ShowTokensCmd, for the min/max block and the milestone and
      /// limit messages.
      /// </summary>
      public void ShowMinMaxCmd()
      {
        if (BeforePropertyChange(null))
        {
          ShowMinMax = !ShowMinMax;
          AfterPropertyChange(null);
        }
      }

      /// <summary>
      /// Getters read the cached TextCounter, and setters pass the property name and value to
      /// SetPropertyValue. This property's editor is TextBoxOnlyControlTypeEditor.
      /// </summary>
      [Editor(typeof(TextBoxOnlyControlTypeEditor), typeof(UITypeEditor))]
      public string TextBoxControlID
      {
        get { return fTextCounter.TextBoxControlID; }
        set
        {
          SetPropertyValue(fControl, "TextBoxControlID", value);
        }
      }

      /// <summary>
      /// Maximum, Milestone1, Milestone2 and Minimum are offered in the panel only while ShowMinMax
      /// is true, although the properties themselves stay available.
      /// </summary>
      public int Maximum
      {
        get { return fTextCounter.Maximum; }
        set
        {
          SetPropertyValue(fControl, "Maximum", value);
        }
      }
      public int Milestone1
      {
        get { return fTextCounter.Milestone1; }
        set
        {
          SetPropertyValue(fControl, "Milestone1", value);
        }
      }
      public int Milestone2
      {
        get { return fTextCounter.Milestone2; }
        set
        {
          SetPropertyValue(fControl, "Milestone2", value);
        }
      }

      public int Minimum
      {
        get { return fTextCounter.Minimum; }
        set
        {
          SetPropertyValue(fControl, "Minimum", value);
        }
      }

      /// <summary>
      /// Changing CountType changes the unit word in the min/max and token labels the next time the
      /// items are built.
      /// </summary>
      public CountType CountType
      {
        get { return fTextCounter.CountType; }
        set
        {
          SetPropertyValue(fControl, "CountType", value);
        }
      }

 
      public TextCounterDisplayMode DisplayMode
      {
        get { return fTextCounter.DisplayMode; }
        set
        {
          SetPropertyValue(fControl, "DisplayMode", value);
        }
      }

      [Description("The message when the count is less than any milestone and Maximum.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string NormalMessage
      {
        get { return fTextCounter.NormalMessage; }
        set
        {
          SetPropertyValue(fControl, "NormalMessage", value);
        }
      }

      [Description("The message when the count exceeds the maximum. If left blank, it uses the text from NormalMessage.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string AboveMaximumMessage
      {
        get { return fTextCounter.AboveMaximumMessage; }
        set
        {
          SetPropertyValue(fControl, "AboveMaximumMessage", value);
        }
      }
      [Description("The message when the count reaches Milestone1. If left blank, it uses the text from NormalMessage.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string Milestone1Message
      {
        get { return fTextCounter.Milestone1Message; }
        set
        {
          SetPropertyValue(fControl, "Milestone1Message", value);
        }
      }
      [Description("The message when the count reaches Milestone2. If left blank, it uses the text from NormalMessage.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string Milestone2Message
      {
        get { return fTextCounter.Milestone2Message; }
        set
        {
          SetPropertyValue(fControl, "Milestone2Message", value);
        }
      }
      [Description("The message when the count is below the Minimum. If left blank, it uses the text from NormalMessage.")]
      [Editor(typeof(StringTypeEditor), typeof(UITypeEditor))]
      public string BelowMinimumMessage
      {
        get { return fTextCounter.BelowMinimumMessage; }
        set
        {
          SetPropertyValue(fControl, "BelowMinimumMessage", value);
        }
      }
      #endregion
    }
  #endregion
  }
  #endregion
}
#endregion
