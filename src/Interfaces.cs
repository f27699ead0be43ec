/*
 * Declares contracts that controls and helper objects implement so other code can handle them the
 * same way. They cover AJAX partial updates, submit behavior, type conversion, data sources and
 * connections, hints, popup placement and callouts, mouse-over styling, naming chains, and
 * design-time or on-demand rendering. Each interface only declares members; the behavior comes
 * from the implementing classes.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// Pairs the InAJAXUpdate flag with an InAJAXUpdateModified value. GetConnectedControls adds
  /// controls to the UniqueControls collection the caller passes in instead of returning a new one.
  /// </summary>
  public interface IControlSupportsAJAXPanels
  {
    bool InAJAXUpdate { get; set; }
    void SetChildrenInAJAXUpdate();
    void GetConnectedControls(UniqueControls pControls);
    InAJAXUpdateModified InAJAXUpdateModified { get; set; }
  }

  public interface IDESSubmitControl
  {
    bool CausesValidation { get; set; }
    string Group { get; set; }
    string ConfirmMessage { get; set; }
    bool DisableOnSubmit { get; set; }
    TrueFalseDefault SkipPostBackEventsWhenInvalid { get; set; }
    bool MayMoveOnClick { get; set; }
  }

  public interface IDESTypeConverter
  {
    DESTypeConverter DESTypeConverter { get; set; }
  }

  public interface IDataSourceProperties
  {
    object DataSource { get; set; }
  }

  public interface IDataTypeProperty
  {
    string DataType { get; set; }
  }

  public interface IDescribeTokens
  {
    void DescribeTokens(NameValueCollection pTokens);
  }

  public interface IExpandedPropertiesEditor
  {
    ExpandedPropertiesEditorForm.ControlDescription GetExpandedPropertiesDescription();
  }

  /// <summary>
  /// Adds connections to the list the caller supplies rather than returning a list.
  /// pSearchEverywhere is a flag the implementer interprets.
  /// </summary>
  public interface IGetDataConnections
  {
    void GetDataConnections(List<BaseDataConnection> pConnections, bool pSearchEverywhere);
  }

  public interface IGetDataTypeName
  {
    DESTypeConverter GetDataType(string pDataTypeName);
  }

  public interface IGetThirdPartyControlDef
  {
    ThirdPartyControlDef GetThirdPartyControlDef();
    ThirdPartyControlClientSideDef GetThirdPartyControlClientSideDef();
  }

  public interface IMouseOverEffect
  {
    string MouseOverCssClass { get; set; }
    string MouseOverCssClassPlus { get; }
    string GetMouseOverCssClass();
  }

  /// <summary>
  /// Each object refers to a ParentNamingObject of the same interface type, so the objects can form
  /// a parent chain.
  /// </summary>
  public interface INamingObject
  {
    INamingObject ParentNamingObject { get; set; }
    string GetName();
  }

  /// <summary>
  /// Both offsets are short, so they are limited to -32768 through 32767.
  /// </summary>
  public interface IPopupSetupPosition
  {
    HorizPosition HorizPosition { get; set; }
    short HorizPositionOffset { get; set; }
    VertPosition VertPosition { get; set; }
    short VertPositionOffset { get; set; }
    string OnPopup { get; set; }
    string OnPopDown { get; set; }
    bool IEFixPopupOverList { get; set; }
    bool UsePopupEffect { get; set; }
    bool UseShadowEffect { get; set; }
  }

  public interface IPopupSupportsCallouts
  {
    bool EnableCallouts { get; set; }
    string CalloutUrlFolder { get; set; }
    Size CalloutLeftRightSize { get; set; }
    Size CalloutTopBottomSize { get; set; }
    int CalloutOffsetAlongSide { get; set; }
    int CalloutOffsetIntoAnchorPercent { get; set; }
  }

  public interface IRenderAtDesignTime
  {
    void RenderAtDesignTime();
  }

  public interface IRenderOnDemand
  {
    void RenderOnDemand(HtmlTextWriter pWriter);
  }

  public interface ISupportsHints
  {
    string SharedHintFormatterName { get; set; }
    HintFormatterInControls LocalHintFormatter { get; }
    string ToolTipUsesPopupViewName { get; set; }
    string GetHint();
    string GetHintHelp();
    string GetToolTip();
    Control GetControlShowingHint();
  }

  public interface IViewStateMgr
  {
    ViewStateMgr ViewStateMgr { get; }
  }

  public interface IVisibleEdited
  {
    bool VisibleEdited { get; }
  }
}
