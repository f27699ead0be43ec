using System;
using System.Diagnostics;
using System.Web;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;

namespace GarlaNia.DES.Security
{
    /// <summary>
    /// Holds public properties, events and methods that are global to the Input Security system.
    /// </summary>
    public class Globals
    {
        /// <summary>
        /// Limited SQL flow-control words used by FindSpecialDetectionSQLInjection
        /// </summary>
        protected const string cFlowSQLKeywords = "if|else|while|begin|end|case";
        /// <summary>
        /// Separators made up of spaces and new-lines
        /// </summary>
        protected const string cSpaceNewLineSeparator = "\\s+";
        /// <summary>
        /// Spaces Character set.
        /// </summary>
        protected const string cSpacesCharset = "[ \\t\\u00A0\\u2028\\u2029]";
        /// <summary>
        /// NewLine charset
        /// </summary>
        protected const string cNewLineCharset = "[\\f\\n\\r]";
        /// <summary>
        /// Finds a the space after the comment prefix, everything to and including the line break. 
        /// Must be grouped for End-line Comments to work.
        /// </summary>
        protected const string cEndlineComments = "\\s*\\-\\-" + cSpacesCharset + "*" + cNewLineCharset + "\\s*";
        /// <summary>
        /// Separators made up of spaces and new-lines, including SQL Server Endline-comments.
        /// Must be put in () for End-Line Comments to work.
        /// </summary>
        public const string cSeparators = "(" + cSpaceNewLineSeparator + "|" + cEndlineComments + ")";
        /// <summary>
        /// Used to determine the end of a statement group (or command). It is:
        /// New-line -, or any number of -, or ;. No new line is placed in front of the minus or semicolon.
        /// it is followed by Separators.
        /// Also, blank lines, even with white space, stop the statement.
        /// </summary>
        protected const string cStatementTerminator = "(\\-\\-|;|" + cNewLineCharset + "+)";

        //********************************************************************************************
        // Core Methods and Properties
        //********************************************************************************************
        /// <summary>
        /// Used to indicate we need to initialize the global features of Input Security. 
        /// Only called once per Application. Before you can use any of the global settings on this class, 
        /// you must call Globals.Prepare.
        /// IS activates this value when it runs Global.asax's  SetupInputSecurity method.
        /// </summary>
        /// <remarks>
        /// IS activates this value when it runs the respective Setup method, done either from SetupInputSecurity, Application_Start, AcquireRequestState or PostRequestAcquired event in Global.asax.
        /// </remarks>
        public static bool Initialized
        {
            get
            {
                return fInitialized;
            }
            set
            {
                // Setting this back to false makes the next CheckInitialized clear the lists and
                // rerun setup. The prepared Regex objects are not rebuilt.
                fInitialized = value;
            }
        }//Initialized

        /// <summary>
        /// Holds list of illegal HTML tags
        /// </summary>
        public static StringCollection IllegalTags
        {
            get
            {
                if (fIllegalTags == null)
                {
                    fIllegalTags = new StringCollection();
                    // Defaults are added only when the list is first created before any config
                    // file is used. Otherwise it starts empty. Entries must match the whole tag
                    // name.
                    if (!fSettingsFromFile)
                    {
                        fIllegalTags.Add("script");
                        fIllegalTags.Add("applet");
                        fIllegalTags.Add("object");
                        fIllegalTags.Add("embed");
                        fIllegalTags.Add("frame");
                        fIllegalTags.Add("iframe");
                        fIllegalTags.Add("frameset");
                        fIllegalTags.Add("html");
                        fIllegalTags.Add("style");
                        fIllegalTags.Add("meta");
                        fIllegalTags.Add("layer");
                        fIllegalTags.Add("ilayer");
                    }
                }
                return fIllegalTags;
            }
        }//IllegalTags
        /// <summary>
        /// Holds the text to search for in an HTML tag. It is not case sensitive, but must be surrounded by
        /// <![CDATA[<, >, white space, or the quote mark (either double or single) before and after]]>.
        /// </summary>
        public static StringCollection IllegalAttributes
        {
            get
            {
                if (fIllegalAttributes == null)
                {
                    fIllegalAttributes = new StringCollection();
                    if (!fSettingsFromFile)
                    {
                        // This regex entry matches "on" followed by word characters, such as
                        // onclick. Prepare also requires "=" right after the name.
                        fIllegalAttributes.Add("on\\w+");
                    }
                }
                return fIllegalAttributes;
            }
        }//IllegalAttributes
        /// <summary>
        /// Holds the text to search for in an HTML attribute's contents. It is not case sensitive.
        /// </summary>
        public static StringCollection IllegalAttributeContents
        {
            get
            {
                if (fIllegalAttributeContents == null)
                {
                    fIllegalAttributeContents = new StringCollection();
                    if (!fSettingsFromFile)
                    {
                        // These are regex entries: "\\." makes the dot literal, so ".cookie"
                        // matches and "xcookie" does not.
                        fIllegalAttributeContents.Add("javascript:");
                        fIllegalAttributeContents.Add("vbscript:");
                        fIllegalAttributeContents.Add("jscript:");
                        fIllegalAttributeContents.Add("\\.cookie");
                        fIllegalAttributeContents.Add("\\.domain");
                        fIllegalAttributeContents.Add("\\.protocol");
                        fIllegalAttributeContents.Add("\\.applets");
                        fIllegalAttributeContents.Add("\\.embeds");
                        fIllegalAttributeContents.Add("\\.scripts");
                        fIllegalAttributeContents.Add("\\.create");
                        fIllegalAttributeContents.Add("\\.write");
                        fIllegalAttributeContents.Add("\\.location");
                        fIllegalAttributeContents.Add("\\.innerHTML");
                        fIllegalAttributeContents.Add("text/javascript");
                        fIllegalAttributeContents.Add("text/vbs");
                        fIllegalAttributeContents.Add("text/jscript");
                        fIllegalAttributeContents.Add("text/ecmascript");
                        fIllegalAttributeContents.Add("text/xml");
                    }
                }
                return fIllegalAttributeContents;
            }
        }//IllegalAttributeContents
        /// <summary>
        /// Defines custom tests to run for script injection. 
        /// </summary>
        /// <param name="pExpression">.NET Regular Expression.</param>
        /// <param name="pErrorMessage">.NET Error message to report if the test is found in the text.</param>
        /// <param name="pErrorCode">Error code to return. 
        /// It must be a number greater than 900 and less than 999, or 1900 and greater than 1999.
        /// Use 900 series for SQL Injection and the 1900 series for script injection.
        /// This way, in the big switch statement, you can identify which series
        /// it belongs to. (This one uses the 1900 series)
        /// If you don't specify a code, it uses 1900, or 1901 when pErrorMessage is blank.
        /// </param>
        /// <param name="pSevereError">If true, then this is identified as a severe enough error to block user input with a squiggle.
        /// Possibly send an email. Throw an exception even if the UI features are disabled.</param>
        public static void CustomScriptExpression(string pExpression, string pErrorMessage, int pErrorCode, bool pSevereError)
        {
            // Expressions run in the order added and the first match returns. CheckInitialized
            // does not clear them.
            if (fCustomScriptExpressions == null)
            {
                fCustomScriptExpressions = new ArrayList();
            }
            fCustomScriptExpressions.Add(
                new CustomExpression(pExpression, pErrorMessage, pErrorCode, pSevereError));
        }//method: CustomScriptExpression
        /// <summary>
        /// Defines a custom test, written as a .NET Regular Expression, to run against text. 
        /// If the expression matches, an Attack will be staged with the error message and numeric code you 
        /// provide to FindSQLInjection's result.
        /// </summary>
        /// <param name="pExpression">A .NET Regular Expression</param>
        /// <param name="pErrorMessage">Text to return as the Error Message if the Regular Expression match succeeds.</param>
        /// <param name="pErrorCode">Error code to return. 
        /// It must be a number greater than 900 and less than 999, or 1900 and greater than 1999.
        /// Use 900 series for SQL Injection and the 1900 series for script injection.
        /// This way, in the big switch statement, you can identify which series
        /// it belongs to. (This one uses the 900 series)
        /// If you don't specify a code, it uses 900, or 901 when pErrorMessage is blank.
        /// </param>
        /// <param name="pSevereError">If true, then this is identified as a severe error 
        /// to stop user input with a squiggle.
        /// Possibly send an email. Throw an exception even if the UI features are disabled.</param>
        /// <param name="pRequireLeadQuote">If true, the rule is only tested against strings that have the lead-quote.
        /// If false, it can be tested against strings that do not have the lead-quote.</param>
        /// <param name="pStartAfterLeadQuote">If true, the rule starts looking for a test after the lead-quote.
        /// If false and pRequireLeadQuote is true, then it will be treated like pRequireLeadQuote=false.</param>
        /// <param name="pMinimumLevel">If the Input Security SQL Detection Level property is set below this value,
        /// this custom expression rule is ignored. (High) </param>
        public static void CustomSQLExpression(string pExpression, string pErrorMessage, int pErrorCode, bool pSevereError,
            bool pRequireLeadQuote, bool pStartAfterLeadQuote, SQLDetectionLevel pMinimumLevel)
        {
            // Same ordering as the script expressions: the first matching rule returns, and these
            // rules survive CheckInitialized.
            if (fCustomSQLExpressions == null)
            {
                fCustomSQLExpressions = new ArrayList();
            }
            fCustomSQLExpressions.Add(
                new CustomExpression(pExpression, pErrorMessage, pErrorCode, pSevereError,
                pRequireLeadQuote, pStartAfterLeadQuote, pMinimumLevel));
        }//method: CustomSQLExpression
        /// <summary>
        /// The type of database used. The affects the database elements found and the attacks scans against.
        /// This is ignored if a config file loaded the data.
        /// </summary>
        public static DatabaseTypes DatabaseTypes
        {
            get
            {
                return fDatabaseTypes;
            }
            set
            {
                // Read only when IllegalSQLElements is first created and by UseConfigFiles, so it
                // must be set before then.
                fDatabaseTypes = value;
            }
        }//DatabaseTypes

        /// <summary>
        /// Holds list of illegal SQL elements that SQL Injection 
        /// uses to detect illegal text that exists in all cases (not just user input).<br/>
        /// Not case sensitive.<br/>
        /// It also holds list of illegal words this property uses.
        /// (Both are used in FindSQLInjection).
        /// </summary>
        public static StringCollection IllegalSQLElements
        {
            get
            {
                if (fIllegalSQLElements == null)
                {
                    fIllegalSQLElements = new StringCollection();
                    // Defaults appear only if the list is first created while no config file is in
                    // use. The database entries follow DatabaseTypes at that moment, so set
                    // DatabaseTypes before first access. Changing it later does not rebuild the
                    // list.
                    if (!fSettingsFromFile)
                    {
                        fIllegalSQLElements.Add("HKEY"); //microsoft registry prefix
                        fIllegalSQLElements.Add("select \\*"); //select *
                        fIllegalSQLElements.Add("select null"); //select null
                        fIllegalSQLElements.Add("set @@?[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}_]+"); //set @@
                        fIllegalSQLElements.Add("declare @@?[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}_]+"); //declare @@
                        fIllegalSQLElements.Add("select @@?[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}_]+"); //select @@
                        fIllegalSQLElements.Add("exec(ute)?\\s*\\(\\s*@@?[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}_]+"); //exec(@s)
                        fIllegalSQLElements.Add("waitfor delay"); //wait for a SQL Server injection attack
                        fIllegalSQLElements.Add("openrowset"); //remote open attempt
                        fIllegalSQLElements.Add("opendatasource"); //remote open attempt
                        fIllegalSQLElements.Add("@@[\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}_]+"); //variable names
                        fIllegalSQLElements.Add("(create|drop|alter) (table|database|procedure|index)"); //database changes
                        fIllegalSQLElements.Add("union (all )?select"); 
                        fIllegalSQLElements.Add("bulk insert");

                        fIllegalSQLElements.Add("nvarchar");
                        fIllegalSQLElements.Add("varchar");

                        switch (DatabaseTypes)
                        {
                            case DatabaseTypes.MSSql:
                                AddMSSQLElements();
                                break;
                            case DatabaseTypes.Oracle:
                                AddOracleElements();
                                break;
                            case DatabaseTypes.MSAccess:
                                AddAccessElements();
                                break;
                            case DatabaseTypes.MySQL:
                                AddMySQLElements();
                                break;
                        }//switch
                    }//!fSettingsFromFile
                }//if NULL
                return fIllegalSQLElements;
            }
        }//IllegalSQLElements
        /// <summary>
        /// Adds MS-SQL Elements that are natively added to IllegalSQLElements,
        /// but are not automatically added if LoadConfigFile
        /// </summary>
        public static void AddMSSQLElements()
        {
            // Does nothing until IllegalSQLElements has been created, and entries are not checked
            // for duplicates. The Oracle, Access and MySQL methods below behave the same way.
            if (fIllegalSQLElements != null)
            {
                fIllegalSQLElements.Add("sp_\\w+"); //all SQL Server stored procedure names
                fIllegalSQLElements.Add("sp_password");
                fIllegalSQLElements.Add("sp_executesql");
                fIllegalSQLElements.Add("xp_\\w+"); //all SQL Server extended stored procedure names
                fIllegalSQLElements.Add("xp_reg\\w+"); //MS-SQL registry access
                fIllegalSQLElements.Add("xp_cmdshell");
                fIllegalSQLElements.Add("dt_\\w+"); //MS-SQL meta-data access
                fIllegalSQLElements.Add("sysobjects"); //MS-SQL meta-data access
                fIllegalSQLElements.Add("syscolumns"); //MS-SQL meta-data access
                fIllegalSQLElements.Add("sysusers");
                fIllegalSQLElements.Add("systypes");
                fIllegalSQLElements.Add("sysservers");
                fIllegalSQLElements.Add("sysremote_\\w+");
                fIllegalSQLElements.Add("sysreferences");
                fIllegalSQLElements.Add("sysprotects");
                fIllegalSQLElements.Add("syspermissions");
                fIllegalSQLElements.Add("sysindexes");
                fIllegalSQLElements.Add("sysfiles");
                fIllegalSQLElements.Add("sysfiles1");
                fIllegalSQLElements.Add("sysaltfiles");
                fIllegalSQLElements.Add("sysdatabases");
                fIllegalSQLElements.Add("tempdb");
                fIllegalSQLElements.Add("MSDASQL");
                fIllegalSQLElements.Add("SQLOLEDB");
            }
        }//method: AddMSSQLElements
        /// <summary>
        /// Adds Oracle Elements that are natively added to IllegalSQLElements,
        /// but are not automatically added if LoadConfigFile
        /// </summary>
        public static void AddOracleElements()
        {
            if (fIllegalSQLElements != null)
            {
                fIllegalSQLElements.Add("SYS\\.USER_OBJECTS");
                fIllegalSQLElements.Add("SYS\\.TAB");
                fIllegalSQLElements.Add("SYS\\.USER_TABLES");
                fIllegalSQLElements.Add("SYS\\.USER_VIEWS");
                fIllegalSQLElements.Add("SYS\\.ALL_TABLES");
                fIllegalSQLElements.Add("SYS\\.USER_TAB_COLUMNS");
                fIllegalSQLElements.Add("SYS\\.USER_CONSTRAINTS");
                fIllegalSQLElements.Add("SYS\\.USER_TRIGGERS");
                fIllegalSQLElements.Add("SYS\\.USER_CATALOG");
                fIllegalSQLElements.Add("EXECUTE IMMEDIATE");
            }
        }//method: AddOracleElements
        /// <summary>
        /// Adds Access Elements that are natively added to IllegalSQLElements,
        /// but are not automatically added if LoadConfigFile
        /// </summary>
        public static void AddAccessElements()
        {
            if (fIllegalSQLElements != null)
            {
                fIllegalSQLElements.Add("MSysACEs"); //list of ACEs
                fIllegalSQLElements.Add("MSysObjects"); //table list
                fIllegalSQLElements.Add("MSysQueries"); //query list
                fIllegalSQLElements.Add("MSysRelationships");
            }
        }//method: AddAccessElements
        /// <summary>
        /// Adds MySQL Elements that are natively added to IllegalSQLElements,
        /// but are not automatically added if LoadConfigFile
        /// </summary>
        public static void AddMySQLElements()
        {
            if (fIllegalSQLElements != null)
            {
                fIllegalSQLElements.Add("SP_EXECUTESQL");
                fIllegalSQLElements.Add("SP_SQLEXEC");
                fIllegalSQLElements.Add("SP_\\w+");
            }
        }//method: AddMySQLElements

        /// <summary>
        /// Holds list of initial SQL keywords that SQL Injection uses
        /// to detect toxins.<br/>
        /// Not case sensitive.
        /// </summary>
        public static StringCollection InitialSQLKeywords
        {
            get
            {
                if (fInitialSQLKeywords == null)
                {
                    fInitialSQLKeywords = new StringCollection();
                    if (!fSettingsFromFile)
                    {
                        // These words are used only at High, where any of them appearing as a
                        // whole word is an attack.
                        fInitialSQLKeywords.Add("select");
                        fInitialSQLKeywords.Add("insert");
                        fInitialSQLKeywords.Add("delete");
                        fInitialSQLKeywords.Add("update");
                        fInitialSQLKeywords.Add("truncate");
                        fInitialSQLKeywords.Add("declare");
                        fInitialSQLKeywords.Add("set");
                        fInitialSQLKeywords.Add("print");

                        fInitialSQLKeywords.Add("go");
                        fInitialSQLKeywords.Add("bulk");
                        fInitialSQLKeywords.Add("return");

                        fInitialSQLKeywords.Add("case");
                        fInitialSQLKeywords.Add("begin");
                        fInitialSQLKeywords.Add("break");
                        fInitialSQLKeywords.Add("continue");
                        fInitialSQLKeywords.Add("goto");
                        fInitialSQLKeywords.Add("raiserror");

                        fInitialSQLKeywords.Add("else");
                        fInitialSQLKeywords.Add("close");
                        fInitialSQLKeywords.Add("open");
                        fInitialSQLKeywords.Add("fetch");
                        fInitialSQLKeywords.Add("deallocate");

                        fInitialSQLKeywords.Add("collate");
                        fInitialSQLKeywords.Add("save");
                        fInitialSQLKeywords.Add("readtext");
                        fInitialSQLKeywords.Add("updatetext");
                        fInitialSQLKeywords.Add("writetext");
                        fInitialSQLKeywords.Add("union");
                    }//!fSettingsFromFile
                }//if NULL
                return fInitialSQLKeywords;
            }
        }//Keywords
        /// <summary>
        /// Holds list of SQL keywords that are dangerous to the database (since they make changes to the database or executable command).
        /// Must be surrounded by \W on front and \W on back where only white space, comments, or parenthesis counts
        /// as proper white space.
        /// </summary>
        public static StringCollection DangerousSQLKeywords
        {
            get
            {
                if (fDangerousSQLKeywords == null)
                {
                    fDangerousSQLKeywords = new StringCollection();
                    if (!fSettingsFromFile)
                    {
                        // Matched as whole words. At High they join the initial keywords, and
                        // after a lead quote they must come before the closing quote.
                        fDangerousSQLKeywords.Add("drop");
                        fDangerousSQLKeywords.Add("create");
                        fDangerousSQLKeywords.Add("alter");
                        fDangerousSQLKeywords.Add("exec");
                        fDangerousSQLKeywords.Add("execute");
                        fDangerousSQLKeywords.Add("waitfor");
                        fDangerousSQLKeywords.Add("backup");
                        fDangerousSQLKeywords.Add("restore");
                        fDangerousSQLKeywords.Add("commit");
                        fDangerousSQLKeywords.Add("rollback");
                        fDangerousSQLKeywords.Add("grant");
                        fDangerousSQLKeywords.Add("revoke");
                        fDangerousSQLKeywords.Add("reconfigure");
                        fDangerousSQLKeywords.Add("setuser");
                        fDangerousSQLKeywords.Add("shutdown");
                    }//!fSettingsFromFile
                }//NULL
                return fDangerousSQLKeywords;
            }
        }//DangerousSQLKeywords
        /// <summary>
        /// Holds list of database element names.
        /// </summary>
        public static StringCollection DatabaseElementNames
        {
            get
            {
                if (fDatabaseElementNames == null)
                {
                    // There are no defaults. While the list is empty, the element-name Regex stays
                    // null and AnalyzeStatement adds no name weight.
                    fDatabaseElementNames = new StringCollection();
                }
                return fDatabaseElementNames;
            }
        }//method: DatabaseElementNames
        /// <summary>
        /// Holds list of SQL functions that injection attacks would likely use.
        /// </summary>
        public static StringCollection SQLFunctions
        {
            get
            {
                if (fSQLFunctions == null)
                {
                    // There are no defaults. While the list is empty, the SQL function tests are
                    // skipped.
                    fSQLFunctions = new StringCollection();
                }
                return fSQLFunctions;
            }
        }//SQLFunctions

        /// <summary>
        /// Used to define supporting keywords that reside after InitialKeywords. Every time pInitialKeyword is set,
        /// the key is found. Then the supporting keyword is added to the collection with this weight. If pSupportingKeyword is "" then
        /// it clears the specified pInitialKeyword that was set earlier.
        /// </summary>
        /// <param name="pInitialKeyword">The initial keyword to specify supporting keywords for.</param>
        /// <param name="pSupportingKeyword">The supporting keyword. If "", then clears the specified initial keyword from the collection.</param>
        /// <param name="pWeight">The weight to assign to the supporting keyword.</param>
        public static void DefineWeightedKeyword(string pInitialKeyword, string pSupportingKeyword, int pWeight)
        {
            // The first call creates the table and, unless settings come from a file, loads the
            // defaults. Later calls therefore edit the defaults instead of replacing them.
            if (fWeightedKeywords == null)
            {
                fWeightedKeywords = new Hashtable();
                if (!fSettingsFromFile)
                {
                    DefaultWeightedKeywords();
                }
            }
            // Keys are stored in lower case. The supporting keyword is passed on as given.
            pInitialKeyword = pInitialKeyword.ToLower();
            // An empty supporting keyword removes the whole initial keyword together with all its
            // supporting keywords.
            if (pSupportingKeyword.Length == 0)
            {
                fWeightedKeywords.Remove(pInitialKeyword);
                return;
            }
            WeightedKeyword lWeightedKeyword;
            lWeightedKeyword = (WeightedKeyword)fWeightedKeywords[pInitialKeyword];
            if (lWeightedKeyword == null)
            {
                lWeightedKeyword = new WeightedKeyword(pInitialKeyword);
                // A new initial keyword added after Prepare has run is not scanned, because
                // fFindSDAInitialKeywords was built from the keys present at that time.
                fWeightedKeywords.Add(pInitialKeyword, lWeightedKeyword);
            }
            lWeightedKeyword.UpdateSupportKeywords(pSupportingKeyword, pWeight);
        }//method: DefineWeightedKeyword
        /// <summary>
        /// Used to delete a supporting keyword from an initial keyword.
        /// </summary>
        /// <param name="pInitialKeyword">The initial keyword</param>
        /// <param name="pSupportingKeyword">The supporting keyword</param>
        public static void DeleteWeightedKeyword(string pInitialKeyword, string pSupportingKeyword)
        {
            // An empty pSupportingKeyword here removes the whole initial keyword, the same as in
            // DefineWeightedKeyword.
            DefineWeightedKeyword(pInitialKeyword, pSupportingKeyword, 0);
        }//method: DeleteWeightedKeyword

        // InitialKeyword is stored in lower case
        /// <summary>
        /// Defines the default weighted supporting keywords
        /// </summary>
        protected static void DefaultWeightedKeywords()
        {
            // Hashtable.Add throws on an existing key, so this must run only on a freshly created,
            // empty table, as both callers do.
            WeightedKeyword SelectWeightedKeyword = new WeightedKeyword("select");
            SelectWeightedKeyword.UpdateSupportKeywords("from", 8);
            SelectWeightedKeyword.UpdateSupportKeywords("order by", 8);
            SelectWeightedKeyword.UpdateSupportKeywords("where", 6);
            SelectWeightedKeyword.UpdateSupportKeywords("compute", 5);
            SelectWeightedKeyword.UpdateSupportKeywords("group by", 5);
            SelectWeightedKeyword.UpdateSupportKeywords("union", 5);
            SelectWeightedKeyword.UpdateSupportKeywords("join", 4);
            SelectWeightedKeyword.UpdateSupportKeywords("inner", 4);
            SelectWeightedKeyword.UpdateSupportKeywords("outer", 4);
            SelectWeightedKeyword.UpdateSupportKeywords("having", 2);
            SelectWeightedKeyword.UpdateSupportKeywords("into", 1);
            SelectWeightedKeyword.UpdateSupportKeywords("for", 1);
            SelectWeightedKeyword.UpdateSupportKeywords("and", 1);
            SelectWeightedKeyword.UpdateSupportKeywords("or", 1);
            SelectWeightedKeyword.UpdateSupportKeywords("as", 1);
            fWeightedKeywords.Add("select",SelectWeightedKeyword);

            WeightedKeyword UpdateWeightedKeyword = new WeightedKeyword("update");
            UpdateWeightedKeyword.UpdateSupportKeywords("set", 8);
            UpdateWeightedKeyword.UpdateSupportKeywords("from", 6);
            UpdateWeightedKeyword.UpdateSupportKeywords("where", 6);
            UpdateWeightedKeyword.UpdateSupportKeywords("join", 4);
            UpdateWeightedKeyword.UpdateSupportKeywords("inner", 4);
            UpdateWeightedKeyword.UpdateSupportKeywords("outer", 4);
            UpdateWeightedKeyword.UpdateSupportKeywords("default", 2);
            UpdateWeightedKeyword.UpdateSupportKeywords("global", 2);
            UpdateWeightedKeyword.UpdateSupportKeywords("null", 2);
            UpdateWeightedKeyword.UpdateSupportKeywords("and", 1);
            UpdateWeightedKeyword.UpdateSupportKeywords("or", 1);
            UpdateWeightedKeyword.UpdateSupportKeywords("as", 1);
            fWeightedKeywords.Add("update", UpdateWeightedKeyword);

            WeightedKeyword InsertWeightedKeyword = new WeightedKeyword("insert");
            InsertWeightedKeyword.UpdateSupportKeywords("values", 8);
            InsertWeightedKeyword.UpdateSupportKeywords("into", 6);
            InsertWeightedKeyword.UpdateSupportKeywords("with", 5);
            InsertWeightedKeyword.UpdateSupportKeywords("execute", 5);
            InsertWeightedKeyword.UpdateSupportKeywords("exec", 5);
            InsertWeightedKeyword.UpdateSupportKeywords("default", 4);
            InsertWeightedKeyword.UpdateSupportKeywords("as", 1);
            fWeightedKeywords.Add("insert", InsertWeightedKeyword);

            WeightedKeyword DeleteWeightedKeyword = new WeightedKeyword("delete");
            DeleteWeightedKeyword.UpdateSupportKeywords("from", 6);
            DeleteWeightedKeyword.UpdateSupportKeywords("where", 6);
            DeleteWeightedKeyword.UpdateSupportKeywords("option", 5);
            DeleteWeightedKeyword.UpdateSupportKeywords("join", 4);
            DeleteWeightedKeyword.UpdateSupportKeywords("inner", 4);
            DeleteWeightedKeyword.UpdateSupportKeywords("outer", 4);
            DeleteWeightedKeyword.UpdateSupportKeywords("with", 2);
            DeleteWeightedKeyword.UpdateSupportKeywords("global", 2);
            DeleteWeightedKeyword.UpdateSupportKeywords("current", 2);
            DeleteWeightedKeyword.UpdateSupportKeywords("and", 1);
            DeleteWeightedKeyword.UpdateSupportKeywords("or", 1);
            DeleteWeightedKeyword.UpdateSupportKeywords("as", 1);
            fWeightedKeywords.Add("delete", DeleteWeightedKeyword);
        }//method: DefaultWeightedKeywords

        //****************************************
        // Detection Options - all SQL accounts for sub-strings in quotes, case-insensitive
        //****************************************
        /// <summary>
        /// Used to replace an error description.
        /// </summary>
        public static Hashtable ErrorCodeDescriptions
        {
            get
            {
                if (fErrorCodeDescriptions == null)
                {
                    fErrorCodeDescriptions = new Hashtable();
                }
                return fErrorCodeDescriptions;
            }
        }//ErrorCodeDescriptions
        /// <summary>
        /// Used to replace an error description. This replaces the error description in <see cref="Globals.ErrorCodeDescriptions" />.
        /// Key is the error code, value is the description.
        /// To use: call Globals.CustomizeErrorDescription(100, "My Error")
        /// </summary>
        /// <param name="pErrorCode">Number of the code to overwrite.</param> 
        /// <param name="pDescription">Message to overwrite with.</param> 
        public static void CustomizeErrorDescription(int pErrorCode, string pDescription)
        {
            try
            {
                // Add throws ArgumentException for a code already present. The catch then
                // overwrites it, so the last call for a code wins.
                ErrorCodeDescriptions.Add(pErrorCode, pDescription);
            }
            catch (Exception)
            {
                ErrorCodeDescriptions[pErrorCode] = pDescription;
            }
        }//CustomizeErrorDescription
        /// <summary>
        /// Used to overwrite the severity flag for an error.
        /// </summary>
        public static Hashtable ErrorCodeSeverity
        {
            get
            {
                if (fErrorCodeSeverity == null)
                {
                    fErrorCodeSeverity = new Hashtable();
                }
                return fErrorCodeSeverity;
            }
        }//ErrorCodeSeverity
        /// <summary>
        /// Used to overwrite the severity flag for an error.
        /// Key is the error code, value is the boolean for severity.
        /// To use: call Globals.CustomizeErrorSeverity(100, false)
        /// </summary>
        /// <param name="pErrorCode">Number of the code to overwrite.</param> 
        /// <param name="pSevere">boolean for its severity level.</param> 
        public static void CustomizeErrorSeverity(int pErrorCode, bool pSevere)
        {
            try
            {
                // Same as CustomizeErrorDescription: a repeated code is overwritten, so the last
                // value wins.
                ErrorCodeSeverity.Add(pErrorCode, pSevere);
            }
            catch (Exception)
            {
                ErrorCodeSeverity[pErrorCode] = pSevere;
            }
        }//CustomizeErrorSeverity

        //********************************************************************************************
        // Statement Detection Algorithm - to identify cleverly written SQL Injection attacks
        //********************************************************************************************
        /// <summary>
        /// Set from the 3 Detection Levels
        /// </summary>
        protected static DetectionLevelRules fMediumHighUserRules = new DetectionLevelRules(
            SQLDetectionLevel.MediumHigh, 8, 12, 6, 0, 7, 0, 0, false, false);
        /// <summary>
        /// Set from the 3 Detection Levels
        /// </summary>
        protected static DetectionLevelRules fMediumUserRules = new DetectionLevelRules(
            SQLDetectionLevel.MediumHigh, 11, 18, 6, 0, 7, 3, 100, true, false);
        /// <summary>
        /// Set from the 3 Detection Levels
        /// </summary>
        protected static DetectionLevelRules fMediumLowUserRules = new DetectionLevelRules(
            SQLDetectionLevel.MediumHigh, 14, 24, 6, 1, 7, 4, 80, true, true);

        /// <summary>
        /// Return the rules active for the SQL detection level that the programmer requests, such
        /// as SQLDetectionLevel.Medium.
        /// </summary>
        public static DetectionLevelRules GetDetectionLevelRules(SQLDetectionLevel pSQLDetectionLevel)
        {
            // The three rule objects are shared, so changing one affects every later call at that
            // level. Low and High throw here.
            switch (pSQLDetectionLevel)
            {
                case SQLDetectionLevel.MediumHigh:
                    return fMediumHighUserRules;
                case SQLDetectionLevel.Medium:
                    return fMediumUserRules;
                case SQLDetectionLevel.MediumLow:
                    return fMediumLowUserRules;
                default:
                    throw new ArgumentException("pSQLDetectionLevel of " + pSQLDetectionLevel.ToString() + " is not supported. Use MediumLow, Medium, or MediumHigh."); 
            }//switch
        }//method: GetDetectionLevelRules
        //********************************************************************************************
        // Proxy Server lists - used to know if a proxy server was used by a client
        // and if it is known as a bad one.
        //********************************************************************************************
        /// <summary>
        /// List of Server's Host Names or IP addresses that you have defined as being good proxy servers.
        /// Does not support any special syntax, so no need to put ^ on one end or $ or the other.
        /// </summary>
        public static StringCollection GoodProxyServerIPs
        {
            get
            {
                return fGoodProxyServerIPs;
            }
        }//GoodProxyServerIPs
        /// <summary>
        /// List of Server's Host Names or IP addresses that you have defined as being bad proxy servers.
        /// Does not support any special syntax, so no need to put ^ on one end or $ or the other.
        /// </summary>
        public static StringCollection BadProxyServerIPs
        {
            get
            {
                return fBadProxyServerIPs;
            }
        }//BadProxyServerIPs
        /// <summary>
        /// List of Client's IP addresses that should be instantly sent 400 back and even avoid passing them to 
        /// ASP.NET so Session-State isn't affected. 
        /// Does not support any special syntax, so no need to put ^ on one end or $ or the other.
        /// </summary>
        public static StringCollection QuickBlockIPs
        {
            get
            {
                return fQuickBlockIPs;
            }
        }//QuickBlockIPs

        /// <summary>
        /// If Input Security has not been initialized, this static method clears the global settings
        /// and runs the SetupInputSecurity method of Global.asax.
        /// </summary>
        public static void CheckInitialized()
        {
            // Reflects on the running HttpApplication, so this needs HttpContext.Current. If the
            // application has no public SetupInputSecurity method, a DESException is thrown.
            if (!Initialized)
            {
                // -- this tests that SetupInputSecurity is installed into the Global.asax file.
                // DESException ensures that Global exceptions catch it
                MethodInfo setupMethod = HttpContext.Current.ApplicationInstance.GetType().GetMethod("SetupInputSecurity");
                if (setupMethod == null)
                    throw new DESException("Halvard's Input Security Setup Error: The SetupInputSecurity method in Global.asax cannot be found. See the 'Add Code into Global.asax' section of the Input Security Installation Guide.");

                // Since there is a good chance this is the first time the application
                // uses security features, and the app is new, no more than one client can
                // be accessing the resource.
                lock (typeof(LogAndRespond))
                {
                    // Checked again inside the lock so only one thread runs the setup.
                    if (!Initialized)
                    {
                        // When a list is first created without a config file, its getter fills in
                        // the built-in defaults, and Clear then empties it. After this block the
                        // lists hold only what SetupInputSecurity adds. SQLFunctions,
                        // QuickBlockIPs and the custom expression lists keep whatever they already
                        // held.
                        IllegalSQLElements.Clear();
                        InitialSQLKeywords.Clear();
                        DangerousSQLKeywords.Clear();
                        DatabaseElementNames.Clear();
                        // Cleared only if the table exists. Creating it through
                        // DefineWeightedKeyword would load the defaults.
                        if (fWeightedKeywords != null)
                            fWeightedKeywords.Clear();
                        IllegalTags.Clear();
                        IllegalAttributes.Clear();
                        IllegalAttributeContents.Clear();
                        ErrorCodeDescriptions.Clear();
                        ErrorCodeSeverity.Clear();
                        GoodProxyServerIPs.Clear();
                        BadProxyServerIPs.Clear();
                        setupMethod.Invoke(HttpContext.Current.ApplicationInstance, null);
                        // Set only after setup returns. If setup throws, the next call clears the
                        // lists and runs it again.
                        Initialized = true;
                    }
                }//locked section
            }
        }//method: CheckInitialized
        /// <summary>
        /// Loads the settings from the config file pFileName.
        /// </summary>
        public static void UseConfigFile(string pFileName)
        {
            // Set before reading, so lists first created from this point on start empty instead of
            // holding the built-in defaults. It is never set back to false.
            fSettingsFromFile = true;
            ConfigFile configFile = new ConfigFile();
            configFile.ReadFile(pFileName);
        }//method: UseConfigFile
        /// <summary>
        /// Default loading of config files, used when you want to use the DatabaseType property. Pass
        /// the type of database you want configured.
        /// Pass the type of databased to configure. INfo loaded is master, custom, ip, and the database <br />
        /// </summary>
        public static void UseConfigFiles(GarlaNia.DES.Security.DatabaseTypes pDatabaseTypes)
        {
            // Set before reading, like UseConfigFile. DatabaseTypes is also assigned before any
            // file is read.
            fSettingsFromFile = true;
            DatabaseTypes = pDatabaseTypes;
            ConfigFile configFile = new ConfigFile();
            // Read in this order: master.config and its updates, the chosen database's file and
            // its updates, custom.config, then the IP file.
            configFile.ReadFile("master.config");
            configFile.ReadUpdateFiles("master *.config");
            switch (pDatabaseTypes)
            {
                case DatabaseTypes.MSAccess:
                    configFile.ReadFile("msaccess.config");
                    configFile.ReadUpdateFiles("msaccess *.config");
                    break;
                case DatabaseTypes.MSSql:
                    configFile.ReadFile("mssqlserver.config");
                    configFile.ReadUpdateFiles("mssqlserver *.config");
                    break;
                case DatabaseTypes.MySQL:
                    configFile.ReadFile("mysql.config");
                    configFile.ReadUpdateFiles("mysql *.config");
                    break;
                case DatabaseTypes.Oracle:
                    configFile.ReadFile("oracle.config");
                    configFile.ReadUpdateFiles("oracle *.config");
                    break;
            }//switch
            configFile.ReadFile("custom.config");
            configFile.ReadIPFile();
        }//method: UseConfigFiles

        /// <summary>
        /// Prepares many of the static properties with regular expressions and values. Must be called
        /// before FindScriptInjection
        /// </summary>
        protected static void Prepare()
        {
            // Both checks run on every call, before the prepared flag is tested. CheckLicensing
            // calls CheckInitialized again.
            CheckInitialized();
            CheckLicensing();
            if (!fHasPrepared)
            {
                // all code in here must be thread-safe
                lock (typeof(Globals))
                {
                    // Tested again inside the lock so a thread that waited does not rebuild the
                    // Regex objects.
                    if (!fHasPrepared)
                    {
                        // Every Regex here is built from the lists as they are right now. Because
                        // fHasPrepared is never reset, later changes to IllegalTags,
                        // IllegalSQLElements, weighted keywords or the other lists have no effect
                        // on detection.
                        string pattern;
                        string pattern2;
                        string pattern2b;
                        string pattern3;
                        string pattern4;
                        // -- Prepare FindScriptInjection
                        fFindAllTags = new Regex("</?([u0000A-Za-z]+|[Hh][123456])([\\s/>]|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        fFindLTGTChars = new Regex("<|>", RegexOptions.Multiline | RegexOptions.Compiled);
                        // An empty list leaves its Regex null, and the detectors skip a null
                        // Regex.
                        pattern = StringCollectionToPattern(IllegalTags);
                        if (pattern.Length > 0)
                            fTestIllegalTags = new Regex("^(" + pattern + ")$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                        pattern = StringCollectionToPattern(IllegalAttributes);
                        if (pattern.Length > 0)
                            fFindIllegalAttributes = new Regex("^(" + pattern + ")=|[\\su0000'\"](" + pattern + ")=", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        pattern = StringCollectionToPattern(IllegalAttributeContents);
                        if (pattern.Length > 0)
                            fFindAttrContents = new Regex("(" + pattern + ")", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

                        fFindUrlEscapeCodes = new Regex("(%[\\dA-Fa-f]{2})|(%uff)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

                        // -- Prepare clean-up
                        if (pattern.Length == 0)
                            pattern = "javascript:|vbscript:|jscript:";
                        // pattern still holds the IllegalAttributeContents alternation, or the
                        // fallback words, so this step must stay after that one.
                        fFindCleanupIllegalAttributes = new Regex("(\\Won\\w+=|" + pattern + ")", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        fFindCleanupTags = new Regex("<[^>]+>", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

                        //-- Prepare FindSQLInjection
                        pattern = StringCollectionToPattern(IllegalSQLElements);
                        if (pattern.Length > 0)
                        {
                            // A space in an entry matches any run of whitespace or a "--" end-line
                            // comment, so "union select" also matches "union\n  select".
                            pattern = pattern.Replace(" ", cSeparators);
                            fFindIllegalSQLElements = new Regex("(" + pattern + ")(\\W|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        }

                        pattern4 = StringCollectionToPattern(DangerousSQLKeywords);
                        // An empty list would leave an empty branch in the alternation, and that
                        // branch would match beside any non-word character. A word no input is
                        // expected to contain keeps the branch from matching.
                        if (pattern4.Length == 0)
                            pattern4 = "xxxshutdown";
                        pattern2 = StringCollectionToPattern(InitialSQLKeywords);
                        if (pattern2.Length == 0)
                            pattern2 = "xxxselect";
                        // Joined so that High reports dangerous keywords as well as initial ones.
                        pattern2 = pattern2 + "|" + pattern4;
                        if (pattern2.Length > 0)
                            fFindInitialSQLKeywords = new Regex("(^|\\W)(" + pattern2.Replace(" ", cSeparators) + ")(\\W|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        fFindHackIndicator = new Regex("^(.*)?'", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

                        // Must scan for the SQL Statement method, large algorithm
                        if (fWeightedKeywords == null)
                        {
                            // If DefineWeightedKeyword was never called, the default weights are
                            // loaded here, even when settings came from a file.
                            fWeightedKeywords = new Hashtable();
                            DefaultWeightedKeywords();
                        }
                        pattern = "";
                        foreach (string lKeyword in fWeightedKeywords.Keys)
                        {
                            if (pattern.Length > 0)
                                pattern = pattern + "|" + lKeyword;
                            else
                                pattern = lKeyword;
                        }
                        pattern = pattern.Replace(" ", cSeparators);
                        // A trailing non-word character is required, with no $ alternative, so an
                        // initial keyword at the very end of the text is not matched.
                        fFindSDAInitialKeywords = new Regex("(^|\\W)(" + pattern + ")\\W", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        // Uses the same words as cFlowSQLKeywords, so change both together.
                        // SentenceStart tests this as a suffix of the text before the space.
                        fFindTrialingFlowSQLKeyword = new Regex("(if|else|while|begin|end|case)$", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        fFindSentenceEnd = new Regex("[.,!?]\\s*$", RegexOptions.Multiline | RegexOptions.Compiled);
                        fFindLimitSearchSymbols = new Regex("(" + cSpaceNewLineSeparator + "|/\\*|\\*/)", RegexOptions.Multiline | RegexOptions.Compiled);
                        fFindCommentsToRemove = new Regex("('|/\\*|\\*/)", RegexOptions.Multiline | RegexOptions.Compiled);
                        pattern = StringCollectionToPattern(DatabaseElementNames);
                        if (pattern.Length > 0)
                            fFindDatabaseElementNames = new Regex("(" + pattern + ")(\\W|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        pattern = pattern4.Replace(" ", cSeparators);
                        fFindDangerousSQLKeywords = new Regex("(^|\\W)(" + pattern + ")(\\W|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        // Applied to the text after the lead quote: an optional separator, then
                        // or, and, having, group by, between or in, followed by one non-word
                        // character.
                        pattern = "^" + cSeparators + "?(or\\W|and\\W|having\\W|group" + cSeparators +"by\\W|between\\W|in\\W)";
                        fFindCHPPatternsAfterLeadQuote = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        pattern = "^" + cSpacesCharset + "*" + cStatementTerminator + cSeparators + "?(" + pattern4 + ")(\\-\\-|;|" +
                            cNewLineCharset +
                            "|" + cSpacesCharset + "+(" + cNewLineCharset + "|.*(\\-\\-|;)))";
                        fFindCHPLeadDangerousKeywords = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        // Operators and other elements like UNION. SELECT is not checked as an element, since there is
                        // a chance the programmer designed their SQL to use it within quotes. So its controlled by other
                        // criteria
                        pattern = "=|<|>|'%|\\Wlike\\W|\\Wunion\\W|\\Wtrue\\W|\\Wfalse\\W";
                        pattern2b = pattern;
                        pattern3 = "("+pattern+")";
                        fFindOperatorElements = new Regex(pattern3, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        // Matches an operator, like, between or a doubled quote, optional
                        // whitespace, and then a quote that ends the text.
                        pattern3 = "(=|<|>|\\Wlike|\\Wbetween|'')\\s*'$";
                        fFindOperatorBeforeQuote = new Regex(pattern3, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        pattern3 = StringCollectionToPattern(SQLFunctions);
                        if (pattern3.Length > 0)
                            fFindCommonSQLFunctions = new Regex("\\W(" + pattern3 + ")(" + cSeparators + ")?\\(", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);


                        //-- Prepare FindSQLInjection, and also IsDBElementOrWord
                        fFindFieldName = new Regex("^\\w+$", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                        fSQLComment = new Regex("\\-\\-", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
                        fFindNonspace = new Regex("\\w", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

                        //-- Prepared FindSecurityViolations
                        fFindEscapeCodes = new Regex("(&#\\d{1,3};)", RegexOptions.Multiline | RegexOptions.Compiled);

                        // Set last. If building any Regex throws, the flag stays false and the
                        // next call tries again.
                        fHasPrepared = true;
                    }//!fHasPrepared
                }//lock
            }//!fHasPrepared
        }//method: Prepare
        /// <summary>
        /// Converts a string collection to a pattern with no lead or endcap.
        /// </summary>
        protected static string StringCollectionToPattern(StringCollection pList)
        {
            // Entries are regular expressions and are not escaped. An entry holding "|" is wrapped
            // so its alternatives stay together: {"a|b", "c"} gives "(a|b)|c". An empty list gives
            // "", which callers test for.
            StringBuilder lBuilder = new StringBuilder();
            foreach (string lStr in pList)
            {
                if (lBuilder.Length > 0)
                {
                    lBuilder.Append("|");
                }
                if (lStr.IndexOf("|") > -1)
                {
                    lBuilder.Append("(");
                    lBuilder.Append(lStr);
                    lBuilder.Append(")");
                }
                else
                {
                    lBuilder.Append(lStr);
                }
            }
            return lBuilder.ToString();
        }//StringCollectionToPattern

        /// <summary>
        /// This method contains the implementation code of FindInjection. <see cref="InjectionDetection.FindSQLInjection"/> 
        /// has the documentation.
        /// </summary>
        /// <param name="pText">Text to test.</param>
        /// <param name="pSQLDetectionLevel">SQL Detection level to apply.</param>
        /// <returns>If pText fails the test, returns the AttackResults object. Otherwise returns null.</returns>
        public static AttackResults FindSQLInjection(string pText, SQLDetectionLevel pSQLDetectionLevel)
        {
            // Blank or whitespace-only text returns null without calling Prepare. The checks below
            // run in a fixed order and the first hit returns: illegal elements, custom rules, High
            // keywords, comments, statement scanning, then the quote patterns.
            if (pText.Trim().Length > 0)
            {
                Prepare();

                // Text shorter than 30 characters and made only of word characters, such as
                // "OrderId42", skips every test. A 30-character identifier is still tested.
                if (pText.Length < 30 && fFindFieldName.IsMatch(pText))
                    return null; // don't test IDs in querystrings or cookies


                //** Illegal SQL Elements - if found, error by itself
                if (fFindIllegalSQLElements != null)
                {
                    // A hit is severe with code 1. Group 1 holds the element text.
                    Match lMatch = fFindIllegalSQLElements.Match(pText);
                    if (lMatch.Success)
                    {
                        // The element must start the text or follow a character that is not a
                        // letter or digit. So "sp_who" inside "mysp_who" is not reported by this
                        // check.
                        if (lMatch.Index == 0 || !char.IsLetterOrDigit(pText, lMatch.Index - 1))
                        {
                            return new AttackResults(
                                    1,
                                    true,
                                    "GarlaNia.DES.Security.Globals.IllegalSQLElements matched to this text: {0}",
                                    lMatch.Groups[1].Value);
                        }
                    }
                }//if fFindIllegalSQLElements

                //-- find beginning of the text quote and verify it
                int lLeadQuoteIndex = -1;
                // The lead quote is the first single quote, but only if no \n, \r or \f comes
                // before it. "abc\nit's" gives -1, so no lead-quote rule applies.
                if (pText.StartsWith("'"))
                    lLeadQuoteIndex = 0;
                else
                {
                    lLeadQuoteIndex = pText.IndexOf("'");
                    if (lLeadQuoteIndex > 0)
                    {
                        if (pText.IndexOf("\n", 0, lLeadQuoteIndex) > -1 ||
                            pText.IndexOf("\r", 0, lLeadQuoteIndex) > -1 ||
                            pText.IndexOf("\f", 0, lLeadQuoteIndex) > -1)
                            lLeadQuoteIndex = -1;
                    }
                }

                if (fCustomSQLExpressions != null)
                {
                    string lSearchString;
                    bool lMatched;
                    foreach(CustomExpression lExpression in fCustomSQLExpressions)
                    {
                        // A custom rule runs only when the requested level is at or above its
                        // MinimumLevel. If RequireLeadQuote is set, a lead quote is also needed.
                        if (lExpression.MinimumLevel <= pSQLDetectionLevel)
                        {
                            if (!lExpression.RequireLeadQuote || lLeadQuoteIndex != -1)
                            {
                                lMatched = false;
                                lSearchString = "";
                                // With StartAfterLeadQuote, the searched text drops everything up
                                // to and including the lead quote. For example, "ab'cd" with the
                                // quote at 2 gives "cd".
                                if (lExpression.StartAfterLeadQuote && lLeadQuoteIndex != -1)
                                {
                                    if (lSearchString.Length == 0) // only do this the first time it needs to
                                        lSearchString = pText.Remove(0, lLeadQuoteIndex + 1); // don't include the quote
                                    lMatched = lExpression.Regex.IsMatch(lSearchString);
                                }
                                else
                                    lMatched = lExpression.Regex.IsMatch(pText);
                                if (lMatched)
                                {
                                    // An ErrorCode of 0 falls back to 900 when a message exists
                                    // and 901 when not. The empty argument fills {0}, so the
                                    // message or the expression lands in {1}.
                                    if (lExpression.ErrorMessage.Length > 0)
                                        return new AttackResults(lExpression.ErrorCode != 0 ? lExpression.ErrorCode : 900, 
                                            lExpression.SevereError, "Custom regular expression found this: {1}", "", lExpression.ErrorMessage);
                                    else
                                        return new AttackResults(lExpression.ErrorCode != 0 ? lExpression.ErrorCode : 901,
                                            lExpression.SevereError, "Custom regular expression [{1}] found a match.", "", lExpression.Expression);
                                }//found match
                            }//proper lLeadQuoteIndex
                        }//MinimumLevel
                    }//foreach
                }//if CustomSQLExpressions

                // At High, any whole-word initial or dangerous keyword is an attack. Group 2 is
                // the keyword because group 1 is (^|\W). Spaces in keywords were replaced by
                // cSeparators groups, which sit inside group 2 and leave its number unchanged.
                if (pSQLDetectionLevel == SQLDetectionLevel.High && fFindInitialSQLKeywords != null)
                {
                    Match lMatch = fFindInitialSQLKeywords.Match(pText);
                    if (lMatch.Success)
                    {
                        return new AttackResults(
                                10,
                                true,
                                "The following SQL Keyword was found: {0}. Your rules indicate that SQL keywords are not valid.",
                                lMatch.Groups[2].Value);
                    }
                }//if pSQLDetectionLevel == SQLDetectionLevel.High

                int lFormIndex = pText.IndexOf("/*");
                if (lFormIndex > -1)
                {
                    bool lAllowSQLComment = false;
                    bool lRequireLeadQuote = true;
                    switch (pSQLDetectionLevel)
                    {
                        case SQLDetectionLevel.Low:
                            lAllowSQLComment = true;
                            break;
                        case SQLDetectionLevel.MediumLow:
                        case SQLDetectionLevel.Medium:
                        case SQLDetectionLevel.MediumHigh:
                            DetectionLevelRules lUserRules = GetDetectionLevelRules(pSQLDetectionLevel);
                            lAllowSQLComment = lUserRules.AllowSQLComment;
                            lRequireLeadQuote = lUserRules.RequireLeadQuote;
                            break;
                    }//switch

                    if (!lAllowSQLComment)
                    {
                        return new AttackResults(20,
                            true, "SQL comment symbol [/*] found.");
                    }
                    else if (lRequireLeadQuote == false || lLeadQuoteIndex > -1)
                    {
                        pText = RemoveCommentsFromText(pText, lLeadQuoteIndex);
                        if (HttpContext.Current.Trace.IsEnabled)    
                        {
                            HttpContext.Current.Trace.Write("Halvard's Input Security", "Comments stripped. Cleaned text is: " + pText);
                        }
                    }
                }//if lFormIndex

                //** Statement Scanning - Looking for Initial keywords followed by supporting keywords
                if (pSQLDetectionLevel < SQLDetectionLevel.High && pSQLDetectionLevel > SQLDetectionLevel.Low)
                {
                    // Only levels strictly between Low and High get statement scanning. That range
                    // must hold only MediumLow, Medium and MediumHigh, because
                    // GetDetectionLevelRules throws ArgumentException for any other level.
                    DetectionLevelRules lUserRules = GetDetectionLevelRules(pSQLDetectionLevel);
                    if (!lUserRules.RequireLeadQuote || lLeadQuoteIndex > -1)
                    {
                        MatchCollection lMatches = fFindSDAInitialKeywords.Matches(pText);
                        if (lMatches != null && lMatches.Count > 0) //no rule check on this - no need.
                        {
                            int lCombinedWeight = 0;
                            int lSearchIndex;
                            // A lead quote at index 0 and no lead quote at all both start the
                            // limited search at the beginning of the text.
                            if (lLeadQuoteIndex <= 0)
                                lSearchIndex = 0;
                            else
                                lSearchIndex = lLeadQuoteIndex;
                            ArrayList lKeywordList = new ArrayList(); //we only test any given keyword one time. 
                            AttackResults lResults;
                            foreach (Match lMatch in lMatches)
                            {
                                Group lGroup = lMatch.Groups[2];
                                string lKeyword = lGroup.Value.ToLower();
                                // A keyword is analysed only when it starts a phrase (see
                                // SentenceStart), is not directly followed by , . ? or ! and a
                                // space, and has not been analysed earlier in this call. Keywords
                                // are compared in lower case.
                                if (SentenceStart(pText, lGroup.Index) && !SentenceEnd(pText, lGroup.Index + lGroup.Length, false)
                                    && lKeywordList.IndexOf(lKeyword) <= -1)
                                {
                                    lKeywordList.Add(lKeyword);
                                    // While lCombinedWeight is still 0, and the text runs more
                                    // than LimitSearchLength characters past lSearchIndex, the
                                    // analysis sees only the shortened text from
                                    // GetLimitedLengthText. Once some weight has built up, the
                                    // full text is used. The start index points at the non-word
                                    // character that ended the keyword match.
                                    lResults = AnalyzeStatement(
                                            ((lUserRules.LimitSearchLength > 0 && lCombinedWeight == 0) && (pText.Length) > lUserRules.LimitSearchLength + lSearchIndex) ?
                                                GetLimitedLengthText(pText, lSearchIndex, lUserRules.LimitSearchLength) : pText,
                                                lKeyword, lMatch.Index + lMatch.Length - 1,
                                                lUserRules, 
                                                ref lCombinedWeight);
                                    if (lResults != null)
                                        return lResults;
                                    // Weight that did not reach TotalWeightTolerance for one
                                    // keyword builds up in lCombinedWeight across keywords.
                                    // Reaching CombinedWeightTolerance reports code 111 with every
                                    // keyword analysed so far, upper-cased and joined by ";", such
                                    // as "SELECT;UPDATE".
                                    if (lCombinedWeight >= lUserRules.CombinedWeightTolerance)
                                    {
                                        string lKeywordsFound = "";
                                        foreach (string lKeywordFound in lKeywordList)
                                        {
                                            if (lKeywordsFound.Length == 0)
                                                lKeywordsFound = lKeywordFound.ToUpper();
                                            else
                                                lKeywordsFound = lKeywordsFound + ";" + lKeywordFound.ToUpper();
                                        }
                                        return new AttackResults(
                                            111,
                                            false,
                                            "The Statement Detection Algorithm found the following initial SQL keywords with some supporting keywords, functions, and database element names: {0} {1}",
                                            lKeywordsFound,
                                            "[total weight: " + lCombinedWeight.ToString() + "; tolerance: " + lUserRules.CombinedWeightTolerance.ToString() + "]");
                                    }
                                }//plausible keyword
                            }//foreach lMatch
                        }//if lMatches.Count > 0
                    }//at least pSQLDetectionLevel-Low
                }//if pSQLDetectionLevel > SQLDetectionLevel.Low

                //** Common Hacking Techniques - Found after a lead quote
                if (lLeadQuoteIndex > -1 && !SentenceEnd(pText, lLeadQuoteIndex + 1, true))
                {
                    // The quote tests run only when a lead quote exists and the character after it
                    // is not . ? or ! followed by a space, a line break or the end. In "end'.
                    // next" they are skipped.
                    bool lCHPFound = false; // set to true to skip testing an item
                    int lStart = lLeadQuoteIndex + 1;
                    // From here on, ^ in the patterns means "right after the lead quote", and with
                    // Multiline also after any later line break.
                    string lSearchText = pText.Remove(0, lStart); //this search starts after the lead quote

                    // This needs a terminator (--, ; or a line break) right after the quote, then
                    // the keyword, then another terminator on the same line. For "x'; drop table
                    // t--" the search text is "; drop table t--". Group 3 is "drop", because
                    // groups 1 and 2 are the terminator and the optional separator.
                    Match lMatch = fFindCHPLeadDangerousKeywords.Match(lSearchText);
                    if (lMatch.Success)
                    {
                        return new AttackResults(
                            200,
                            false,
                            "Common hacking pattern: single quote (') followed by the dangerous sql keyword [{0}] and a statement terminator.",
                            lMatch.Groups[3].Value);
                    }

                    lMatch = fFindCHPPatternsAfterLeadQuote.Match(lSearchText);
                    if (lMatch.Success)
                    {
                        // Turns the match end into a pText index that points at the non-word
                        // character after the keyword. For "a' or 1=1--" the quote is at 1, so
                        // lStart starts at 2. The match " or " has length 4, giving lStart = 0 + 4
                        // - 1 + 2 = 5.
                        lStart = lMatch.Index + lMatch.Length - 1 + lStart;
                #region Test for SQL Comment after the CHPs
                        // Only a "--" at or after lStart counts, and the last one in the text is
                        // the one used.
                        int lSQLCommentIndex = pText.LastIndexOf("--");
                        if (lSQLCommentIndex >= lStart)
                        {
                            // Group 2 ends with the non-word character that closed the keyword, so
                            // that character is trimmed off: "or " becomes "or". Group 1 is the
                            // optional separator.
                            string lKeyword = lMatch.Groups[2].Value;
                            if (lKeyword != ";")
                                lKeyword = lKeyword.Substring(0, lKeyword.Length - 1);
                            // Below MediumLow, the pattern is reported only when something from
                            // fFindOperatorElements lies between lStart and the first "-" of the
                            // comment. In "a' or 1=1--" the range " 1=1-" holds "=", so code 201
                            // follows. In "a' or x--" lCHPFound is set instead and the remaining
                            // tests are skipped.
                            if (pSQLDetectionLevel < SQLDetectionLevel.MediumLow)
                            {
                                int lLength = lSQLCommentIndex - lStart;
                                if (lLength > 0)
                                {
                                    lMatch = fFindOperatorElements.Match(pText, lStart, lLength+1);
                                    if (!lMatch.Success)
                                        lCHPFound = true;
                                }
                                else
                                    lCHPFound = true;
                            }
                            if (!lCHPFound)
                            {
                                return new AttackResults(
                                    201,
                                    false,
                                    "Common hacking pattern: single quote (') followed by [{0}] with a SQL Comment (--) later in the text.",
                                    lKeyword);
                            }
                        }//if found SQL Comments
                #endregion
                    }// not match
                    else if (pSQLDetectionLevel < SQLDetectionLevel.Medium)
                    {
                        // Without a pattern after the quote, levels below Medium stop the quote
                        // tests here.
                        lCHPFound = true;
                    }

                    #region Test for after CHPS that were not found, but we need to still do
                    if (!lCHPFound)
                    {
                        //############ SQL Comments after Lead-quote
                        int lSQLCommentIndex = pText.LastIndexOf("--");

                        // Any "--" from lStart onward after a lead quote is code 202. lStart is
                        // still the character just after the quote unless the pattern match above
                        // moved it.
                        if (lSQLCommentIndex >= lStart)
                        {
                            return new AttackResults(
                                    202,
                                    false,
                                    "Common hacking pattern: single quote (') with a SQL Comment (--) later in the text.");
                        }
                        //############ SQL keyword operators after Lead-quote
                        int lNextQuote = pText.LastIndexOf("'");
                        // lNextQuote is the last quote in the text. When it is the lead quote
                        // itself there is no closing quote, so the operator, keyword and function
                        // tests are skipped.
                        if (lNextQuote > lLeadQuoteIndex)
                        {
                            MatchCollection lMatches = null;
                            // Below MediumLow, only an operator directly before the closing quote
                            // counts. For example, "a' or b='" reports "=".
                            if (pSQLDetectionLevel < SQLDetectionLevel.MediumLow)
                            {
                                string lSubText = pText.Substring(0, lNextQuote + 1);
                                lMatch = fFindOperatorBeforeQuote.Match(lSubText);
                                if (lMatch.Success)
                                {
                                    return new AttackResults(
                                        210,
                                        false,
                                        "Common hacking pattern: single quote (') followed by [{0}] and another single quote.",
                                        lMatch.Groups[1].Value.Trim());
                                }
                            }
                            else 
                            {
                                // Found cases where a keyword with white space between two quotes with a space is not reported
                                // properly. For example: 'Cherry College' and '''
                                lMatches = fFindOperatorElements.Matches(pText, lStart);
                                // Other levels report the first operator element found from
                                // lStart, as long as it does not come after the last quote.
                                if (lMatches != null && lMatches.Count > 0)
                                {
                                    if (lNextQuote >= lMatches[0].Index)
                                    {
                                        return new AttackResults(
                                            210,
                                            false,
                                            "Common hacking pattern: single quote (') followed by [{0}] and another single quote.",
                                            lMatches[0].Value.Trim());
                                    }
                                }
                            }

                            //############ SQL Functions after Lead-quote
                            if (pSQLDetectionLevel != SQLDetectionLevel.High) //done to speed up High
                            {
                                // The dangerous keyword must come before the last quote, start a
                                // phrase and not end a sentence. Groups[2] is the keyword because
                                // group 1 is the leading (^|\W).
                                lMatches = fFindDangerousSQLKeywords.Matches(pText, lStart);
                                if (lMatches != null && lMatches.Count > 0)
                                {
                                    int lSQLFunctionIndex = lMatches[0].Groups[2].Index;
                                    if (lNextQuote > lSQLFunctionIndex &&
                                        SentenceStart(pText, lSQLFunctionIndex) &&
                                        !SentenceEnd(pText, lSQLFunctionIndex+lMatches[0].Groups[2].Length, false))
                                    {
                                        return new AttackResults(
                                            211,
                                            false,
                                            "Common hacking pattern: single quote (') followed by the dangerous SQL keyword [{0}] and another single quote.",
                                            lMatches[0].Groups[2].Value);
                                    }
                                }
                            }
                            if (fFindCommonSQLFunctions != null)
                            {
                                // The function is reported as the trimmed match plus ")", so "
                                // count(" shows as "count()". It must appear before the last
                                // quote.
                                lMatches = fFindCommonSQLFunctions.Matches(pText, lStart);
                                if (lMatches != null && lMatches.Count > 0 && lNextQuote > lMatches[0].Index)
                                {
                                    return new AttackResults(
                                            212,
                                            false,
                                            "Typical hacking pattern: single quote (') followed by the SQL function [{0}] and another single quote.",
                                            lMatches[0].Value.Trim() + ")");
                                }
                            }
                        }//end if lNextQuote
                    }//end if lCHPFound
                    #endregion
                }//pText has lead quote and no Trailing Flow construct and contains Single Quote

            }//if pText not blank
            return null;
        }//method: FindSQLInjection
        /// <summary>
        /// Determines if pFirstCharIndex found at this index in pText is the actual first character of a word. This 
        /// differs from IsWordStart because you must supply the index of the start of the word
        /// instead of the character after it.
        /// For example: SentenceStart("use pubs", 0) returns true.
        /// </summary>
        protected static bool SentenceStart(string pText, int pFirstCharIndex)
        {
            // Only a single space before the word is examined. If the character before that space
            // is a letter, the word counts as a start only when the text before the space ends in
            // if, else, while, begin, end or case, checked as a suffix. So "weekend select" counts
            // and "please select" does not. A digit or one of . ? ! , before the space means not a
            // start. Anything else, or an index below 2, means a start.
            if (pFirstCharIndex >= 2 && pText[pFirstCharIndex-1] == ' ')
            {
                char lChar = pText[pFirstCharIndex - 2];
                if (char.IsLetter(lChar))
                {
                    string lSubString = pText.Substring(0, pFirstCharIndex - 1);
                    return fFindTrialingFlowSQLKeyword.IsMatch(lSubString);
                }
                else if (char.IsDigit(lChar) || ".?!,".IndexOf(lChar) > -1)
                {
                    return false;
                }
            }
            return true;
        }//method: SentenceStart
        /// <summary>
        /// Determines if pText has a term at pCharAfterTermIndex followed by white space. Used in determining if that term
        /// is a sentence end. ',' and '\n\r ' are the only valid terms it looks for (the ' is optionally ignored since
        /// we know the term is after a word).
        /// </summary>
        protected static bool SentenceEnd(string pText, int pCharAfterTermIndex, bool pIgnoreComma)
        {
            // Returns true when the character at the index is . ? or ! (or a comma, unless
            // pIgnoreComma is set) and is either last or followed by a space, \n or \r. An index
            // at or past the end gives false. For example, "pubs. x" at index 4 gives true.
            if (pCharAfterTermIndex < pText.Length)
            {
                bool lPassTest = false;
                if (pIgnoreComma)
                {
                    if (".?!".IndexOf(pText[pCharAfterTermIndex]) > -1)
                        lPassTest = true;
                }
                else
                {
                    if (",.?!".IndexOf(pText[pCharAfterTermIndex]) > -1)
                        lPassTest = true;
                }
                if (lPassTest)
                {
                    if (pText.Length > pCharAfterTermIndex+1)
                    {
                        if (" \n\r".IndexOf(pText[pCharAfterTermIndex+1]) > -1)
                        {
                            return true;
                        }
                    }
                    else // last character so its pass
                    {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }//method: SentenceEnd
        /// <summary>
        /// Reduces the length of the text we search by ignoring comments. They don't count toward the length. 
        /// At the end, it returns the text. It includes as much as pText if there is less to pLimitSearchLength.<br />
        /// It starts looking for the end of the search text at pLeadQuoteIndex, which is the index of the lead quote. 
        /// If pLeadQuoteIndex is > 0, it adds it to the counts accounting for any comments between it and the lead quote.
        /// </summary>
        protected static string GetLimitedLengthText(string pText, int pLeadQuoteIndex, int pLimitSearchLength)
        {
            int lCount = 0;
            int lCommentDepth = 0;
            int lBeginCommentIndex = -1;
            MatchCollection lMatches = fFindLimitSearchSymbols.Matches(pText, pLeadQuoteIndex);
            foreach (Match lMatch in lMatches)
            {
                Group lGroup = lMatch.Groups[1];
                if (lGroup.Value == "/*")
                {
                    lCommentDepth++;
                    if (lCommentDepth == 1)
                        lBeginCommentIndex = lGroup.Index;
                }
                else if (lGroup.Value == "*/")
                {
                    if (lCommentDepth > 0)
                    {
                        lCommentDepth--; 
                        if (lCommentDepth == 0)
                        {
                            lCount = lCount + lGroup.Index  + 1 - lBeginCommentIndex;
                            lBeginCommentIndex = -1;
                        }
                    }
                }
                else if (lCommentDepth == 0)
                {
                    lCount += lGroup.Length;
                }
            }//for each Match
            // When the start index sits on a quote, the returned text begins right after it.
            if (pText[pLeadQuoteIndex] == '\'') //only occurs if pLeadQuoteIndex found at = 0.
                pLeadQuoteIndex++;
            // If the limit reaches past the end, the text comes back whole, or from the start
            // index onward.
            if (pLeadQuoteIndex + lCount + pLimitSearchLength >= pText.Length)
            {
                if (pLeadQuoteIndex == 0) 
                    return pText;
                else 
                    return pText.Substring(pLeadQuoteIndex, pText.Length - pLeadQuoteIndex);
            }
            else
                return pText.Substring(pLeadQuoteIndex, lCount + pLimitSearchLength);
        }//method: GetLimitedLengthText
        /// <summary>
        /// Reduces the text by removing comments. This method takes into account nested SQL comment sequences.
        /// This is called repeatedly in the process of detecting an attack. See GetLimitedLengthText for the details
        /// that also explain pLeadQuoteIndex and nested comments.
        /// </summary>
        protected static string RemoveCommentsFromText(string pText, int pLeadQuoteIndex)
        {
            StringBuilder lStringBuilder = new StringBuilder(pText.Length);
            int lCommentDepth = 0;
            int lBeginCommentIndex = -1;
            int lDashCommentIndex = -1;
            int lBeginTextIndex = 0;
            MatchCollection lMatches = fFindCommentsToRemove.Matches(pText);
            foreach (Match lMatch in lMatches)
            {
                Group lGroup = lMatch.Groups[1];
                if (lGroup.Value == "/*")
                {
                    if (lDashCommentIndex == -1)
                    {
                        lCommentDepth++;
                        if (lCommentDepth == 1)
                        {
                            lBeginCommentIndex = lGroup.Index;
                            int lLength = lBeginCommentIndex - lBeginTextIndex;
                            if (lLength > 0)
                            {
                                lStringBuilder.Append(pText, lBeginTextIndex, lLength);
                            }
                        }
                    }
                }
                else if (lGroup.Value == "*/")
                {
                    if (lDashCommentIndex == -1 && lCommentDepth > 0)
                    {
                        lCommentDepth--;
                        if (lCommentDepth == 0)
                        {
                            lBeginTextIndex = lGroup.Index + 2;
                            lBeginCommentIndex = -1;
                            lStringBuilder.Append(" "); // in case it wasn't there
                        }
                    }
                }
                else if (lCommentDepth == 0 && lGroup.Index != pLeadQuoteIndex) // @' will match as pLeadQuoteIndex finds it as quote index
                {
                    if (lDashCommentIndex == -1)
                    {
                        lDashCommentIndex = lGroup.Index;
                    }
                    else
                    {
                        lDashCommentIndex = -1;
                    }
                }
                else if (lGroup.Index == pLeadQuoteIndex && lCommentDepth > 0) // we want to drop comments prior to this
                {
                    int lLength = pLeadQuoteIndex - lBeginTextIndex;
                    if (lLength > 0)
                    {
                        lStringBuilder.Append(pText, lBeginTextIndex, lLength);
                    }
                    lBeginTextIndex = pLeadQuoteIndex;
                    lBeginCommentIndex = -1;
                }
            }//for each Match
            if (lBeginTextIndex < pText.Length) 
            {
                lStringBuilder.Append(pText, lBeginTextIndex, pText.Length - lBeginTextIndex);
            }
            return lStringBuilder.ToString();
        }//method: RemoveCommentsFromText
        /// <summary>
        /// Once pText has an initial keyword and a lead quote is found is not closed off, this method is called to detect SQL Injection attacks.<br />
        /// It searches for an initial keyword like select, then looks for database element names, functions, and supporting keywords and weights
        /// them all. If the weight is above a specific value, it flags an attack. You can modify these keywords and the relationship between initial
        /// keywords and supporting keywords in your program. <br />
        /// Returns an AttackResults if it finds a true attack. If not found but is close, adds the weight to pCombinedWeight.<br />
        /// If not found, it returns null.
        /// </summary>
        /// <param name="pText">Text to examine.</param>
        /// <param name="pInitialKeyword">The intial keyword. For example "select"</param>
        /// <param name="pStartIndex">The place to start the scan.</param>
        /// <param name="pRules">contains the various weights and rules for determining if an attack has occured</param>
        /// <param name="pCombinedWeight">ref parameter containing all the weights of all the initial keywords followed by a lead quote; cleared
        /// by the caller if not returned as an injection attack.</param>
        protected static AttackResults AnalyzeStatement(string pText, string pInitialKeyword, int pStartIndex, 
            DetectionLevelRules pRules, ref int pCombinedWeight)
        {
            // A start index at or past the end returns null and adds no weight.
            if (pStartIndex >= pText.Length)
                return null;
            int lTotalWeight = 0;
            ArrayList lFindList = new ArrayList(); //collects the list of items found - prevents us from matching and weighting a single keyword repetitively.
            // With MinDatabaseElements at 0, the function and supporting-keyword scans always run.
            // Otherwise they need that many distinct element names, or at least one SQL function.
            bool lTestSQLFunctionsAndWeightedKeywords = pRules.MinDatabaseElements == 0;
            // *LOOK*DATABASE ELEMENTS
            if (fFindDatabaseElementNames != null)
            {
                int lDBWeight = 0;
                MatchCollection lMatches = fFindDatabaseElementNames.Matches(pText, pStartIndex);
                if (lMatches != null)
                {
                    foreach (Match lMatch in lMatches)
                    {
                        // A name preceded by a letter or digit is part of a longer word and is
                        // skipped.
                        if (!char.IsLetterOrDigit(pText, lMatch.Index - 1))  // can't be in the middle of a word
                        {
                            Group lGroup = lMatch.Groups[1];
                            // A name followed by . ? or ! and then a space or the end, as in
                            // "pubs. ", is skipped.
                            if (!SentenceEnd(pText, lGroup.Index + lGroup.Length, true))// word shouldn't be a sentence end (ex. pubs. )
                            {
                                string lKeyword = lGroup.Value.ToLower();
                                // lFindList stops any item from being weighted twice. Names are
                                // stored in lower case, functions in upper case with ")", and
                                // supporting keywords in upper case.
                                if (lFindList.IndexOf(lKeyword) <= -1)
                                {
                                    lFindList.Add(lKeyword);
                                    lTotalWeight = lTotalWeight + pRules.DatabaseElementWeight;
                                    lDBWeight++;
                                }
                            }//not sentence end
                        }//not in word
                    }//foreach lMatch
                }//if lMatches !null
                if (!lTestSQLFunctionsAndWeightedKeywords && lDBWeight >= pRules.MinDatabaseElements) //next scan only happens if this is true.
                {
                    lTestSQLFunctionsAndWeightedKeywords = true;
                }
            }// if fFindDatabaseElementNames != null


            // *LOOK*KEYWORD SQL FUNCTIONS - not a supporting keyword
            if (pRules.SQLFunctionWeight > 0 && fFindCommonSQLFunctions != null)
            {
                MatchCollection lMatches = fFindCommonSQLFunctions.Matches(pText, pStartIndex);
                if (lMatches != null)
                {
                    foreach (Match lMatch in lMatches)
                    {
                        // For example, " count(" becomes "COUNT()".
                        string lKeyword = lMatch.Value.Trim().ToUpper() + ")";
                        if (lFindList.IndexOf(lKeyword) <= -1)
                        {
                            lFindList.Add(lKeyword);
                            lTotalWeight = lTotalWeight + pRules.SQLFunctionWeight;
                            lTestSQLFunctionsAndWeightedKeywords = true;
                        }
                    }//foreach lMatch
                }//if lMatches !null
            }//if pRules.SQLFunctionWeight > 0


            // *LOOK*SCAN THROUGH KEYWORDS - supporting keywords
            if (lTestSQLFunctionsAndWeightedKeywords)
            {
                WeightedKeyword lWeightedKeyword = (WeightedKeyword) fWeightedKeywords[pInitialKeyword];
                MatchCollection lMatches = lWeightedKeyword.GetMatches(pText, pStartIndex);
                if (lMatches != null && lMatches.Count > 0)
                {
                    foreach (Match lMatch in lMatches)
                    {
                        string lKeyword = "";
                        Group lGroup = lMatch.Groups[2];
                        if (lGroup.Success)
                        {
                            // A supporting keyword is skipped when a letter or digit comes right
                            // before it, or when it is followed by , . ? or ! and then a space or
                            // the end.
                            if (char.IsLetterOrDigit(pText, lGroup.Index - 1) || // can't be in the middle of a word
                                SentenceEnd(pText, lGroup.Index + lGroup.Length, false)) // word should be a sentence end (ex. or. )
                            {
                                continue;
                            }
                            lKeyword = lGroup.Value.ToUpper();
                        }
                        else
                        {
                            lKeyword = lMatch.Value;
                        }
                        if (lFindList.IndexOf(lKeyword) <= -1)
                        {
                            lFindList.Add(lKeyword);
                            // The weight is looked up in lower case because lFindList holds
                            // upper-case text.
                            int lWeight = lWeightedKeyword.GetWeight(lKeyword.ToLower());
                            lTotalWeight = lTotalWeight + lWeight;
                        }
                    }//foreach lMatch
                }//if lMatches !null

                // ANALYZE THE TOTAL WEIGHT FOR THIS INITIAL KEYWORD
                if (lTotalWeight >= pRules.TotalWeightTolerance && lFindList.Count >= pRules.MinElementsFound)
                {
                    // This is reached only when the total weight and the count of distinct items
                    // both meet their limits. For example, select followed by from (8) and where
                    // (6) weighs 14, which passes a tolerance of 10 when two items are enough.
                    string lKeywordsFound = "";
                    foreach (string lKeywordFound in lFindList)
                    {
                        if (lKeywordsFound.Length == 0)
                            lKeywordsFound = lKeywordFound;
                        else
                            lKeywordsFound = lKeywordsFound + ";" + lKeywordFound;
                    }
                    return new AttackResults(
                            110,
                            false,
                            "{0} statement detected by the Statement Detection Algorithm. The keyword '{0}' was followed by these SQL keywords, functions, and database element names: {1}",
                            pInitialKeyword.ToUpper(),
                            lKeywordsFound + " [total weight: " + lTotalWeight.ToString() + 
                            "; tolerance: " + pRules.TotalWeightTolerance.ToString()+"]");
                }
                else
                {
                    // With enough items but too little weight, the full weight is added to the
                    // combined total. With fewer items, only 1 is added if anything weighed at
                    // all, so a lone "from" (8) adds 1.
                    if (lFindList.Count >= pRules.MinElementsFound) 
                    {
                        //lTotalWeight >= pCombinedTolerance is situation where the initial keyword
                        //doesn't get reported. Don't allow this case to add to it, since when it
                        //is reported, the total can generate false positives
                        pCombinedWeight = pCombinedWeight + lTotalWeight;
                    }
                    else if (lTotalWeight > 0)
                    {
                        pCombinedWeight++;                        
                    }
                }
            }//if lTestSQLFunctionsAndWeightedKeywords
            return null; //found nothing
        }//method: AnalyzeStatement

        /// <summary>
        /// Reports an attack when pText contains one of the DatabaseElementNames.
        /// </summary>
        public static AttackResults DetectDatabaseElementNames(string pText)
        {
            // Blank or whitespace-only text returns null without calling Prepare.
            if (pText.Trim().Length == 0)
                return null;
            Prepare();
            if (fFindDatabaseElementNames != null && fFindDatabaseElementNames.IsMatch(pText))
            {
                return new AttackResults(
                    110,
                    true,
                    "Detected database element name.");
            }
            return null;
        }//method: DetectDatabaseElementNames

        //****************************************
        // Detection Options
        //****************************************
        /// <summary>
        /// This method contains the core code for FindScriptInjection. <see cref="InjectionDetection.FindScriptInjection"/> has the documentation
        /// </summary>
        public static AttackResults FindScriptInjection(string pText, HTMLTagMode pHTMLTagMode,
            string pHTMLTags)
        {
            if (pText.Trim().Length > 0)
            {
                Prepare();
                
                // Check CHPs that must examine URI encoded text or use quotes
                if (fFindUrlEscapeCodes.IsMatch(pText))
                {
                    // Decoding runs URL first, then numeric HTML codes, then URL again. So
                    // "&#37;3Cscript" becomes "%3Cscript" and then "<script" before the tag tests.
                    pText = System.Web.HttpUtility.UrlDecode(pText);
                }
                
                if (fFindEscapeCodes.IsMatch(pText))
                {
                    pText = System.Web.HttpUtility.HtmlDecode(pText);
                    if (fFindUrlEscapeCodes.IsMatch(pText))
                    {
                        pText = System.Web.HttpUtility.UrlDecode(pText);
                    }
                }

                // In this mode any < or > fails, whether or not it forms a tag.
                if ((pHTMLTagMode == HTMLTagMode.AllIllegal_NoLTGT))
                {
                    if (fFindLTGTChars.IsMatch(pText))
                    {
                        return new AttackResults(
                                1100,
                                false,
                                "Text contains < or > character. Your rules do not permit these characters.");
                    }
                }
                else
                {
                    // Group 1 is the tag name. It must be followed by whitespace, "/", ">" or a
                    // line end, so "<b>" counts as a tag and "< b>" does not.
                    MatchCollection lMatches = fFindAllTags.Matches(pText);
                    if (lMatches != null && lMatches.Count > 0)
                    {
                        if (pHTMLTagMode == HTMLTagMode.AllIllegal)
                        {
                            return new AttackResults(
                                    1101,
                                    false,
                                    "A tag was found. Your rules do not permit any tags.");
                        }
                        else
                        {
                            // pHTMLTags is a ";"-separated list of tag names. It is validated only
                            // once a tag has been found.
                            if (pHTMLTags.IndexOf(" ") > -1)
                                throw new ArgumentException("HTMLTags parameter cannot contain any spaces");
                            if (pHTMLTags.IndexOf("<") > -1)
                                throw new ArgumentException("HTMLTags parameter cannot contain the < or > characters. Only use the tag name.");
                            Regex lCustomRegEx = null;
                            // AllLegal checks only IllegalTags, and an empty pHTMLTags builds no
                            // custom Regex.
                            if (pHTMLTags.Length > 0 && pHTMLTagMode != HTMLTagMode.AllLegal)
                            {
                                lCustomRegEx = new Regex("^(" + pHTMLTags.Replace(";", "|") + ")$", RegexOptions.IgnoreCase);
                            }
                            foreach (Match lMatch in lMatches)
                            {
                                if (lMatch.Groups.Count >= 2)
                                {
                                    string lTag = lMatch.Groups[1].Value;
                                    // IllegalTags is checked first and wins over pHTMLTags, so a
                                    // listed tag is a severe 1010 even if pHTMLTags names it.
                                    if (fTestIllegalTags != null && fTestIllegalTags.IsMatch(lTag))
                                    {
                                        return new AttackResults(
                                            1010,
                                            true,
                                            "GarlaNia.DES.Security.Globals.IllegalTags matched to this tag: {0}",
                                            lTag);
                                    }
                                    else if (lCustomRegEx != null)
                                    {
                                        bool lMatched = lCustomRegEx.IsMatch(lTag);
                                        if (lMatched && pHTMLTagMode == HTMLTagMode.LegalExceptTags)
                                        {
                                            return new AttackResults(1111, false,
                                                    "Found an illegal tag: {0}",
                                                    lTag);
                                        }
                                        else if (!lMatched && pHTMLTagMode == HTMLTagMode.IllegalExceptTags)
                                        {
                                            return new AttackResults(1111, false,
                                                    "Found an illegal tag: {0}",
                                                    lTag);
                                        }
                                    }
                                    else if (pHTMLTagMode == HTMLTagMode.IllegalExceptTags)
                                    {
                                        // IllegalExceptTags with an empty pHTMLTags rejects every
                                        // tag.
                                        return new AttackResults(1111, false,
                                                "Found an illegal tag: {0}",
                                                lTag);
                                    }
                                }//got 2 groups
                            }//for each found tag
                        }//AllowTags or nonother case we don't need to compare to
                    }//no tags found
                }//AllowAll case we don't need to compare to

                // Custom script expressions run on the decoded text, after the tag checks and
                // before the attribute checks. The first match decides the result.
                if (fCustomScriptExpressions != null)
                {
                    foreach(CustomExpression lExpression in fCustomScriptExpressions)
                    {
                        if (lExpression.Regex.IsMatch(pText))
                        {
                            if (lExpression.ErrorMessage.Length > 0)
                                return new AttackResults(lExpression.ErrorCode != 0 ?
                                        lExpression.ErrorCode : 1900,
                                        lExpression.SevereError, "Custom regular expression found this: {1}", "", lExpression.ErrorMessage);
                            else
                                return new AttackResults(lExpression.ErrorCode != 0 ?
                                    lExpression.ErrorCode : 1901, lExpression.SevereError, "Custom regular expression [{1}] found a match.", "", lExpression.Expression);
                        }//found match
                    }//foreach
                }//if CustomScriptExpressions

                //-- SRC | Other - these 2 expressions can return a severe error found in the return object.
                if (fFindIllegalAttributes != null)
                {
                    // Group 1 holds the name when it starts a line, and group 2 when it follows
                    // whitespace or a quote. For example, "<a onclick=x>" gives "onclick" from
                    // group 2. The name must be followed directly by "=".
                    Match lMatch = fFindIllegalAttributes.Match(pText);
                    if (lMatch.Success)
                    {
                        return new AttackResults(1020,
                            true, "GarlaNia.DES.Security.Globals.IllegalAttributes matched to this attribute: {0}. This text may not be contained in an HTML tag.",
                            lMatch.Groups[1].Value.Length > 0 ? lMatch.Groups[1].Value : lMatch.Groups[2].Value);
                    }
                }//if defined Illegal attributes
                if (fFindAttrContents != null)
                {
                    // Matched anywhere in the text, not only inside a tag.
                    Match lMatch = fFindAttrContents.Match(pText);
                    if (lMatch.Success)
                    {
                        return new AttackResults(1030,
                            true, "GarlaNia.DES.Security.Globals.IllegalAttributeContents matched to these attribute contents: {0}. This text may not be contained in an HTML tag.", lMatch.Groups[1].Value);
                    }
                }//if defined Illegal attribute values
            }//text has stuff in it
            return null;
        }

        /// <summary>
        /// Confirms that the current page in the Browser Type given has Input Security licensed and contains the compiled Input Security resource. 
        /// Checks that all controls on the page are both configured with proper licenses, and support the browser type.
        /// DESException is staged if there is any problem. Once this validation is made, no more testing is performed by this page.
        /// </summary>
        public static void CheckLicensing()
        {
            CheckInitialized();
            GarlaNia.DES.Globals.Page.RequiresInputSecurity();
        }//method: CheckLicensing

        /// <summary>
        /// Executes the cleanup process of pText to remove injection attack text. It can do it for SQL and for Script Injection attacks. 
        /// This version will test pText to make sure it is not longer than pMaxLength, when pMaxLength has been set to >0.
        /// </summary>
        public static string CleanupInput(string pOriginal, bool pCleanupSQL, bool pCleanupScript,
            int pMaxLength,
            LengthFailure pLengthFailure)
        {
            // Empty input returns "" before any length check.
            if (pOriginal.Length == 0)
                return "";
            if (pCleanupSQL)
            {
                // Quotes are doubled first. Then every "--" is removed, repeating until none is
                // left, so "a---b" becomes "a-b".
                pOriginal = pOriginal.Replace("'", "''");
                pOriginal = pOriginal.Replace("--", "");
                for (; pOriginal.IndexOf("--") > -1; pOriginal = pOriginal.Replace("--", "")) ;
                // cascades, ex. ---, to remove more
            }
            if (pCleanupScript)
            {
                pOriginal = HttpContext.Current.Server.HtmlEncode(pOriginal);
            }
            // The length is checked after cleanup, so doubled quotes and HTML codes count. "it's"
            // becomes "it''s" (5 characters) and fails a pMaxLength of 4. A pMaxLength of 0 or
            // less skips the check, and any LengthFailure other than Exception returns null.
            if (pMaxLength > 0 && pMaxLength < pOriginal.Length)
            {
                if (pLengthFailure == LengthFailure.Exception)
                    throw new DESException("The cleaned-up text exceeds the maximum length.");
                else
                    pOriginal = null; //ex:Blank value
            }
            return pOriginal;
        }//method: CleanupInput - 5 params
        /// <summary>
        /// Executes the cleanup process of pText to remove injection attack text. It can do it for SQL and for Script Injection attacks. 
        /// Use this method if there is no need to test the length of the cleaned text.
        /// </summary> 
        public static string CleanupInput(string pOriginal, bool pCleanupSQL, bool pCleanupScript)
        {
            // Passing 0 as pMaxLength turns the length check off.
            return CleanupInput(pOriginal, pCleanupSQL, pCleanupScript, 0, LengthFailure.Null);
        }//method: CleanupInput - 3 params

        /// <summary>
        /// This method contains the core code for CleanupInputKeepingTags. <see cref="ValidCharsHDCategory.CleanupInputKeepingTags"/> 
        /// has the documentation. It differs from that method in that its behavior is more typical of cleanup, which is that
        /// it looks for tags that match the list given to it and ignores all others that are not on that list.
        /// </summary>
        public static string CleanupInputKeepingTags(string pOriginal, string pValidTags, 
            CleanupTagRule pCleanupTagRule)
        {
            // Tag names are ";"-separated and used as regex alternatives. Any list containing
            // "script", even inside a longer name such as "noscript", is rejected.
            pValidTags = pValidTags.ToLower().Replace(";", "|");
            if (pValidTags.IndexOf("script") > -1)
                throw new ArgumentException("The <script> tag is never permitted in CleanupInputKeepingTags as a valid tag. It is simply too dangerous.");
            Prepare();
            // A kept tag's name must be followed by whitespace, "/", ">" or "|", since "|" is also
            // in the character class.
            Regex lTagTest = new Regex("^</?(" + pValidTags + ")[\\s|/|>]",
                RegexOptions.IgnoreCase);
            HttpServerUtility lServer = HttpContext.Current.Server;
            StringBuilder lSB = new StringBuilder();
            int lBeginIndex = 0;
            int lEndIndex = pOriginal.Length;
            // Only "<...>" spans count as tags. Everything between them, including a lone "<" with
            // no ">", is HTML-encoded.
            MatchCollection lMatches = fFindCleanupTags.Matches(pOriginal);
            foreach (Match lMatch in lMatches)
            {
                if (lMatch.Index > lBeginIndex)
                {
                    lSB.Append(lServer.HtmlEncode(pOriginal.Substring(lBeginIndex, lMatch.Index - lBeginIndex)));
                }
                lBeginIndex = lMatch.Index;
                if (lTagTest.IsMatch(lMatch.Value))
                {
                    #region Tag is valid, keep it, but remove illegal stuff from the Features in the tag
                    // For a listed tag, RemoveTag drops it if it carries an on...= attribute or
                    // illegal content, and EncodeTag encodes it instead. Otherwise it is kept,
                    // with &#nnn; codes replaced by "!!". Unlisted tags are dropped under
                    // RemoveTag and encoded under EncodeTag. With "b" under RemoveTag,
                    // "<b>hi</b><i>" gives "<b>hi</b>".
                    switch (pCleanupTagRule)
                    {
                        case CleanupTagRule.RemoveTag:
                            if (!fFindCleanupIllegalAttributes.IsMatch(lMatch.Value))
                            {
                                lSB.Append(KillEscapeCodes(lMatch.Value));
                            }
                            break;
                        case CleanupTagRule.EncodeTag:
                            if (fFindCleanupIllegalAttributes.IsMatch(lMatch.Value))
                            {
                                lSB.Append(lServer.HtmlEncode(lMatch.Value));
                            }
                            else
                            {
                                lSB.Append(KillEscapeCodes(lMatch.Value));
                            }
                            break;
                    }//switch 
                    #endregion
                }
                else if (pCleanupTagRule == CleanupTagRule.EncodeTag)
                {
                    lSB.Append(lServer.HtmlEncode(lMatch.Value));
                }
                lBeginIndex = lMatch.Index + lMatch.Length;
            }//for each Match
            if (lEndIndex > lBeginIndex)
            {
                lSB.Append(lServer.HtmlEncode(pOriginal.Substring(lBeginIndex, lEndIndex - lBeginIndex)));
            }
            return lSB.ToString();
        }//method: CleanupInputKeepingTags

        /// <summary>
        /// This method differs from CleanupInputKeepingTags in that it does not take a list of valid tags
        /// but a list of invalid tags and optionally uses all Illegal Tags that are defined in the object.
        /// If pAddIllegalTags, then new pInvalidTags contains pInvalidTags and all Illegal Tags. Use the string format for entries,
        /// such as "script|object". This is because its using a regex design.
        /// </summary>
        public static string CleanupInputKeepingTags2(string pOriginal, string pInvalidTags, bool pAddIllegalTags, 
            CleanupTagRule pCleanupTagRule)
        {
            pInvalidTags = pInvalidTags.ToLower().Replace(";", "|");
            Prepare();
            if (pAddIllegalTags)
            {
                // Uses IllegalTags as it stands at call time.
                foreach(string lStr in IllegalTags)
                {
                    if (pInvalidTags.Length > 0)
                        pInvalidTags = pInvalidTags + "|" + lStr;
                    else
                        pInvalidTags +=lStr;
                }
            }
            Regex lTagTest = new Regex("^</?(" +pInvalidTags +")[\\s|/|>]", 
                RegexOptions.IgnoreCase);
            HttpServerUtility lServer = HttpContext.Current.Server;
            StringBuilder lSB = new StringBuilder();
            int lBeginIndex = 0;
            int lEndIndex = pOriginal.Length;
            MatchCollection lMatches = fFindCleanupTags.Matches(pOriginal);
            foreach (Match lMatch in lMatches)
            {
                if (lMatch.Index > lBeginIndex)
                {
                    lSB.Append(lServer.HtmlEncode(pOriginal.Substring(lBeginIndex, lMatch.Index - lBeginIndex)));
                }
                lBeginIndex = lMatch.Index;
                // This is the test reversed: tags named in pInvalidTags, plus IllegalTags when
                // pAddIllegalTags is set, are dropped or encoded, and all others are kept after
                // the attribute check.
                if (!lTagTest.IsMatch(lMatch.Value))
                {
                    #region Tag is valid, keep it, but remove illegal stuff from the Features in the tag
                    switch (pCleanupTagRule)
                    {
                        case CleanupTagRule.RemoveTag:
                            if (!fFindCleanupIllegalAttributes.IsMatch(lMatch.Value))
                            {
                                lSB.Append(KillEscapeCodes(lMatch.Value));
                            }
                            break;
                        case CleanupTagRule.EncodeTag:
                            if (fFindCleanupIllegalAttributes.IsMatch(lMatch.Value))
                            {
                                lSB.Append(lServer.HtmlEncode(lMatch.Value));
                            }
                            else
                            {
                                lSB.Append(KillEscapeCodes(lMatch.Value));
                            }
                            break;
                    }//switch 
                    #endregion
                }
                else if (pCleanupTagRule == CleanupTagRule.EncodeTag)
                {
                    lSB.Append(lServer.HtmlEncode(lMatch.Value));
                }
                lBeginIndex = lMatch.Index + lMatch.Length;
            }//for each Match
            if (lEndIndex > lBeginIndex)
            {
                lSB.Append(lServer.HtmlEncode(pOriginal.Substring(lBeginIndex, lEndIndex - lBeginIndex)));
            }
            return lSB.ToString();
        }//method: CleanupInputKeepingTags2

        /// <summary>
        /// Replaces each numeric HTML escape code (&amp;#nnn;) in pOrigTag with "!!".
        /// Globals.Prepare must have been called first.
        /// </summary>
        protected static string KillEscapeCodes(string pOrigTag)
        {
            if (fFindEscapeCodes == null)
                throw new ArgumentException("Must call Globals.Prepare() first.");

            // For example, "<a title=&#60;>" becomes "<a title=!!>".
            return fFindEscapeCodes.Replace(pOrigTag, "!!");
        }//method: KillEscapeCodes
        /// <summary>
        /// HtmlDecode but preserve the tags. Rather then using HtmlDecode, which will decode 
        /// any and all encoded data, this will only decode data that is not inside a tag.
        /// </summary>
        public static string HTMLDecodePreserveTags(string pEncodedText)
        {
            Prepare();
            HttpServerUtility lServer = HttpContext.Current.Server;
            StringBuilder lSB = new StringBuilder();
            int lBeginIndex = 0;
            int lEndIndex = pEncodedText.Length;
            MatchCollection lMatches = fFindCleanupTags.Matches(pEncodedText);
            foreach (Match lMatch in lMatches)
            {
                if (lMatch.Index > lBeginIndex)
                {
                    lSB.Append(lServer.HtmlDecode(pEncodedText.Substring(lBeginIndex, lMatch.Index - lBeginIndex)));
                }
                // Tags are copied unchanged and only the text between them is decoded, so
                // "a&amp;b<br>c" gives "a&b<br>c".
                lSB.Append(lMatch.Value);
                lBeginIndex = lMatch.Index + lMatch.Length;
            }//for each Match
            if (lEndIndex > lBeginIndex)
            {
                lSB.Append(lServer.HtmlDecode(pEncodedText.Substring(lBeginIndex, lEndIndex - lBeginIndex)));
            }
            return lSB.ToString();
        }//method: HtmlDecodePreserveTags

        #region internal

        #region Core
        /// <summary>
        /// Indicates if CheckInitialized has run the SetupInputSecurity method. Used to prevent
        /// the operation from occuring more than once.
        /// </summary>
        protected static bool fInitialized = false;
        /// <summary>
        /// Set only by UseConfigFile and UseConfigFiles, and never cleared. While it is true,
        /// lazily created lists start empty.
        /// </summary>
        protected static bool fSettingsFromFile = false;
        protected static StringCollection fIllegalTags = null;
        protected static StringCollection fIllegalAttributes = null;
        protected static StringCollection fIllegalAttributeContents = null;

        protected static ArrayList fCustomScriptExpressions = null;
        protected static ArrayList fCustomSQLExpressions = null;
        /// <summary>
        /// MSSql unless changed, so IllegalSQLElements gets the SQL Server entries unless
        /// DatabaseTypes is changed before its first use.
        /// </summary>
        protected static DatabaseTypes fDatabaseTypes = DatabaseTypes.MSSql; //Default
        protected static StringCollection fIllegalSQLElements = null;
        protected static StringCollection fInitialSQLKeywords = null;
        protected static StringCollection fDangerousSQLKeywords = null;
        protected static StringCollection fDatabaseElementNames = null;
        protected static StringCollection fSQLFunctions = null;
        protected static Hashtable fErrorCodeDescriptions = null;
        protected static Hashtable fErrorCodeSeverity = null;
        /// <summary>
        /// Created up front with no defaults, so these getters never return null.
        /// </summary>
        protected static StringCollection fGoodProxyServerIPs = new StringCollection();
        protected static StringCollection fBadProxyServerIPs = new StringCollection();
        protected static StringCollection fQuickBlockIPs = new StringCollection();
        #endregion

        #region Prepared Objects
        /// <summary>
        /// Never reset. Once true, the Regex objects keep the lists they were built from, even if
        /// CheckInitialized runs the setup again.
        /// </summary>
        protected static bool fHasPrepared = false;
        protected static Regex fFindAllTags = null;
        protected static Regex fFindLTGTChars = null;

        protected static Regex fTestIllegalTags = null;
        protected static Regex fFindIllegalAttributes = null;
        protected static Regex fFindAttrContents = null;
        
        protected static Regex fFindIllegalSQLElements = null;
        protected static Regex fFindInitialSQLKeywords = null;
        protected static Regex fFindHackIndicator = null;

        protected static Regex fFindSDAInitialKeywords = null;
        /// <summary>
        /// Null until DefineWeightedKeyword or Prepare creates it. Keys are lower-case initial
        /// keywords.
        /// </summary>
        protected static Hashtable fWeightedKeywords = null;
        protected static Regex fFindLimitSearchSymbols = null;
        protected static Regex fFindCommentsToRemove = null;
        protected static Regex fFindDatabaseElementNames = null;
        protected static Regex fFindDangerousSQLKeywords = null;

        protected static Regex fFindCHPPatternsAfterLeadQuote = null;
        protected static Regex fFindCHPLeadDangerousKeywords = null;
        protected static Regex fFindOperatorElements = null;
        protected static Regex fFindOperatorBeforeQuote = null;

        protected static Regex fFindFieldName = null;


        protected static Regex fFindTrialingFlowSQLKeyword = null;
        protected static Regex fSQLComment = null;
        protected static Regex fFindSentenceEnd = null;
        protected static Regex fFindNonspace = null;
        protected static Regex fFindCommonSQLFunctions = null;
        protected static Regex fFindEscapeCodes = null;
        protected static Regex fFindUrlEscapeCodes = null;
        protected static Regex fFindCleanupTags = null;
        protected static Regex fFindCleanupIllegalAttributes = null;
        #endregion
        #endregion
    }//class
}
