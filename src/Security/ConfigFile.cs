/*
 * Loads XML rule files from the "Security Config Files" folder under Globals.ConfigFilePath into
 * shared state held by Globals and SlowDownMgr.Current. ReadUpdateFiles collects the matching file
 * names and passes each one to ReadFile in sorted order. ReadFile and ReadIPFile each open one
 * file, walk its top-level section elements and hand the reader to a section method chosen by the
 * element name. Each section method consumes its own item or rule elements and stops on the first
 * other element, leaving the reader there so the caller's loop can dispatch it without reading
 * past it. The class keeps no state of its own, so the order in which files and sections are read
 * decides which adds and removes take effect.
 */
namespace GarlaNia.DES.Security
{
    using System.Collections;
    using System.Collections.Specialized;
    using System;
    using System.IO;
    using System.Xml;
    using System.Text.RegularExpressions;
    using System.Globalization;
    using System.Threading;

    /// <summary>
    /// Manages reading all the files that define how dangerous content is detected.
    /// </summary>
    internal class ConfigFile
    {
        /// <summary>
        /// The name of the folder where these files are stored.
        /// </summary>
        public const string cConfigFileFolderName = "Security Config Files";

        public ConfigFile()
        {
        }


        /// <summary>
        /// Reads all the files based on a file pattern. Usually "*.config".
        /// </summary>
        /// <param name="pSearchFilePattern"></param>
        public void ReadUpdateFiles(string pSearchFilePattern)
        {
        // Only bare file names are stored here; ReadFile rebuilds each full path from the same
        // folder prefix.
        AutoSortArrayList files = new AutoSortArrayList(true);
        // ConfigFilePath is concatenated directly with the folder name, so it must already end
        // with a directory separator for the path to resolve.
        string folder = GarlaNia.DES.Globals.ConfigFilePath + ConfigFile.cConfigFileFolderName + System.IO.Path.DirectorySeparatorChar;
        // Directory.GetFiles throws if the folder does not exist, while a pattern that matches
        // nothing simply leaves no files to read.
        string[] filenames = Directory.GetFiles(folder, pSearchFilePattern);
        foreach (string filename in filenames)
        {
            // strip off any folder parts
            files.Add(System.IO.Path.GetFileName(filename));
        }

        // Guarantees that we read them in alpha order.
        foreach (string file in files)
        {
            // Every file adds to and removes from the same shared collections, so order matters:
            // if "a.config" adds a pattern and "b.config" removes it with action="remove", the
            // pattern ends up absent.
            ReadFile(file);
        }
        }


        /// <summary>
        /// Parses one named file from the security folder and routes each recognized section to its
        /// reader. Any exception raised while walking the nodes, including the DESExceptions thrown
        /// by the section readers, is rewrapped with the file path, line and position. Failures
        /// from constructing the reader or from MoveToContent happen outside that inner try and
        /// propagate unchanged.
        /// </summary>
        public void ReadFile(string pFileName)
        {
            System.Globalization.CultureInfo savedCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // The thread culture is switched to invariant for the whole read and restored in
                // the outer finally even on failure, so ToLower and Convert.ToInt32 behave the
                // same on every machine; under a Turkish culture, for example,
                // "LEVELRULES".ToLower() would produce a dotless i and miss its case label.
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                XmlTextReader xr = null;
                string filename = GarlaNia.DES.Globals.ConfigFilePath + ConfigFile.cConfigFileFolderName + System.IO.Path.DirectorySeparatorChar + pFileName;
                // The missing-file check runs before any reader is created, so this path needs no
                // Close.
                if (!File.Exists(filename))
                    throw new DESException("The file [" + pFileName +
                        "] was not found in " + GarlaNia.DES.Globals.ConfigFilePath +
                        "Security Config Files. See the Installation Guide for installing the Security Config Files folder.");
                // hasStarted marks that the reader already sits on a node that must be examined
                // again instead of read past. Section readers return positioned on the first
                // element that is not theirs, usually the next section's start tag; without this
                // flag the loop's Read would skip that whole section.
                bool hasStarted = false;
                try
                {
                    xr = new XmlTextReader(filename);
                    // With no resolver, external DTDs and entities referenced by the file are not
                    // fetched.
                    xr.XmlResolver = null;
                    // Whitespace-only nodes are dropped, so in the section readers a Read after an
                    // item's start tag lands directly on its text rather than on indentation.
                    xr.WhitespaceHandling = WhitespaceHandling.None;
                    // MoveToContent skips the declaration and comments to the root element; the
                    // loop's first Read then steps inside it, so the root's own name is never
                    // matched against the section names.
                    xr.MoveToContent();

                    try
                    {
                        while (hasStarted || xr.Read())
                        {
                            hasStarted = false;
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                // Set before the switch so that, after a section reader returns,
                                // the node it stopped on is dispatched next; the default branch
                                // clears it so unknown elements are read past.
                                hasStarted = true;
                                // Element names are compared in lowercase, so <IllegalTags> and
                                // <illegaltags> select the same section; attribute names, by
                                // contrast, are matched exactly by GetAttribute.
                                switch (xr.LocalName.ToLower())
                                {
                                    case "illegaltags":
                                        ReadStringCollection(xr, Globals.IllegalTags, "illegaltags");
                                        break;
                                    case "illegalattributes":
                                        ReadStringCollection(xr, Globals.IllegalAttributes, "illegalattributes");
                                        break;
                                    case "illegalattributecontents":
                                        ReadStringCollection(xr, Globals.IllegalAttributeContents, "illegalattributecontents");
                                        break;
                                    case "illegalsqlelements":
                                        ReadStringCollection(xr, Globals.IllegalSQLElements, "illegalsqlelements");
                                        break;
                                    case "initialsqlkeywords":
                                        ReadStringCollection(xr, Globals.InitialSQLKeywords, "initialsqlkeywords");
                                        break;
                                    case "dangeroussqlkeywords":
                                        ReadStringCollection(xr, Globals.DangerousSQLKeywords, "dangeroussqlkeywords");
                                        break;
                                    case "databaseelementnames":
                                        ReadStringCollection(xr, Globals.DatabaseElementNames, "databaseelementnames");
                                        break;
                                    case "sqlfunctions":
                                        ReadStringCollection(xr, Globals.SQLFunctions, "sqlfunctions");
                                        break;
                                    // These last sections are not plain string lists, so their
                                    // readers parse attributes and call into Globals instead of
                                    // filling a StringCollection.
                                    case "weightedkeywords":
                                        ReadWeightedKeywords(xr);
                                        break;
                                    case "customscriptexpressions":
                                        ReadCustomScriptExpressions(xr);
                                        break;
                                    case "customsqlexpressions":
                                        ReadCustomSQLExpressions(xr);
                                        break;
                                    case "levelrules":
                                        ReadLevelRules(xr);
                                        break;
                                    default:
                                        hasStarted = false;
                                        break;
                                }
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        // Note: Intercepts .NET's error messages about reading the XML and provides a meaningful 
                        // message.
                        throw new DESException("Error reading " + filename +
                            " at line " + xr.LineNumber.ToString() + ", position " + xr.LinePosition.ToString() + ". " +
                            e.Message);
                    }
                }
                finally
                {
                    // Close runs even when the walk throws, releasing the file before the wrapped
                    // exception leaves.
                    if (xr != null)
                        xr.Close();
                }
               
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = savedCulture;

            }
    } // end Sub


        /// <summary>
        /// Assumes a list of items.
        /// 
        /// Read the XML and process the XML for the current section. 
        /// Exit when we reach the end of the list or unexpected tag, leaving the Reader in that state.
        /// <item action="add" regex="false">item goes here</item>
        /// </summary>
        /// <param name="xr"></param>
        protected void ReadStringCollection(XmlTextReader pReader, StringCollection pList, string pSectionName)
        {
        // After an item is read, the loop looks again at the node the inner Read reached instead
        // of reading straight past it.
        bool hasStarted = false;
        while (hasStarted || pReader.Read())
        {
            hasStarted = false;
            if (pReader.NodeType == XmlNodeType.Element)
            {
                // Any element other than item ends the section, and the reader is left on it for
                // ReadFile to dispatch; end tags are not elements, so the section's own closing
                // tag is passed over.
                if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "item") == 0)
                {
                    // Attributes must be read while the reader is still on the start tag; once the
                    // Read below moves to the text node, GetAttribute no longer sees them.
                    int action = GetActionAttribute(pReader);
                    bool regex = GetRegexAttribute(pReader);

                    // Go to the text element
                    pReader.Read();

                    // The value of the first node after the start tag is used, trimmed; an empty
                    // item or one holding only whitespace reaches the end tag, whose value is
                    // empty, and fails the check below.
                    string pattern = pReader.Value.Trim();
                    if (pattern.Length == 0)
                        throw new DESException("The section <" + pSectionName + "> has an entry that is missing text between the start and end tags: <add>[text here]</add>");
                    // Items with action none still need text, because the check above runs first;
                    // they are then ignored.
                    if (action > 0)
                    {
                        if (!regex)
                        {
                            // Literal entries are escaped so regex metacharacters match
                            // themselves: "a.b" becomes "a\.b". Regex.Escape also prefixes spaces
                            // with a backslash, so "drop table" becomes "drop\ table" and the
                            // Replace turns it back into "drop table".
                            pattern = Regex.Escape(pattern);
                            pattern = pattern.Replace("\\ ", " "); // have to readd spaces after Regex Escape removed it
                        }
                        // A remove only matches an entry stored in exactly the same form, so it
                        // must use the same text and regex setting as the original add.
                        // StringCollection.Remove drops just the first match and leaves the list
                        // unchanged if there is none, while Add keeps duplicates.
                        if ( action == 1 )
                            // add
                            pList.Add(pattern);
                        else
                            // remove
                            pList.Remove(pattern);
                    }
                    hasStarted = true;
                }
                else
                {
                    break;
                }
            }
        }
        }


        /// <summary>
        /// Reads the action= attribute and translates it into an integer value. 
        /// Returns 1 meaning add (the default if attribute not there)
        /// Returns 2 meaning remove
        /// returns 0 meaning none (no action)
        /// </summary>
        /// <param name="xr"></param>
        /// <returns></returns>
        protected int GetActionAttribute(XmlTextReader pReader)
        {
        // The attribute name must be lowercase, while the value is compared case-insensitively;
        // any unrecognized value, such as "delete", is treated like none, so the item is skipped
        // rather than rejected.
        string val = pReader.GetAttribute("action");
        if ( val == null )
            return 1;
        switch (val.ToLower())
        {
            case "add":
                return 1;
            case "remove":
                return 2;
            case "none":
                return 0;
            default:
                return 0;
        } ;
        }

        /// <summary>
        /// A missing attribute means false, and only the text "true" in any case enables regex, so
        /// "yes" or "1" leave the pattern escaped as a literal.
        /// </summary>
        protected bool GetRegexAttribute(XmlTextReader pReader)
        {
        string val = pReader.GetAttribute("regex");
        if (val == null)
            return false;
        return val.ToLower() == "true";
        }


        /// <summary>
        /// Read the weighted keywords.
        /// </summary>
        /// <param name="pReader"></param>
        protected void ReadWeightedKeywords(XmlTextReader pReader)
        {
        // Items here carry only attributes, so a plain Read loop is enough; like the other readers
        // it stops on the first non-item element and leaves the reader there.
        while (pReader.Read())
        {
            if (pReader.NodeType == XmlNodeType.Element)
            {
                if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "item") == 0)
                {
                    int action = GetActionAttribute(pReader);
                    // Items with action none or an unknown action are skipped before any
                    // validation, so their attributes may be missing or invalid.
                    if (action > 0)
                    {
                        string initial = pReader.GetAttribute("initial");
                        if (initial == null)
                            throw new DESException("An element of the <weightedkeywords> section is missing the 'initial=' attribute. (The attribute name must be lowercase.)");
                        if (initial.Trim().Length == 0)
                            throw new DESException("An element of the <weightedkeywords> section has a blank value for its 'initial=' attribute.");

                        string supporting = pReader.GetAttribute("supporting");
                        if (supporting == null)
                            throw new DESException("An element of the <weightedkeywords> section is missing the 'supporting=' attribute. (The attribute name must be lowercase.)");
                        if (supporting.Trim().Length == 0)
                            throw new DESException("An element of the <weightedkeywords> section has a blank value for its 'supporting=' attribute.");

                        string weightStr = pReader.GetAttribute("weight");
                        if (weightStr == null)
                            throw new DESException("An element of the <weightedkeywords> section is missing the 'weight=' attribute. (The attribute name must be lowercase.)");

                        int weight = 0;
                        try
                        {
                            // Convert.ToInt32 rejects text such as "2.5" or "abc" and values
                            // beyond the Int32 range; the error repeats all three attribute values
                            // so the entry can be found.
                            weight = Convert.ToInt32(weightStr);
                        }
                        catch (System.Exception)
                        {
                            throw new DESException("The <weightedkeywords> section has an error. The weight= attribute cannot be converted into an integer. (initial=" + initial + " supporting=" + supporting + " weight=" + weightStr + ")");
                        }
                        // The weight must be at least 1 even for removals, although
                        // DeleteWeightedKeyword is passed only initial and supporting.
                        if (weight < 1)
                            throw new DESException("The <weightedkeywords> section has an error. The weight= attribute cannot be less than 1. (initial=" + initial + " supporting=" + supporting + " weight=" + weightStr + ")");
                        if (action == 1)
                            Globals.DefineWeightedKeyword(initial, supporting, weight);
                        else
                            Globals.DeleteWeightedKeyword(initial, supporting);
                    }
                }
                else
                    break;
            }
        }
        }

        /// <summary>
        /// Read the list of custom script expressions
        /// </summary>
        /// <param name="pReader"></param>
        protected void ReadCustomScriptExpressions(XmlTextReader pReader)
        {
        // This section has no action attribute: each item is passed to CustomScriptExpression, and
        // this reader offers no way to remove one.
        bool hasStarted = false;
        while (hasStarted || pReader.Read())
        {
            hasStarted = false;
            if (pReader.NodeType == XmlNodeType.Element)
            {
                if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "item") == 0)
                {
                    string errorMessage = pReader.GetAttribute("message");
                    if (errorMessage == null)
                        throw new DESException("An element of the <customscriptexpressions> section is missing the 'message=' attribute. (The attribute name must be lowercase.)");
                    if (errorMessage.Trim().Length == 0)
                        throw new DESException("An element of the <customscriptexpressions> section has a blank value for its 'message=' attribute.");

                    // severeerror defaults to true when missing or blank; any present value other
                    // than "true" makes it false.
                    bool severeError = GetBooleanAttribute(pReader, "severeerror", true);

                    // errorcode defaults to 0 and 0 is allowed; a negative or non-integer value
                    // throws.
                    int errorCode = GetIntAttribute(pReader, "errorcode", 0, true);

                    // Attributes are read first because this Read moves off the start tag onto its
                    // text; the text is passed on unescaped, unlike list items without
                    // regex="true".
                    pReader.Read();
                    string pattern = pReader.Value.Trim();
                    if (pattern.Length == 0)
                        throw new DESException("The section <customscriptexpressions> has an entry that is missing text between the start and end tags: <add>[text here]</add>");
                    Globals.CustomScriptExpression(pattern, errorMessage, errorCode, severeError);
                    hasStarted = true;
                }
                else
                    break;
            }
        }
        }

        /// <summary>
        /// Read the list of custom sql expressions
        /// </summary>
        /// <param name="pReader"></param>
        protected void ReadCustomSQLExpressions(XmlTextReader pReader)
        {
        bool hasStarted = false;
        while (hasStarted || pReader.Read())
        {
            hasStarted = false;
            if (pReader.NodeType == XmlNodeType.Element)
            {
                if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "item") == 0)
                {
                    string errorMessage = pReader.GetAttribute("message");
                    if (errorMessage == null)
                        throw new DESException("An element of the <customsqlexpressions> section is missing the 'message=' attribute. (The attribute name must be lowercase.)");
                    if (errorMessage.Trim().Length == 0)
                        throw new DESException("An element of the <customsqlexpressions> section has a blank value for its 'message=' attribute.");

                    bool severeError = GetBooleanAttribute(pReader, "severeerror", true);

                    int errorCode = GetIntAttribute(pReader, "errorcode", 0, true);

                    // requireleadquote and startafterleadquote default to false, unlike
                    // severeerror, which defaults to true.
                    bool requireLeadQuote = GetBooleanAttribute(pReader, "requireleadquote", false);

                    bool startAfterLeadQuote = GetBooleanAttribute(pReader, "startafterleadquote", false);

                    string detectLevel = pReader.GetAttribute("level");
                    if (detectLevel == null)
                        throw new DESException("An element of the <customsqlexpressions> section is missing the 'level=' attribute. (The attribute name must be lowercase.)");
                    // Low is only the initial value: every case in the switch either assigns a
                    // level or throws, so the attribute is effectively required to be one of the
                    // five names, in any case.
                    SQLDetectionLevel level = SQLDetectionLevel.Low;
                    switch (detectLevel.ToLower())
                    {
                        case "low":
                            level = SQLDetectionLevel.Low;
                            break;
                        case "mediumlow":
                            level = SQLDetectionLevel.MediumLow;
                            break;
                        case "medium":
                            level = SQLDetectionLevel.Medium;
                            break;
                        case "mediumhigh":
                            level = SQLDetectionLevel.MediumHigh;
                            break;
                        case "high":
                            level = SQLDetectionLevel.High;
                            break;
                        default:
                            throw new DESException("An element of the <customsqlexpressions> section has an illegal value for its 'level=' attribute. Values must be low, mediumlow, medium, mediumhigh, or high.");
                    } ;

                    // As with script expressions, the pattern is the raw trimmed text after the
                    // start tag, with no escaping.
                    pReader.Read();
                    string pattern = pReader.Value.Trim();
                    if (pattern.Length == 0)
                        throw new DESException("The section <customsqlexpressions> has an entry that is missing text between the start and end tags: <add>[text here]</add>");
                    Globals.CustomSQLExpression(pattern, errorMessage, errorCode, severeError, requireLeadQuote, startAfterLeadQuote, level);
                    hasStarted = true;
                }
                else
                    break;
            }
        }
        }


        /// <summary>
        /// Process the XML containing the LevelRule values.
        /// </summary>
        /// <param name="xr"></param>
        protected void ReadLevelRules(XmlTextReader pReader)
        {
        // The elements here are named rule, not item; any other element ends the section.
        while (pReader.Read())
        {
            if (pReader.NodeType == XmlNodeType.Element)
            {
                if ( CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "rule") == 0)
                {
                    string levelName = pReader.GetAttribute("level");
                    if ( levelName == null || levelName.Trim().Length == 0 )
                        throw new DESException("An element in the <levelrules> section is missing the 'level=' attribute. (The attribute name must be lowercase.)");

                    DetectionLevelRules rule = null;

                    // Only the three middle levels can be tuned here; "low", "high" or any other
                    // name throws.
                    switch (levelName.ToLower())
                    {
                        case "mediumlow":
                            rule = Globals.GetDetectionLevelRules(SQLDetectionLevel.MediumLow);
                            break;
                        case "medium":
                            rule = Globals.GetDetectionLevelRules(SQLDetectionLevel.Medium);
                            break;
                        case "mediumhigh":
                            rule = Globals.GetDetectionLevelRules(SQLDetectionLevel.MediumHigh);
                            break;
                        default:
                            throw new DESException("The <levelrules> section has an element with an unknown level name: " + levelName + ".");
                    } ;

                    // Each property is passed its current value as the default, so a missing or
                    // blank attribute leaves it unchanged and a later rule element or file changes
                    // only the attributes it names. The first three must be above zero; the rest
                    // allow zero.
                    rule.TotalWeightTolerance = GetIntAttribute(pReader, "totalweighttolerance", rule.TotalWeightTolerance, false);
                    rule.CombinedWeightTolerance = GetIntAttribute(pReader, "combinedweighttolerance", rule.CombinedWeightTolerance, false);
                    rule.DatabaseElementWeight = GetIntAttribute(pReader, "databaseelementweight", rule.DatabaseElementWeight, false);
                    rule.MinDatabaseElements = GetIntAttribute(pReader, "mindatabaseelements", rule.MinDatabaseElements, true);
                    rule.SQLFunctionWeight = GetIntAttribute(pReader, "sqlfunctionweight", rule.SQLFunctionWeight, true);
                    rule.MinElementsFound = GetIntAttribute(pReader, "minelementsfound", rule.MinElementsFound, true);
                    rule.LimitSearchLength = GetIntAttribute(pReader, "limitsearchlength", rule.LimitSearchLength, true);
                    string val;
                    // These two flags are read directly rather than through GetBooleanAttribute:
                    // when present, any value other than "true", even a blank one, sets the flag
                    // to false, whereas GetBooleanAttribute would keep the default on blank.
                    val = pReader.GetAttribute("requireleadquote");
                    if (val != null)
                    {
                        rule.RequireLeadQuote = val.ToLower() == "true";
                    }
                    val = pReader.GetAttribute("allowsqlcomment");
                    if (val != null)
                    {
                        rule.AllowSQLComment = val.ToLower() == "true";
                    }
                }
                else 
                    break;
            }
        }
        } // end sub

        /// <summary>
        /// Reads an integer attribute value and verifies it.
        /// WARNING: Assumes that the first thing encountered in the function is the <item> element.
        /// </summary>
        /// <param name="xr"></param>
        /// <param name="pAttributeName"></param>
        /// <param name="pDefault">Value to return if the attribute was not found.</param>
        /// <returns></returns>
        protected int GetIntAttribute(XmlTextReader pReader, string pAttributeName, int pDefault, bool pZeroAllowed)
        {
        // A missing or whitespace-only attribute returns pDefault without any check, so the
        // default itself may be zero. Otherwise the value must parse as an Int32: with
        // pZeroAllowed false, "0" fails the first check; with it true, "0" passes and "-3" fails
        // the second.
        string val = pReader.GetAttribute(pAttributeName);
        int iVal;
        if ( val != null && val.Trim().Length > 0)
        {
            try
            {
                iVal = Convert.ToInt32(val);
                if (iVal <= 0 && !pZeroAllowed)
                    throw new DESException("The <levelrules> section has an illegal value in the '" + pAttributeName + " attribute: " + val + ". The value must be above zero.");
                if (iVal < 0)
                    throw new DESException("The <levelrules> section has an illegal value in the '" + pAttributeName + " attribute: " + val + ". The value must be 0 or higher.");
            }
            catch (DESException)
            {
                // Rethrowing here stops the general catch below from replacing the range message
                // with the integer message.
                throw;
            }
            catch (System.Exception)
            {

                // A FormatException for text like "abc" and an OverflowException for "99999999999"
                // both end up here.
                throw new DESException("The <levelrules> section has an illegal value in the '" + pAttributeName + " attribute: " + val + ". The value must be an integer.");
            }
        }
        else
        {
            return pDefault;
        }
        return iVal;
        }

        protected bool GetBooleanAttribute(XmlTextReader pReader, string pAttributeName, bool pDefault)
        {
        // Missing or blank returns pDefault; any other value is true only if it reads "true" in
        // any case, so "yes" gives false.
        string val = pReader.GetAttribute(pAttributeName);
        if (val != null && val.Trim().Length > 0)
        {
            return val.ToLower() == "true";
        }
        return pDefault;
        }


        /// <summary>
        /// Reads the IP_Config file and applies it to the Globals IP manager class.
        /// </summary>
        public void ReadIPFile()
        {
            // Follows the same pattern as ReadFile, with the culture switch, error wrapping and
            // hasStarted handoff, but for the single fixed file IP.config and its slow-down and IP
            // list sections.
            System.Globalization.CultureInfo savedCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                XmlTextReader xr = null;
                string filename = GarlaNia.DES.Globals.ConfigFilePath + ConfigFile.cConfigFileFolderName + System.IO.Path.DirectorySeparatorChar + "IP.config";
                if (!File.Exists(filename))
                    throw new DESException("The file [IP.Config] was not found in " + GarlaNia.DES.Globals.ConfigFilePath +
                        "Security Config Files. See the Installation Guide for installing the Security Config Files folder.");
                bool hasStarted = false;
                try
                {
                    xr = new XmlTextReader(filename);
                    xr.XmlResolver = null;
                    xr.WhitespaceHandling = WhitespaceHandling.None;
                    xr.MoveToContent();

                    try
                    {
                        while (hasStarted || xr.Read())
                        {
                            hasStarted = false;
                            if (xr.NodeType == XmlNodeType.Element)
                            {
                                hasStarted = true;
                                switch (xr.LocalName.ToLower())
                                {
                                    // ReadSlowDownMgr reads attributes and then moves one node
                                    // further, so hasStarted makes the loop examine that node
                                    // rather than skip it.
                                    case "slowdownmgr":
                                        ReadSlowDownMgr(xr);
                                        break;
                                    case "slowdownrules":
                                        ReadSlowDownRules(xr);
                                        break;
                                    case "goodproxyserverips":
                                        ReadIPAddresses(xr, Globals.GoodProxyServerIPs, "goodproxyserverips");
                                        break;
                                    case "badproxyserverips":
                                        ReadIPAddresses(xr, Globals.BadProxyServerIPs, "badproxyserverips");
                                        break;
                                    case "quickblockips":
                                        ReadIPAddresses(xr, Globals.QuickBlockIPs, "quickblockips");
                                        break;
                                    default:
                                        hasStarted = false;
                                        break;
                                }
                            }
                        }
                    }
                    catch (System.Exception e)
                    {
                        // Note: Intercepts .NET's error messages about reading the XML and provides a meaningful 
                        // message.
                        throw new DESException("Error reading " + filename +
                            " at line " + xr.LineNumber.ToString() + ", position " + xr.LinePosition.ToString() + ". " +
                            e.Message);
                    }
                }
                finally
                {
                    if (xr != null)
                        xr.Close();
                }

            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = savedCulture;

            }
        } // end Sub

        /// <summary>
        /// Read the slowdownmgr attributes to set the properties.
        /// This function does not loop through reading other elements.
        /// </summary>
        /// <param name="pReader"></param>
        protected void ReadSlowDownMgr(XmlTextReader pReader)
        {
            // Every property is assigned on each call: a missing or blank attribute resets it to
            // the default shown here, not to its previous value, so a <slowdownmgr> section fully
            // determines these settings. Only quickblockafter may be zero.
            SlowDownMgr slowDownMgr = SlowDownMgr.Current;
            slowDownMgr.DetectRandomProxyIPLimit = GetIntAttribute(pReader, "detectrandomproxyiplimit", 3, false);
            slowDownMgr.DetectRandomProxyTimeLimit = GetIntAttribute(pReader, "detectrandomproxytimelimit", 600, false);
            slowDownMgr.QuickBlockAfter = GetIntAttribute(pReader, "quickblockafter", 0, true);
            slowDownMgr.ResetAttackCountAfter = GetIntAttribute(pReader, "resetattackcountafter", 86400, false);
            slowDownMgr.SlowDownIPLimit = GetIntAttribute(pReader, "slowdowniplimit", 1000, false);
            slowDownMgr.SlowDownIPDeleteCount = GetIntAttribute(pReader, "slowdownipdeletecount", 50, false);
            // For <slowdownmgr ...></slowdownmgr> this lands on the end tag; for a self-closing
            // element it lands on whatever follows, possibly the next section's start tag.
            pReader.Read(); // go to the end tag
        }

        /// <summary>
        /// Read the SlowDown Rules
        /// </summary>
        /// <param name="pReader"></param>
        protected void ReadSlowDownRules(XmlTextReader pReader)
        {
            // Each item defines one rule through DefineSlowDownRule; the section ends at the first
            // non-item element.
            while (pReader.Read())
            {
                if (pReader.NodeType == XmlNodeType.Element)
                {
                    if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "item") == 0)
                    {
                        string group = pReader.GetAttribute("group");
                        if (group == null)
                            group = ""; // allows user to define a specific group rule to say this default counts toward its limits.

                        // The default of 0 only serves to detect absence: a missing, blank or "0"
                        // value throws here, and GetIntAttribute already rejects negatives, so the
                        // accepted range is 1 and up.
                        int attacksToStart = GetIntAttribute( pReader, "attackstostart", 0, true );
                        if ( attacksToStart == 0 )
                            throw new DESException("An element in <slowdownrules> has an invalid attackstostart= attribute. It is required and must be 0 or higher.");

                        // timelimit follows the same rule as attackstostart and must be 1 or more.
                        int timeLimit = GetIntAttribute(pReader, "timelimit", 0, true);
                        if ( timeLimit == 0 )
                            throw new DESException("An element in <slowdownrules> has an invalid timelimit= attribute. It is required and must be 0 or higher.");

                        // redirecturl must be non-blank; it is passed on as written, neither
                        // trimmed nor checked for form.
                        string url = pReader.GetAttribute("redirecturl");
                        if ( url == null || url.Trim().Length == 0 )
                            throw new DESException("An element in <slowdownrules> has an invalid redirecturl= attribute. It is required and must reflect a URL to a page.");

                        // logfirstattack defaults to false when missing or blank.
                        bool logFirstAttack = GetBooleanAttribute(pReader, "logfirstattack", false);
                        GarlaNia.DES.Security.SlowDownMgr.Current.DefineSlowDownRule(group, url, attacksToStart, timeLimit, logFirstAttack);
                    }
                    else
                        break;
                }
            }


           
        }
        /// <summary>
        /// Read a list of IP Addresses
        /// </summary>
        /// <param name="pReader"></param>
        /// <param name="pList"></param>
        protected void ReadIPAddresses(XmlTextReader pReader, StringCollection pList, string pSectionName)
        {
            // Only additions are possible: each item appends its ip value untrimmed and unchecked
            // beyond the blank test, and StringCollection keeps duplicates, so reading the file
            // again appends the same addresses again.
            while (pReader.Read())
            {
                if (pReader.NodeType == XmlNodeType.Element)
                {
                    if (CaseInsensitiveComparer.Default.Compare(pReader.LocalName, "item") == 0)
                    {
                        string ip = pReader.GetAttribute("ip");
                        if (ip == null || ip.Trim().Length == 0)
                            throw new DESException("An element in <" + pSectionName + "> has an invalid ip= attribute. It is required.");
                        pList.Add(ip);
                    }
                    else
                        break;
                }
            }
        }
    }
}
