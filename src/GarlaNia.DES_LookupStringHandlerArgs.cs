using System;


namespace GarlaNia.DES {
  /// <summary>
  /// This holds the arguments for the OnLookup event handler.
  /// </summary>
	public class LookupStringHandlerArgs : EventArgs
	{
    protected string fLookupID = "";
    protected string fDefault= "";
    protected StringLookup.StringLookupGroup fGroup= StringLookup.StringLookupGroup.ErrorMessages;
    protected string fStringGroup= "";
    /// <summary>
    /// This initializer runs on every construction, so the culture comes from Globals.Page at that
    /// moment. Creating args needs the page culture to be available.
    /// </summary>
    protected string fCultureName = Globals.Page.CultureInfo.Name;
    protected string fResult= "";
    protected bool fFound= false;

	public LookupStringHandlerArgs(string pLookupID, string pDefault, StringLookup.StringLookupGroup pGroup)
	{
      LookupID = pLookupID;
      Default = pDefault;
      Group= pGroup;
	}
    /// <summary>
    /// We are phasing out using string names in lieu of the Enum, but still want backward compatibility
    /// </summary>
    /// <param name="pLookupID"></param>
    /// <param name="pDefault"></param>
    /// <param name="pStringGroup"></param>
    [Obsolete("Replaced by the constructor that takes a StringLookup.StringLookupGroup parameter instead of a stringgroup.", true)]
    public LookupStringHandlerArgs(string pLookupID, string pDefault, string pStringGroup)
	{
      LookupID = pLookupID;
      Default = pDefault;
      StringGroup= pStringGroup;
	}
    #region Properties


    /// <summary>
    /// Holds the ID for the string to look up.
    /// You fill this in to indicate which string you want to look up.
    /// </summary>
    public string LookupID {
      get { return fLookupID; }
      set { fLookupID = value; }
    }
    /// <summary>
    /// Holds the default value that DES wants to use.
    /// You should use this if you cannot find a string in the lookup.
    /// </summary>
    public string Default {
      get { return fDefault; }
      set { fDefault = value; }
    }

    /// <summary>
    /// Use this to indicate which set of strings you want to look in.
    /// StringGroup is derived from it when StringGroup has not been assigned.
    /// </summary>
    public StringLookup.StringLookupGroup Group {
      get { return fGroup; }
      set { fGroup = value; }
    }

    /// <summary>
    /// The value of Page.CultureInfo.Name (e.g. en-US, fr-FR)
    /// </summary>
    public string CultureName{
      get { return fCultureName;}
      set { fCultureName= value;}
    }

    /// <summary>
    /// The name of the string group, in uppercase.
    /// When not assigned, it is supplied from Group.
    /// </summary>
    public string StringGroup {
      get {
        // supply it if its missing.
        if (fStringGroup.Length == 0) {
          switch(fGroup) {
            case StringLookup.StringLookupGroup.ConfirmMessages :
              fStringGroup= StringLookup.cConfirmMessagesGroupName;
              break;
            case StringLookup.StringLookupGroup.ContextMenus:
              fStringGroup= StringLookup.cContextMenuGroupName;
              break;
            case StringLookup.StringLookupGroup.DateTime:
              fStringGroup= StringLookup.cDateTimeGroupName;
              break;
            case StringLookup.StringLookupGroup.ErrorMessages:
              fStringGroup= StringLookup.cErrorMessageGroupName;
              break;
            case StringLookup.StringLookupGroup.Hints:
              fStringGroup= StringLookup.cHintGroupName;
              break;
            case StringLookup.StringLookupGroup.Labels:
              fStringGroup= StringLookup.cLabelGroupName;
              break;
            case StringLookup.StringLookupGroup.Misc:
              fStringGroup= StringLookup.cMiscGroupName;
              break;
            case StringLookup.StringLookupGroup.PopupViews:
              fStringGroup= StringLookup.cPopupViewGroupName;
              break;
            case StringLookup.StringLookupGroup.TextCounter:
              fStringGroup= StringLookup.cTextCounterGroupName;
              break;
            case StringLookup.StringLookupGroup.ValidationMisc:
              fStringGroup= StringLookup.cValidationMiscGroupName;
              break;
          }
        }
        return fStringGroup;
      }
      set {
        // A null value throws here. Names are stored in uppercase, so "label" matches
        // cLabelGroupName.
        fStringGroup= value.ToUpper();
      }
    }

    public bool Found {
      get { return fFound; }
      set { fFound = value; }
    }

    /// <summary>
    /// The event handler can put its results into this property.
    /// It also sets Found to True.
    /// </summary>
    public string Result {
      get { return fResult; }
      set {
        // Assigning any value, even null, marks the lookup as found. A handler that probes must
        // reset Found itself, as ResourceManagerLookupHandler does.
        fResult = value;
        Found = true;
      }
    }

    #endregion
  }
}
