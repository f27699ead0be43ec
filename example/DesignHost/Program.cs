// A stand-in for the IDE's designer host and property grid. The IDE can't be had here, so this program does its part
// and no more: it sites a chosen control of the library, with a Page holding a few controls, in a designer host that
// answers IDesignerHost, IComponentChangeService and IWebApplication (the site folder and its web.config), and shows
// the control in a System.Windows.Forms.PropertyGrid. The grid then reaches the [Editor] type editors as the IDE does:
// EditValue with an IWindowsFormsEditorService and a context. Mono's grid context answers OnComponentChanging with
// false, so each type editor gets a context that asks the host's IComponentChangeService instead, as the IDE's does.
// It creates no [Designer]: under Mono the constructor of every web control designer (HtmlControlDesigner) throws
// NotImplementedException, so the designers' design-time HTML and smart tags can't run here.
// Usage: mono DesignHost.exe SITE_FOLDER [CONTROL_TYPE]   (e.g. example RequiredTextValidator; run under X or Xvfb)
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Configuration;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.Design;
using System.Windows.Forms;
using WebControl = System.Web.UI.Control;

namespace DesignHost
{
  /// <summary>The web project the IDE has open: the site folder and its web.config.</summary>
  public class WebApplication : IWebApplication, IProjectItem
  {
    readonly string fFolder;

    /// <summary>Describes the site in pFolder.</summary>
    public WebApplication(string pFolder) { fFolder = Path.GetFullPath(pFolder); }

    public IProjectItem RootProjectItem { get { return this; } }
    public string AppRelativeUrl { get { return "~/"; } }
    public string Name { get { return Path.GetFileName(fFolder.TrimEnd(Path.DirectorySeparatorChar)); } }
    public IProjectItem Parent { get { return null; } }
    public string PhysicalPath { get { return fFolder; } }
    public IProjectItem GetProjectItemFromUrl(string pUrl) { return pUrl == "~/" ? this : null; }
    public object GetService(Type pType) { return null; }

    /// <summary>The site's web.config.</summary>
    public Configuration OpenWebConfiguration(bool pReadOnly)
    {
      var lMap = new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(fFolder, "web.config") };
      return ConfigurationManager.OpenMappedExeConfiguration(lMap, ConfigurationUserLevel.None);
    }
  }

  /// <summary>The designer host: the container of the page's controls, its services and each control's designer.</summary>
  public class DesignerHost : Container, IDesignerHost, IComponentChangeService
  {
    readonly ServiceContainer fServices = new ServiceContainer();
    readonly WebApplication fWebApp;

    /// <summary>A host for the site in pSiteFolder.</summary>
    public DesignerHost(string pSiteFolder)
    {
      fWebApp = new WebApplication(pSiteFolder);
      fServices.AddService(typeof(IDesignerHost), this);
      fServices.AddService(typeof(IWebApplication), fWebApp);
      fServices.AddService(typeof(IComponentChangeService), this);
    }

    /// <summary>Sites pComponent in design mode; the first one added (the Page) is the root component.</summary>
    public override void Add(IComponent pComponent, string pName)
    {
      base.Add(pComponent, pName);
      if (RootComponent == null)
        RootComponent = pComponent;
    }

    protected override ISite CreateSite(IComponent pComponent, string pName) { return new DesignSite(this, pComponent, pName); }

    public IContainer Container { get { return this; } }
    public IComponent RootComponent { get; private set; }
    public string RootComponentClassName { get { return RootComponent == null ? null : RootComponent.GetType().FullName; } }
    public bool InTransaction { get { return false; } }
    public bool Loading { get { return false; } }
    public string TransactionDescription { get { return null; } }
    public IDesigner GetDesigner(IComponent pComponent) { return null; }
    public Type GetType(string pTypeName) { return Type.GetType(pTypeName) ?? typeof(GarlaNia.DES.Globals).Assembly.GetType(pTypeName); }
    public void Activate() { }
    public IComponent CreateComponent(Type pType) { return CreateComponent(pType, null); }
    public IComponent CreateComponent(Type pType, string pName)
    {
      var lComponent = (IComponent)Activator.CreateInstance(pType);
      Add(lComponent, pName);
      return lComponent;
    }
    public void DestroyComponent(IComponent pComponent) { Remove(pComponent); pComponent.Dispose(); }
    public DesignerTransaction CreateTransaction() { return CreateTransaction(null); }
    public DesignerTransaction CreateTransaction(string pDescription) { return new Transaction(pDescription); }

    public event EventHandler Activated { add { } remove { } }
    public event EventHandler Deactivated { add { } remove { } }
    public event EventHandler LoadComplete { add { } remove { } }
    public event DesignerTransactionCloseEventHandler TransactionClosed { add { } remove { } }
    public event DesignerTransactionCloseEventHandler TransactionClosing { add { } remove { } }
    public event EventHandler TransactionOpened { add { } remove { } }
    public event EventHandler TransactionOpening { add { } remove { } }

    public event ComponentChangingEventHandler ComponentChanging;
    public event ComponentChangedEventHandler ComponentChanged;
    public event ComponentEventHandler ComponentAdded { add { } remove { } }
    public event ComponentEventHandler ComponentAdding { add { } remove { } }
    public event ComponentEventHandler ComponentRemoved { add { } remove { } }
    public event ComponentEventHandler ComponentRemoving { add { } remove { } }
    public event ComponentRenameEventHandler ComponentRename { add { } remove { } }
    public void OnComponentChanging(object pComponent, MemberDescriptor pMember) { ComponentChanging?.Invoke(this, new ComponentChangingEventArgs(pComponent, pMember)); }
    public void OnComponentChanged(object pComponent, MemberDescriptor pMember, object pOldValue, object pNewValue)
    {
      ComponentChanged?.Invoke(this, new ComponentChangedEventArgs(pComponent, pMember, pOldValue, pNewValue));
    }

    public void AddService(Type pType, object pService) { fServices.AddService(pType, pService); }
    public void AddService(Type pType, object pService, bool pPromote) { fServices.AddService(pType, pService, pPromote); }
    public void AddService(Type pType, ServiceCreatorCallback pCallback) { fServices.AddService(pType, pCallback); }
    public void AddService(Type pType, ServiceCreatorCallback pCallback, bool pPromote) { fServices.AddService(pType, pCallback, pPromote); }
    public void RemoveService(Type pType) { fServices.RemoveService(pType); }
    public void RemoveService(Type pType, bool pPromote) { fServices.RemoveService(pType, pPromote); }
    protected override object GetService(Type pType) { return fServices.GetService(pType); }
    object IServiceProvider.GetService(Type pType) { return fServices.GetService(pType); }

    class Transaction : DesignerTransaction
    {
      public Transaction(string pDescription) : base(pDescription ?? "") { }
      protected override void OnCommit() { }
      protected override void OnCancel() { }
    }

    /// <summary>A design-mode site: its services are the host's.</summary>
    class DesignSite : ISite
    {
      readonly DesignerHost fHost;
      public DesignSite(DesignerHost pHost, IComponent pComponent, string pName) { fHost = pHost; Component = pComponent; Name = pName; }
      public IComponent Component { get; private set; }
      public IContainer Container { get { return fHost; } }
      public bool DesignMode { get { return true; } }
      public string Name { get; set; }
      public object GetService(Type pType) { return fHost.fServices.GetService(pType); }
    }
  }

  /// <summary>What the IDE's grid gives a type editor and Mono's does not: Mono's grid context answers OnComponentChanging
  /// with false (so an editor that asks it never opens its dialog) and tells no one of a change. The host hands each
  /// type editor of the chosen control a context that asks the IComponentChangeService instead, as the IDE's does.</summary>
  public class ChangeAwareProvider : TypeDescriptionProvider
  {
    readonly IComponentChangeService fChanges;

    public ChangeAwareProvider(TypeDescriptionProvider pParent, IComponentChangeService pChanges) : base(pParent) { fChanges = pChanges; }

    public override ICustomTypeDescriptor GetTypeDescriptor(Type pType, object pInstance)
    {
      return new Descriptor(base.GetTypeDescriptor(pType, pInstance), fChanges);
    }

    class Descriptor : CustomTypeDescriptor
    {
      readonly IComponentChangeService fChanges;
      public Descriptor(ICustomTypeDescriptor pParent, IComponentChangeService pChanges) : base(pParent) { fChanges = pChanges; }
      public override PropertyDescriptorCollection GetProperties() { return Wrap(base.GetProperties()); }
      public override PropertyDescriptorCollection GetProperties(Attribute[] pAttributes) { return Wrap(base.GetProperties(pAttributes)); }

      PropertyDescriptorCollection Wrap(PropertyDescriptorCollection pProperties)
      {
        var lWrapped = new PropertyDescriptor[pProperties.Count];
        for (int i = 0; i < lWrapped.Length; i++)
          lWrapped[i] = new Property(pProperties[i], fChanges);
        return new PropertyDescriptorCollection(lWrapped);
      }
    }

    class Property : PropertyDescriptor
    {
      readonly PropertyDescriptor fInner;
      readonly IComponentChangeService fChanges;
      public Property(PropertyDescriptor pInner, IComponentChangeService pChanges) : base(pInner) { fInner = pInner; fChanges = pChanges; }
      public override object GetEditor(Type pBaseType)
      {
        object lEditor = fInner.GetEditor(pBaseType);
        return lEditor is UITypeEditor ? new Editor((UITypeEditor)lEditor, fChanges) : lEditor;
      }
      public override TypeConverter Converter { get { return fInner.Converter; } }
      public override Type ComponentType { get { return fInner.ComponentType; } }
      public override bool IsReadOnly { get { return fInner.IsReadOnly; } }
      public override Type PropertyType { get { return fInner.PropertyType; } }
      public override bool CanResetValue(object pComponent) { return fInner.CanResetValue(pComponent); }
      public override object GetValue(object pComponent) { return fInner.GetValue(pComponent); }
      public override void ResetValue(object pComponent) { fInner.ResetValue(pComponent); }
      public override void SetValue(object pComponent, object pValue) { fInner.SetValue(pComponent, pValue); }
      public override bool ShouldSerializeValue(object pComponent) { return fInner.ShouldSerializeValue(pComponent); }
    }

    class Editor : UITypeEditor
    {
      readonly UITypeEditor fInner;
      readonly IComponentChangeService fChanges;
      public Editor(UITypeEditor pInner, IComponentChangeService pChanges) { fInner = pInner; fChanges = pChanges; }
      public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext) { return fInner.GetEditStyle(pContext); }
      public override bool IsDropDownResizable { get { return fInner.IsDropDownResizable; } }
      public override bool GetPaintValueSupported(ITypeDescriptorContext pContext) { return fInner.GetPaintValueSupported(pContext); }
      public override void PaintValue(PaintValueEventArgs pArgs) { fInner.PaintValue(pArgs); }
      public override object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue)
      {
        object lValue = fInner.EditValue(pContext == null ? null : new Context(pContext, fChanges), pProvider, pValue);
        // The IDE's grid stores the result only when it differs from the value handed in; Mono's stores it when it differs
        // from the value the property holds now, which an editor may have set itself: handing that back leaves it alone.
        return pContext != null && Equals(lValue, pValue) ? pContext.PropertyDescriptor.GetValue(pContext.Instance) : lValue;
      }
    }

    class Context : ITypeDescriptorContext
    {
      readonly ITypeDescriptorContext fInner;
      readonly IComponentChangeService fChanges;
      public Context(ITypeDescriptorContext pInner, IComponentChangeService pChanges) { fInner = pInner; fChanges = pChanges; }
      public IContainer Container { get { return fInner.Container; } }
      public object Instance { get { return fInner.Instance; } }
      public PropertyDescriptor PropertyDescriptor { get { return fInner.PropertyDescriptor; } }
      public object GetService(Type pType) { return fInner.GetService(pType); }
      public void OnComponentChanged() { fChanges.OnComponentChanged(Instance, PropertyDescriptor, null, null); }
      public bool OnComponentChanging()
      {
        try
        {
          fChanges.OnComponentChanging(Instance, PropertyDescriptor);
          return true;
        }
        catch (CheckoutException e) when (e == CheckoutException.Canceled)
        {
          return false;
        }
      }
    }
  }

  /// <summary>The window: a PropertyGrid showing the chosen control.</summary>
  public class HostForm : Form
  {
    /// <summary>The grid the IDE would show.</summary>
    public readonly PropertyGrid Grid = new PropertyGrid();
    /// <summary>The designer host the controls are sited in.</summary>
    public readonly DesignerHost Host;
    /// <summary>The page that holds the controls.</summary>
    public readonly Page Page = new Page();
    /// <summary>The control shown in the grid.</summary>
    public readonly WebControl Chosen;

    /// <summary>Puts pChosen, with TextBox1, TextBox2, Label1 and DropDownList1, on a page in the site pSiteFolder and shows it in the grid.</summary>
    public HostForm(string pSiteFolder, WebControl pChosen)
    {
      Text = "DesignHost: " + pChosen.GetType().Name;
      Width = 420;
      Height = 600;
      Host = new DesignerHost(pSiteFolder);
      Page.ID = "Page1";
      Host.Add(Page, Page.ID);
      Chosen = pChosen;
      if (string.IsNullOrEmpty(Chosen.ID))
        Chosen.ID = Chosen.GetType().Name + "1";
      WebControl[] lControls = {
        new System.Web.UI.WebControls.TextBox { ID = "TextBox1" }, new System.Web.UI.WebControls.TextBox { ID = "TextBox2" },
        new System.Web.UI.WebControls.Label { ID = "Label1" }, new System.Web.UI.WebControls.DropDownList { ID = "DropDownList1" }, Chosen };
      foreach (WebControl lControl in lControls)
      {
        Page.Controls.Add(lControl);
        Host.Add(lControl, lControl.ID);
      }
      // In the IDE each control's designer records the web application on Initialize (ADMESettings.SetDesignModeInfo,
      // which the config folder's path comes from); Mono can't construct the designers, so the host makes that call.
      typeof(GarlaNia.DES.ADMESettings).GetMethod("SetDesignModeInfo", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { Chosen });
      TypeDescriptor.AddProvider(new ChangeAwareProvider(TypeDescriptor.GetProvider(Chosen), Host), Chosen);
      Grid.Dock = DockStyle.Fill;
      Controls.Add(Grid);
      Grid.SelectedObject = Chosen;
    }

    /// <summary>Selects the grid row of pProperty and presses its button ("..." or the drop-down arrow), as the user
    /// does: the grid then calls the property's type editor. Returns the property's value afterwards.</summary>
    public object Edit(string pProperty)
    {
      GridItem lItem = Find(Root(Grid.SelectedGridItem), pProperty);
      if (lItem == null)
        throw new ArgumentException("The grid shows no property " + pProperty);
      Grid.SelectedGridItem = lItem;
      UITypeEditor lEditor = (UITypeEditor)lItem.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
      System.Windows.Forms.Control lView = View(Grid);
      string lButton = lEditor != null && lEditor.GetEditStyle((ITypeDescriptorContext)lItem) == UITypeEditorEditStyle.DropDown ? "DropDownButtonClicked" : "DialogButtonClicked";
      lView.GetType().GetMethod(lButton, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(lView, new object[] { lView, EventArgs.Empty });
      return lItem.PropertyDescriptor.GetValue(Chosen);
    }

    /// <summary>The grid's inner view, which holds the value column and its buttons.</summary>
    static System.Windows.Forms.Control View(System.Windows.Forms.Control pParent)
    {
      foreach (System.Windows.Forms.Control lChild in pParent.Controls)
      {
        System.Windows.Forms.Control lView = lChild.GetType().Name == "PropertyGridView" ? lChild : View(lChild);
        if (lView != null)
          return lView;
      }
      return null;
    }

    static GridItem Root(GridItem pItem)
    {
      while (pItem.Parent != null)
        pItem = pItem.Parent;
      return pItem;
    }

    static GridItem Find(GridItem pItem, string pLabel)
    {
      if (pItem.PropertyDescriptor != null && pItem.PropertyDescriptor.Name == pLabel)
        return pItem;
      foreach (GridItem lChild in pItem.GridItems)
      {
        GridItem lFound = Find(lChild, pLabel);
        if (lFound != null)
          return lFound;
      }
      return null;
    }

    /// <summary>Shows the grid for a control of the library named on the command line.</summary>
    [STAThread]
    public static int Main(string[] pArgs)
    {
      if (pArgs.Length < 1 || !Directory.Exists(pArgs[0]))
      {
        Console.Error.WriteLine("usage: mono DesignHost.exe SITE_FOLDER [CONTROL_TYPE]");
        return 2;
      }
      Type lType = typeof(GarlaNia.DES.Globals).Assembly.GetType("GarlaNia.DES." + (pArgs.Length > 1 ? pArgs[1] : "RequiredTextValidator"), true);
      // The IDE shows an error thrown in an editor's dialog and its grid stays open; Mono's default closes every window.
      Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
      Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.Message, "DesignHost", MessageBoxButtons.OK, MessageBoxIcon.Error);
      Application.Run(new HostForm(pArgs[0], (WebControl)Activator.CreateInstance(lType)));
      return 0;
    }
  }
}
