using System;
using System.Text;
using System.Collections;
using System.Threading;
using System.Web.UI;

namespace GarlaNia.DES
{
  /// <summary>
  /// Used to build JavaScript that is rendered to the end user.
  /// This class has custom methods for handling the entry of common
  /// JavaScript code, such as strings, ints, bool, date, string converting the
  /// CR to <BR>, creating objects, Array and Function.
  /// 
  /// Example: Creating a function call that passes an array of objects, such as
  /// DES_Criteria.
  /// 
  /// fScriptBuilder.StartFunction("DES_AssignCriteriaArray");
  /// fScriptBuilder.StartArray();
  /// for (int index = 0; index < fCount; index++)
  /// {
  ///   fScriptBuilder.StartObject();
  ///  fScriptBuilder.RegisterValue("Text", ((fDESCriteria)fCal_CSS[index]).Text);
  ///  fScriptBuilder.RegisterValue("Code", ((DESCriteria)fCal_CSS[index]).Code);
  ///  fScriptBuilder.EndObject();
  ///  }
  ///  fScriptBuilder.EndArray();
  ///  fScriptBuilder.EndFunction();
  ///  This will output:
  ///  DES_AssignCriteriaArray( new Array({Text:'5',Code:'AG-5'},{Text:'5',Code:'AG-5'}) );
  /// </summary>
  /// <remarks>
  /// This class works by keeping a stack of how it will close out open symbols that
  /// it creates.  This makes it possible to create very complex code and not have to 
  /// track of where to exactly insert { ( [ and specify comma.  It just happens
  /// when you StartObject, StartArray and StartFunction.
  /// 
  /// Normally, when you create more than one property, you will need to call AddComma() before
  /// specifying the next property.  However, it will add it for you after creating an object
  /// or array.
  /// 
  /// When you call EndScript(), it will add the correct series of closing symbols to get to the "base".
  /// That last "open" function or start script flag typically would not be closed.  
  /// </remarks>
  public class ScriptBuilder {
    /// <summary>
    /// Contains what we're building.
    /// </summary>
    public StringBuilder fJavaScript;

    /// <summary>
    /// Snapshot of fClosures taken by MarkForUndo(); null until a mark exists and cleared again by
    /// Undo().
    /// </summary>
    protected Stack fUndoClosures;
    /// <summary>
    /// True while the next value is the first inside the current object, array or call, so
    /// AddComma() writes no separator for it.
    /// </summary>
    protected bool fFirstProperty = true;
    protected Stack fClosures = new Stack();
    /// <summary>
    /// Script length at the last MarkForUndo(); -1 means no mark is set, and Undo() throws in that
    /// state.
    /// </summary>
    protected int fUndoLen = -1;
    protected bool fUndoFirstProperty = true;

    /// <summary>
    /// Constructor
    /// </summary>
    public ScriptBuilder() {
      // Initing with an initial capacity reduces the amount of times that the SB is recreated
      // because of overflow.
      fJavaScript = new StringBuilder(500);
      }
    /// <summary>
    /// Constructor, creates the StringBuilder object with the specified size.
    /// </summary>
    /// <param name="pInitSize">Size in characters that the internal StringBuilder should be.</param>
    public ScriptBuilder(int pInitSize) {
      // pInitSize is only the starting capacity; the StringBuilder still grows past it as script
      // is added.
      fJavaScript = new StringBuilder(pInitSize);
      }
    /// <summary>
    /// Clears out anything in the ScriptBuilder and resets it
    /// </summary>
    public void Reset() {
      // A builder holding only one character is left as it is, closures and comma state included,
      // so Reset() is not a full clear for such short content.
      if (fJavaScript != null && fJavaScript.Length > 1) {
        fClosures.Clear();
        // The undo mark is not touched here, so a mark taken before Reset() still holds its old
        // length.
        fJavaScript = new StringBuilder(500);
        fFirstProperty = true;
        }
      }
    /// <summary>
    /// measures the size of the script
    /// </summary>
    public int Length {
      get { return fJavaScript.Length; }
      }
    /// <summary>
    /// Call this to immediately add a comma.  Generally, you do NOT need to use this, but
    /// if you made custom edits to the object, you may need to call this.
    /// </summary>
    public void AddComma() {
      // Every Register method calls this first, so a comma appears only between siblings. For
      // example, three calls inside "{" give "{a:1,b:2,c:3".
      if (!fFirstProperty) {
        fJavaScript.Append(",");
        }
      // From here on the next value in this level is preceded by a comma, until StartElement() or
      // FirstComma() resets it.
      fFirstProperty = false;
      }
    /// <summary>
    /// Call this to cause the next property to start without a comma.  Use this at the start
    /// when you want to add properties to an Array function, but the function concerns another function
    /// that doesn't use an Array (which starts with "new Array(" and ends with ")".)
    /// </summary>
    public void FirstComma() {
      // Only the comma state is reset; no symbol is written and the closure stack stays as it is.
      fFirstProperty = true;
      }
    /// <summary>
    /// Adds a string value as a key:'value' pair (pPropertyName:'pValue') and encodes characters to make
    /// it appear properly in a JavaScript string.
    /// </summary>
    /// <param name="pPropertyName">Property name</param>
    /// <param name="pValue">String Value</param>
    public virtual void RegisterValue(string pPropertyName, string pValue) {
      AddComma();
      // An empty name writes a bare quoted value, which is the form used for array elements and
      // function arguments.
      if (pPropertyName.Length > 0) {
        fJavaScript.Append(pPropertyName);
        fJavaScript.Append(":'");
        } else {
        fJavaScript.Append("'");
        }
      // Backslashes are doubled before quotes are escaped; in the other order the backslash added
      // for a quote would itself be doubled. For example, a\b'c becomes a\\b\'c. Line breaks are
      // not escaped here, which is why RegisterStringConvertCR() removes them first.
      fJavaScript.Append(pValue.Replace("\\", "\\\\").Replace("'", "\\'"));
      fJavaScript.Append("'");
      }
    /// <summary>
    /// Adds a string value as a key:'value' pair only when the string is not blank.
    /// </summary>
    /// <param name="pPropertyName">Property Name.</param>
    /// <param name="pValue">String Value</param>
    public virtual void RegisterStringWhenAssigned(string pPropertyName, string pValue) {
      // A null pValue throws here instead of being skipped; only an empty string adds nothing.
      if (pValue.Length > 0) {
        RegisterValue(pPropertyName, pValue);
        }
      }
    /// <summary>
    /// Adds the string without a property name first, this is used in arrays.
    /// Encodes characters to make it appear properly in a JavaScript string.
    /// </summary>
    /// <param name="pValue">Value</param>
    public virtual void RegisterValue(string pValue) {
      RegisterValue("", pValue);
      }
    /// <summary>
    /// Adds a integer value as a key:value pair (pPropertyName:pValue)
    /// </summary>
    /// <param name="pPropertyName">Property Name.</param>
    /// <param name="pValue">Value</param>
    public virtual void RegisterValue(string pPropertyName, int pValue) {
      AddComma();
      if (pPropertyName.Length > 0) {
        fJavaScript.Append(pPropertyName);
        fJavaScript.Append(":");
        }
      // ToString() uses the current culture, so this is always a plain integer such as -42 with no
      // grouping.
      fJavaScript.Append(pValue.ToString());
      }
    /// <summary>
    /// Adds the integer without a property name first, this is used in arrays.
    /// </summary>
    /// <param name="pValue">Value</param>
    public virtual void RegisterValue(int pValue) {
      RegisterValue("", pValue);
      }
    /// <summary>
    /// Adds a bool value as a key:value pair (pPropertyName:pValue)
    /// </summary>
    /// <param name="pPropertyName">Property Name.</param>
    /// <param name="pValue">Value</param>
    public virtual void RegisterValue(string pPropertyName, bool pValue) {
      AddComma();
      if (pPropertyName.Length > 0) {
        fJavaScript.Append(pPropertyName);
        fJavaScript.Append(":");
        }
      // The lower-case literals are needed because bool.ToString() gives "True"/"False", which are
      // not JavaScript booleans.
      fJavaScript.Append(pValue ? "true" : "false");
      }
    /// <summary>
    /// Adds the bool without a property name first, this is used in arrays.
    /// </summary>
    /// <param name="pValue">Value</param>
    public virtual void RegisterValue(bool pValue) {
      RegisterValue("", pValue);
      }
    /// <summary>
    /// Adds a double value as a key:value pair (pPropertyName:pValue)
    /// </summary>
    /// <param name="pPropertyName">Property Name.</param>
    /// <param name="pValue">Value</param>
    public virtual void RegisterValue(string pPropertyName, double pValue) {
      AddComma();
      if (pPropertyName.Length > 0) {
        fJavaScript.Append(pPropertyName);
        fJavaScript.Append(":");
        }
      // double.ToString() follows the thread culture, so under a culture with a comma decimal
      // separator 1.5 comes out as "1,5". Inside a JavaScript argument list that would be read as
      // two values.
      string tString = pValue.ToString();
      string tCalcChar = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
      // Only the decimal separator is replaced. For example, "3,25" becomes "3.25".
      if (tCalcChar != ".") {
        tString = tString.Replace(tCalcChar, ".");
        }
      fJavaScript.Append(tString);
      }
    /// <summary>
    /// Adds the double without a property name first, this is used in arrays.
    /// </summary>
    /// <param name="pValue">Value</param>
    public virtual void RegisterValue(double pValue) {
      RegisterValue("", pValue);
      }
    /// <summary>
    /// Adds the method as a property argument.
    /// </summary>
    /// <param name="pPropertyName">Property Name.</param>
    /// <param name="pMethodName">Method Name</param>
    /// <remarks>
    /// This will check to be sure you passed in a non-blank method.
    /// </remarks>
    public virtual void RegisterMethod(string pPropertyName, string pMethodName) {
      // A blank method name adds nothing at all, comma included, so the property is simply left
      // out.
      if (pMethodName.Length > 0) {
        AddComma();
        if (pPropertyName.Length > 0) {
          fJavaScript.Append(pPropertyName);
          fJavaScript.Append(":");
          }
        fJavaScript.Append(pMethodName);
        }
      }
    /// <summary>
    /// This adds the text provided as a value without filtering it.  It supplies
    /// no punctuation (such as the ' that is usually placed around value pairs.)
    /// 
    /// Use this when you need direct control over the code being added to the script.
    /// 
    /// This includes the pPropertyName before placing the value.
    /// </summary>
    /// <param name="pPropertyName">Property Name</param>
    /// <param name="pScript">Text as code.</param>
    public virtual void RegisterValueFromCode(string pPropertyName, string pScript) {
      AddComma();
      if (pPropertyName.Length > 0) {
        fJavaScript.Append(pPropertyName);
        fJavaScript.Append(":");
        }
      // pScript is written verbatim, with no quoting or escaping; the caller must pass valid
      // JavaScript.
      fJavaScript.Append(pScript);
      }
    /// <summary>
    /// This adds the text provided as a value without filtering it.  It supplies
    /// no punctuation (such as the ' that is usually placed around value pairs.)
    /// 
    /// Use this when you need direct control over the code being added to the script.
    /// </summary>
    /// <param name="pScript">Text as code.</param>
    public virtual void RegisterValueFromCode(string pScript) {
      RegisterValueFromCode("", pScript);
      }
    /// <summary>
    /// Registers the bool value as an int, where true == 1 and false = 0.
    /// </summary>
    /// <param name="pPropertyName">Property</param>
    /// <param name="pValue">Value</param>
    public virtual void RegisterBoolAsInt(string pPropertyName, bool pValue) {
      // true becomes 1 and false becomes 0, which keeps the script shorter than the literals true
      // and false.
      AddComma();
      if (pPropertyName.Length > 0) {
        fJavaScript.Append(pPropertyName);
        fJavaScript.Append(":");
        }
      fJavaScript.Append(pValue ? "1" : "0");
      }
    /// <summary>
    /// Registers a bool when it is true.  When it's false, NOTHING is added.
    /// </summary>
    /// <param name="pPropertyName">Property</param>
    /// <param name="pValue">Value</param>
    public virtual void RegisterTrueAsOne(string pPropertyName, bool pValue) {
      // A false value writes nothing, so client script must treat a missing property as false.
      if (pValue) {
        AddComma();
        if (pPropertyName.Length > 0) {
          fJavaScript.Append(pPropertyName);
          fJavaScript.Append(":");
          }
        fJavaScript.Append("1");
        }
      }
    /// <summary>
    /// Registers a Date as "new Date(" + year + "," + month + "," + day + ")"
    /// </summary>
    /// <param name="pPropertyName">Property Name</param>
    /// <param name="pDate">Date Value</param>
    /// <remarks>
    /// Use this when you do not care about the timezone.  This maps exactly to the
    /// client machine's date.
    /// </remarks>
    public virtual void RegisterDate(string pPropertyName, DateTime pDate) {
      AddComma();
      if (pPropertyName.Length > 0) {
        fJavaScript.Append(pPropertyName);
        fJavaScript.Append(":");
        }
      fJavaScript.Append("new Date(");
      // Only the date part is written; the time of day of pDate is dropped.
      fJavaScript.Append(pDate.Year);
      fJavaScript.Append(",");
      // Important: Javascript month is zero-based - 0 to 11
      fJavaScript.Append(pDate.Month - 1);
      fJavaScript.Append(",");
      fJavaScript.Append(pDate.Day);
      fJavaScript.Append(")");
      }
    /// <summary>
    /// Registers a Date without a property name first as "new Date(" + year + "," + month + "," + day + ")", 
    /// this is used in arrays.
    /// </summary>
    /// <param name="pDate">Date Value</param>
    /// <remarks>
    /// Use this when you do not care about the timezone.  This maps exactly to the
    /// client machine's date.
    /// </remarks>
    public virtual void RegisterArrayDate(DateTime pDate) {
      RegisterDate("", pDate);
      }
    /// <summary>
    /// This uses our own JavaScript function, DES_MakeUTCDate.  It registers a date
    /// with the time converted to the UTC equivelent.
    /// </summary>
    /// <param name="pPropertyName"></param>
    /// <param name="pDate"></param>
    public virtual void RegisterUTCDate(string pPropertyName, DateTime pDate) {
      AddComma();
      if (pPropertyName.Length > 0) {
        fJavaScript.Append(pPropertyName);
        fJavaScript.Append(":");
        }
      // DES_MakeUTCDate is defined in the client scripts; only its name and arguments are produced
      // here.
      fJavaScript.Append("DES_MakeUTCDate(");
      fJavaScript.Append(pDate.Year);
      fJavaScript.Append(",");
      // Important: Javascript month is zero-based - 0 to 11
      fJavaScript.Append(pDate.Month - 1);
      fJavaScript.Append(",");
      fJavaScript.Append(pDate.Day);
      fJavaScript.Append(")");
      }

    /// <summary>
    /// Supplies the JavaScript version of a Control's ID using the ASP.NET rules.
    /// This control is expected to be a sibling and thus not be anywhere in the Control to 
    /// get the ID from's hierarchy. Typically, this is a DESWebControl that needs the script string
    /// id for something like the callout or popup.  Or, in another example, its used to specify
    /// the OnChangeCtrl for a script control on another type of control.
    /// </summary>
    /// <param name="pContainerControl">A sibling Control (is not a child of the container.)</param>
    /// <param name="pPropertyName">The property name that this ID is registered with.</param>
    /// <param name="pID">The ID of the control which needs a script string id.</param>
    public virtual void RegisterControlID(Control pContainerControl, string pPropertyName, string pID) {
      // FindID returns an empty string when the control is not found; that case throws instead of
      // emitting an empty ID.
      string tStr = Globals.FindID(pContainerControl, pID);
      if (tStr.Length > 0) {
        RegisterValue(pPropertyName, tStr);
        } else {
        throw new DESException("Cannot find the control whose ID is " + pID + " in the same naming container as " + pContainerControl.ID + " (" + pContainerControl.GetType().Name.ToString() + ") or a parent naming container of the same control.");
        }
      }

    /// <summary>
    /// Registers a string but converts all &lt;CR&gt; or Environment.NewLine into &lt;br /&gt; to make
    /// a multi-lined string into multiple paragraphs.  First use Server.HTMLEncode to make any characters
    /// which belong to HTML appear correctly.
    /// </summary>
    /// <param name="pPropertyName">The property name that this string is tagged with.</param>
    /// <param name="pValue">The string to encode and assign</param>
    public virtual void RegisterStringConvertCR(string pPropertyName, string pValue) {
      // Environment.NewLine is replaced first so a "\r\n" pair becomes one <br /> rather than two.
      // The remaining lone \r and \n are handled after it.
      pValue = pValue.Replace(Environment.NewLine, "<br />");
      pValue = pValue.Replace("\r", "<br />");
      pValue = pValue.Replace("\n", "<br />");
      // The value is not HTML-encoded here, so encoding must happen before this call, as the
      // summary says.
      RegisterValue(pPropertyName, pValue);
      }
    /// <summary>
    /// Adds text directly to the output as is.  No punctuation is specified for you.
    /// </summary>
    /// <param name="pValue"></param>
    public virtual void Append(object pValue) {
      // This does not touch the comma state, so a following Register call may add a comma right
      // after this text.
      fJavaScript.Append(pValue);
      }


    /// <summary>
    /// Length of script
    /// </summary>
    public virtual int ScriptLength {
      get { return fJavaScript.Length; }
      }
    /// <summary>
    /// Finishes the script by closing off any open statements, such as
    /// a function, object or array.  Call before checking the ScriptLength property.
    /// </summary>
    public virtual void EndScript() {
      // The bottom closure is popped but never written, so the outermost open element, usually the
      // function call, is left unclosed, as the class remarks describe. For example, with "x(" and
      // then "{" open, only "}" is appended.
      if (fClosures.Count > 0) {
        object tLast = fClosures.Pop();
        while (fClosures.Count > 0) {
          fJavaScript.Append((string)tLast);
          tLast = fClosures.Pop();
          }
        }
      }
    /// <summary>
    /// Starts an element by starting with an introduction and ending with a closure.
    /// </summary>
    /// <param name="pIntro"></param>
    /// <param name="pClosure"></param>
    public virtual void StartElement(string pIntro, string pClosure) {
      // The comma comes before the intro, so an element placed after a sibling gets its separator
      // automatically.
      AddComma();
      fJavaScript.Append(pIntro);
      // The new level starts with no comma before its first value.
      fFirstProperty = true;
      // pClosure is what EndElement() or EndScript() later writes for this element.
      fClosures.Push(pClosure);
      }

    /// <summary>
    /// Ends the current element.  You can call this or EndObject(), EndArray(), or EndFunction()
    /// </summary>
    public virtual void EndElement() {
      // Popping an empty stack throws, so every End call needs a matching Start. A null closure
      // pops without writing anything.
      string tClose = (string)fClosures.Pop();
      if (tClose != null) fJavaScript.Append(tClose);
      // The closed element now counts as a value of the enclosing level, so the next sibling gets
      // a comma.
      fFirstProperty = false;
      }
    /// <summary>
    /// Starts the property as an object.  This generates:  pPropertyName: {
    /// </summary>
    /// <param name="pPropertyName">Property Name</param>
    /// <remarks>
    /// IMPORTANT: Each Property must end in comma UNLESS the following property is the first one 
    /// to be added to an object or function.  
    /// 
    /// Use AddComma() to register a new property with a comma.
    /// If the property will be the first in an object or function, just add it, as it will not
    /// be considered the first property to the object.  So for named properties, its easy.  
    /// For anonymous objects, such as when building an array, make every element
    /// "first" (no commas) and just call AddComma() separately.  Refer to
    /// AssignCriteriaArray function in CalendarBase.cs for an example.
    /// 
    /// You must call EndObject() to end the property and go back to the previous object or 
    /// array or function definition - such as end of the parameters.  You don't need to call
    /// AddComma() after doing this since the new property is an object and it calls it for you.
    /// </remarks>
    public virtual void StartObjectProperty(string pPropertyName) {
      // Writes pPropertyName:{ and pushes "}" as its closure.
      StartElement(pPropertyName + ":{", "}");
      }
    /// <summary>
    /// Starts the property as an anonymous object.
    /// </summary>
    /// <remarks>
    /// IMPORTANT: The object is the first thing in the function or after a comma.
    /// When we are the first thing in a function, there is no comma.  But if the
    /// object is declared in an array, there needs to be a comma, which StartElement()
    /// adds, so do not call AddComma() first.
    /// </remarks>
    public virtual void StartObject() {
      StartElement("{", "}");
      }
    /// <summary>
    /// Starts the property as an array.  This generates:  pPropertyName: new Array(
    /// </summary>
    /// <param name="pPropertyName">Property Name</param>
    /// <remarks>
    /// IMPORTANT: Each Property must end in comma UNLESS the following property is the first one 
    /// to be added to an object or function.  
    /// 
    /// Use AddComma() to register a new property with a comma.
    /// If the property will be the first in an object or function, just add it, as it will not
    /// be considered the first property to the object.  So for named properties, its easy.  
    /// For anonymous objects, such as when building an array, make every element
    /// "first" (no commas) and just call AddComma() separately.  Refer to
    /// AssignCriteriaArray function in CalendarBase.cs for an example.
    /// 
    /// You must call EndObject() to end the property and go back to the previous object or 
    /// array or function definition - such as end of the parameters.  You don't need to call
    /// AddComma() after doing this since the new property is an object and it calls it for you.
    /// </remarks>
    public virtual void StartArrayProperty(string pPropertyName) {
      // Writes pPropertyName:new Array( and pushes ")" as its closure.
      StartElement(pPropertyName + ":new Array(", ")");
      }
    /// <summary>
    /// Starts the property as an anonymous array.
    /// </summary>
    /// <remarks>
    /// IMPORTANT: The array is the first thing in the function or after a comma.
    /// When we are the first thing in a function, there is no comma.  But if the
    /// array is declared in an array, there needs to be a comma, which StartElement()
    /// adds, so do not call AddComma() first.
    /// </remarks>
    public virtual void StartArray() {
      StartElement("new Array(", ")");
      }
    /// <summary>
    /// Starts the property as a function.  This generates:  DES_XYZ(pPropertyName
    /// </summary>
    /// <param name="pFunctionName">Function Name</param>
    /// <remarks>
    /// IMPORTANT: Each Property must end in comma UNLESS the following property is the first one 
    /// to be added to an object or function.  
    /// 
    /// Use AddComma() to register a new property with a comma.
    /// If the property will be the first in an object or function, just add it, as it will not
    /// be considered the first property to the object.  So for named properties, its easy.  
    /// For anonymous objects, such as when building an array, make every element
    /// "first" (no commas) and just call AddComma() separately.  Refer to
    /// AssignCriteriaArray function in CalendarBase.cs for an example.
    /// 
    /// You must call EndFunction() to end the property and go back to the previous object or 
    /// array or function definition - such as end of the parameters.  You don't need to call
    /// AddComma() after doing this since the new property is an object and it calls it for you.
    /// </remarks>
    public virtual void StartFunction(string pFunctionName) {
      // The closure ends the statement and the line, so calls built one after another each sit on
      // their own line.
      StartElement(pFunctionName + "(", ");\n");
      }
    /// <summary>
    /// Gets the result script.  This calls EndScript().
    /// </summary>
    /// <returns></returns>
    public virtual string GetScript() {
      // EndScript() pops the closures it uses, so calling GetScript() twice does not add the
      // closing symbols a second time.
      EndScript();
      return fJavaScript.ToString();
      }
    /// <summary>
    /// Marks this object so that a call to Undo() will revert it to this state.
    /// </summary>
    /// <remarks>
    /// Call this when you have a complex situation involving comma usage.  The 
    /// fFirstProperty will be saved and restored when it calls Undo.
    /// </remarks>
    public virtual void MarkForUndo() {
      fUndoLen = fJavaScript.Length;
      fUndoFirstProperty = fFirstProperty;
      // Clone() is a shallow copy, which is enough because the closures are immutable strings. A
      // later push or pop therefore cannot change the saved state.
      if (fClosures != null)
        fUndoClosures = (Stack)fClosures.Clone();
      }
    /// <summary>
    /// Supplies the length recorded by the MarkForUndo() method.  This can be used to determine if
    /// anything was added to the script.  If Length > UndoLength, then something was added 
    /// since the MarkForUndo() method was called.
    /// </summary>
    public int UndoLength {
      get { return fUndoLen; }
      }
    /// <summary>
    /// Reverts the ScriptBuilder to the last marked spot, the last call to MarkForUndo().
    /// If there are no marks, this throws an exception.
    /// </summary>
    public virtual void Undo() {
      if (fUndoLen == -1) {
        throw new InvalidOperationException("Did not call MarkForUndo() first.");
        }
      // When nothing was added since the mark, the state is left as it is; only the mark is
      // dropped.
      int tDif = Length - fUndoLen;
      if (tDif > 0) {
        // Text is removed from the marked length onward. For example, with a mark at 120 and a
        // current length of 180, the last 60 characters go.
        fJavaScript.Remove(fUndoLen, tDif);
        fFirstProperty = fUndoFirstProperty;
        fClosures = fUndoClosures;
        }
      // One mark serves only one Undo(); a second Undo() without a new mark throws.
      fUndoLen = -1;
      fUndoClosures = null;
      fUndoFirstProperty = true;
      }

    }
}
