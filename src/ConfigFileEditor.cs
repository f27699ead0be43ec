using System;
using System.Xml;
using System.Collections;
using System.IO;
using System.Reflection;
using System.ComponentModel;
namespace GarlaNia.DES
{
  /// <summary>
  /// A class used at design-time to read one of the DES config files, main and custom.  It can then insert, remove or modify subsequent
  /// nodes in the custom config file.
  /// </summary>
  internal class ConfigFileEditor
  {
    /// <summary>
    /// The XML DOM instance for the main config file.
    /// </summary>
    protected XmlDocument fMainConfigDocument;
    /// <summary>
    /// The XML DOM instance for the custom config file
    /// </summary>
    protected XmlDocument fCustomConfigDocument;
    /// <summary>
    /// If we encountered an error while reading the main file, this contains the details
    /// </summary>
    protected string fMainLoadErrorMsg = "";
    /// <summary>
    /// If we encountered an error while reading the custom file, this contains the details
    /// </summary>
    protected string fCustomLoadErrorMsg = "";

    /// <summary>
    /// Constructor
    /// </summary>
    public ConfigFileEditor()
    {
    }

    /// <summary>
    /// Returns the main config file
    /// </summary>
    public XmlDocument MainConfigDocument
    {
      get { return fMainConfigDocument; }
    }
    /// <summary>
    /// Returns the custom config file
    /// </summary>
    public XmlDocument CustomConfigDocument
    {
      get { return fCustomConfigDocument; }
    }

    /// <summary>
    /// Reads both the main and custom config files.  The main config file is only read
    /// when it has not been read before.
    /// if they do not exist or the DOM cannot read it properly, then it will be empty.
    /// </summary>
    public void ReadFiles()
    {
      // The custom document is dropped before reloading, so a failed load leaves an empty document
      // and no stale content from an earlier read.
      fCustomConfigDocument = null;   // just in case.
      fMainLoadErrorMsg = "";
      fCustomLoadErrorMsg = "";
      string loc = Globals.ConfigFilePath;
      // The main file is loaded only once per editor; later calls reuse it and only reread the
      // custom file.
      if (fMainConfigDocument == null)
      {
        try
        {
          // The document is created before Load, so when Load fails the field still holds an empty
          // document and the error message is kept instead.
          fMainConfigDocument = new XmlDocument();
          fMainConfigDocument.Load(loc + "DES.config");
        }
        catch (Exception e)
        {
          fMainLoadErrorMsg = e.Message;
        }
      }
      try
      {
        fCustomConfigDocument = new XmlDocument();
        fCustomConfigDocument.Load(loc + "custom.DES.config");
      }
      catch (Exception e)
      {
        fCustomLoadErrorMsg = e.Message;
      }

    }

    /// <summary>
    /// Checks the results of the last ReadFiles().  If both files could not be loaded, then we 
    /// throw an exception.  
    /// If only one is missing, then we are O.K.
    /// </summary>
    protected void CheckValidFiles()
    {
      // The editor throws only when both files failed to load; if just one failed, editing goes on
      // with the other file's empty document.
      if (fMainLoadErrorMsg.Length > 0 && fCustomLoadErrorMsg.Length > 0)
      {
        string loc = Globals.ConfigFilePath;
        string msgdetails = "";
        if (fMainLoadErrorMsg.Length > 0)
        {
          msgdetails = "Could not load the file " + loc + "DES.config.\n\n" + fMainLoadErrorMsg;
        }
        if (fCustomLoadErrorMsg.Length > 0)
        {
          if (msgdetails.Length > 0)
            msgdetails += "\n\n";
          msgdetails += "Could not load the file " + loc + "custom.DES.config.\n\n" + fCustomLoadErrorMsg;
        }
        // The message lists each file that failed, separated by blank lines, and then adds the
        // recovery hint.
        msgdetails += "\n\nIf you cannot fix the problem, you can copy fresh files from the Data Entry Suite installation folder.";
        throw new DESException(msgdetails);
      }
    }

    /// <summary>
    /// Saves changes to the custom config file. First renames the existing file as a backup.
    /// Then the configuration rereads all of its files.
    ///</summary>
    protected void SaveCustomFile()
    {
      // The backup sits next to the custom file, e.g. custom.DES.config becomes
      // custom.DES.config.bku.
      string loc = Globals.ConfigFilePath + "custom.DES.config";
      string bkfile = loc + ".bku";
      try
      {
        // Any old backup is deleted first, because File.Move throws when the target file already
        // exists.
        if (File.Exists(bkfile))
          File.Delete(bkfile);

        // The current file is moved aside before the save, so the catch block below can move it
        // back if the save or reload fails.
        if (File.Exists(loc))
          File.Move(loc, bkfile);   // rename to bku
        fCustomConfigDocument.Save(loc);

        // Now we need to have DESConfiguration read all the files again.
        Globals.Config.ResetFiles();
        // The shared configuration is cleared and reread, so it picks up the file that was just
        // written.
        Globals.Config.ReadAllFiles(Globals.ConfigFilePath);
      }
      catch (Exception pE)
      {
        // A partly written file is deleted so the backup can be moved back under the original
        // name.
        if (File.Exists(loc))
          File.Delete(loc);

        if (File.Exists(bkfile))
          File.Move(bkfile, loc);
        throw new DESException("Could not save the changes. The file " + loc + " remains unchanged.\n\n" + pE.Message);
      }

    }

    /// <summary>
    /// Remove a node or an individual definition in the custom config file, if the name provided matches. Does not change the main config file.
    /// </summary>
    /// <param name="pNode">The XPath location of the parent node whose children we need to find.
    /// Use PrepNodePath to prepend /configuration to it.
    /// </param>
    /// <param name="pElementName">Used when "enabled=false" and "name" attribute does not exist: The name of the element we use for "enabled=false". 
    /// It will become the tag name</param>
    /// <param name="pNameAttribute">Used when "enabled=false" and "name" attribute: The name of the definition we are looking for.</param>
    public void DeleteNode(string pNode, string pElementName, string pNameAttribute)
    {
      // Both files are reread before any change, so each edit starts from what is on disk now.
      ReadFiles();
      CheckValidFiles();

      XmlNode mxmlnd = fMainConfigDocument.SelectSingleNode(pNode);
      if (mxmlnd != null)
      {
        // When the main file defines this name, deleting it means writing an enabled="false"
        // override into the custom file, since the main file is never changed.
        XmlNode mxmlndchild = FindChildWithName(mxmlnd, pNameAttribute);

        if (mxmlndchild != null)
        {
          XmlNode cxmlnode = null;
          XmlNode cxmlndparent = fCustomConfigDocument.SelectSingleNode(pNode);
          if (cxmlndparent != null)
            cxmlnode = FindChildWithName(cxmlndparent, pNameAttribute);
          if (cxmlnode != null)
          {
            // An existing custom entry is kept and only marked enabled="false", which hides the
            // main definition.
            XmlAttribute cxmlndatt = cxmlnode.Attributes["enabled"];
            if (cxmlndatt == null)
            {
              // No, this does not exist in the custom file. Add it.
              cxmlndatt = fCustomConfigDocument.CreateAttribute("enabled");
              cxmlnode.Attributes.Append(cxmlndatt);
            }
            cxmlndatt.Value = "false";
          }
          else
          {
            // create a node.
            cxmlnode = fCustomConfigDocument.CreateElement(pElementName);
            // The new element is appended to the custom parent found by the same XPath; that
            // parent is created in the custom file when it is missing.
            if (cxmlndparent == null)
              cxmlndparent = EnsureCustomNode(pNode);
            cxmlndparent.AppendChild(cxmlnode);
            // name attribute
            XmlAttribute cxmlattname = fCustomConfigDocument.CreateAttribute("name");
            cxmlattname.Value = pNameAttribute;
            cxmlnode.Attributes.Append(cxmlattname);
            // enabled attribute.
            cxmlattname = fCustomConfigDocument.CreateAttribute("enabled");
            cxmlattname.Value = "false";
            cxmlnode.Attributes.Append(cxmlattname);
          }
        }
        else
        {
          // remove this node, if it exists.
          XmlNode cxmlnode = null;
          // When the name is not in the main file, only a custom entry can exist, and it is
          // removed outright.
          XmlNode cxmlndparent = fCustomConfigDocument.SelectSingleNode(pNode);
          if (cxmlndparent != null)
            cxmlnode = FindChildWithName(cxmlndparent, pNameAttribute);
          if (cxmlnode != null)
            cxmlndparent.RemoveChild(cxmlnode);
          else
            return;  // nothing is going to change.
        }
      }

      // Execution also reaches here when the main file has no node at pNode, so the custom file is
      // saved even though nothing in it changed.
      SaveCustomFile();
    }

    /// <summary>
    /// Given a node that should contain children, find a child that has the "Name" attribute and whose case insensitive value is the
    /// same as pName
    /// </summary>
    /// <param name="pNode">Node which should contain children with "Name" attributes</param>
    /// <param name="pName">Value of the name attribute</param>
    /// <returns></returns>
    protected XmlNode FindChildWithName(XmlNode pNode, string pName)
    {
      // Only element children are checked; comments and text nodes have no attributes to match.
      foreach (XmlNode cxmlnode in pNode.ChildNodes)
      {
        if ( cxmlnode.NodeType == XmlNodeType.Element)
        {
          XmlAttribute cxmlattname = cxmlnode.Attributes["name"];
          // The name match ignores case, so "Required" and "required" count as the same entry.
          if (cxmlattname != null && System.Collections.CaseInsensitiveComparer.Default.Compare(cxmlattname.Value, pName) == 0)
            return cxmlnode;
        }
      }
      return null;
    }

    /// <summary>
    /// Returns the node at the simple path pNode in the custom config file, creating each missing element along the way.
    /// </summary>
    private XmlNode EnsureCustomNode(string pNode)
    {
      XmlNode parent = fCustomConfigDocument;
      foreach (string part in pNode.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
      {
        XmlNode child = parent.SelectSingleNode(part);
        if (child == null)
          child = parent.AppendChild(fCustomConfigDocument.CreateElement(part));
        parent = child;
      }
      return parent;
    }

    /// <summary>
    /// Remove a definition in the custom config file, if the name provided matches. Does not change the main config file.
    /// </summary>
    /// <param name="pNode">The XPath location of the parent node whose children we need to find.
    /// Use PrepNodePath to prepend /configuration to it.
    /// </param>
    /// <param name="pNameAttribute">The name of the definition we are looking for.</param>
    public void RestoreToDefault(string pNode, string pNameAttribute)
    {
      ReadFiles();
      CheckValidFiles();
      XmlNode cxmlnode = null;
      XmlNode cxmlndparent = fCustomConfigDocument.SelectSingleNode(pNode);
      if (cxmlndparent != null)
        cxmlnode = FindChildWithName(cxmlndparent, pNameAttribute);
      // The file is saved only when a custom entry was found and removed.
      if (cxmlnode != null)
      {
        cxmlndparent.RemoveChild(cxmlnode);
        SaveCustomFile();
      }
    }
    /// <summary>
    /// Create or modify a nv element.  Assumes canDefine="true" and altersPattern="true". Also
    /// uses the same child element in both the main and custom config file. 
    /// NOTE: Calling this to create a node does NOT provide realistic defaults.  
    /// Write code that writes a default value to the custom config files.
    /// </summary>
    /// <param name="pNode">The Node whose child we will create</param>
    /// <param name="pElementName">The name of the node we will create if not found.</param>
    /// <param name="pAttributeName">The name of the attribute that holds the name of the element we are creating.</param>
    /// <param name="pAttributeValue">The value of the attribute that holds the name of the element we are creating.</param>
    /// <param name="pValueIsPattern">True if the value of the element we are writing is a pattern. False for other values</param>
    public void ModifyNameValueNode(string pNode, string pElementName, string pAttributeName, string pAttributeValue, bool pValueIsPattern)
    {
      ReadFiles();
      CheckValidFiles();

      // Is it in the custom file?
      XmlNode cxmlnd = null;
      XmlAttribute cxmlattname = null;
      // The element is looked up by its "name" attribute, and pAttributeName gives the value of
      // that attribute.
      XmlNode cxmlndparent = fCustomConfigDocument.SelectSingleNode(pNode);
      if (cxmlndparent != null)
        cxmlnd = FindChildWithName(cxmlndparent, pAttributeName);
      if (cxmlnd == null)
      {
        // No, this does not exist in the custom file. Add it.
        cxmlnd = fCustomConfigDocument.CreateElement(pElementName);
        // A new element is appended to the custom parent, which is created in the custom file
        // when it is missing.
        if (cxmlndparent == null)
          cxmlndparent = EnsureCustomNode(pNode);
        cxmlndparent.AppendChild(cxmlnd);
        cxmlattname = fCustomConfigDocument.CreateAttribute("name");
        cxmlattname.Value = pAttributeName;
        cxmlnd.Attributes.Append(cxmlattname);
      }
      else
      {
        // start clean.
        cxmlnd.Attributes.RemoveNamedItem("enabled");
      }
      if (pValueIsPattern)
      {
        // A pattern value goes in as element text. Existing child nodes are cleared first, so
        // the new text replaces any text already there.
        while (cxmlnd.HasChildNodes)
          cxmlnd.RemoveChild(cxmlnd.FirstChild);
        XmlNode cxmltext = fCustomConfigDocument.CreateTextNode(pAttributeValue);
        cxmlnd.AppendChild(cxmltext);
      }
      else
      {
        // A plain value is kept in a "value" attribute, which is reused if present or created if
        // not.
        cxmlattname = cxmlnd.Attributes["value"];
        if (cxmlattname == null)
        {
          cxmlattname = fCustomConfigDocument.CreateAttribute("value");
          cxmlnd.Attributes.Append(cxmlattname);
        }
        cxmlattname.Value = pAttributeValue;
      }


      SaveCustomFile();
    }
    /// <summary>
    /// Create or modify a Name/Properties element. 
    /// NOTE: Calling this to create a node does NOT provide realistic defaults.  
    /// Write code that writes a default value to the custom config files.
    /// Also uses the same child element in both the main and custom config file. 
    /// </summary>
    /// <param name="pNode">The Node whose child we will create</param>
    /// <param name="pElementName">The name of the node we will create if not found.</param>
    /// <param name="pAttributeName">The name of the attribute that holds the name of the element we are creating.</param>
    /// <param name="pValue">The value of the element we are writing.</param>
    /// <param name="pNeedsTypeAttribute">True if the element we are adding needs to when it is created which has the type.
    /// Set it to false if this is already defined in the main config file.</param>
    public void ModifyNamePropertiesNode (string pNode, string pElementName, string pAttributeName, Object pValue,  bool pNeedsTypeAttribute)
    {
      ReadFiles ();
      CheckValidFiles ();

      // Is it in the custom file?
      XmlNode cxmlnd = null;
      XmlAttribute cxmlattname = null;
      XmlNode cxmlndparent = fCustomConfigDocument.SelectSingleNode (pNode);
      if (cxmlndparent != null)
        cxmlnd = FindChildWithName (cxmlndparent, pAttributeName);
      if (cxmlnd == null)
      {
        // No, this does not exist in the custom file. Add it.
        cxmlnd = fCustomConfigDocument.CreateElement (pElementName);
        if (cxmlndparent == null)
          cxmlndparent = EnsureCustomNode (pNode);
        cxmlndparent.AppendChild (cxmlnd);
        cxmlattname = fCustomConfigDocument.CreateAttribute ("name");
        cxmlattname.Value = pAttributeName;
        cxmlnd.Attributes.Append (cxmlattname);
        if (pNeedsTypeAttribute)
        {
          cxmlattname = fCustomConfigDocument.CreateAttribute ("type");
          // Types from this assembly are written by their full name alone; types from other
          // assemblies need the assembly-qualified name so they can be found when the file is read
          // back.
          if (pValue.GetType ().Assembly == System.Reflection.Assembly.GetExecutingAssembly ())
            cxmlattname.Value = pValue.GetType ().FullName;
          else
            cxmlattname.Value = pValue.GetType ().AssemblyQualifiedName;
          cxmlnd.Attributes.Append (cxmlattname);
        }
      }
      else
      {
        // start clean.
        cxmlnd.Attributes.RemoveNamedItem ("enabled");
      }

      // Delete the child nodes, if any
      XmlNode cxmlndchild = cxmlnd.ChildNodes[0];
      // Old property nodes are removed so the rewrite starts clean instead of adding to earlier
      // values.
      while (cxmlnd.ChildNodes.Count != 0)
      {
        cxmlnd.RemoveChild (cxmlndchild);
        cxmlndchild = cxmlnd.ChildNodes[0];
      }

      // Write the nodes that set the property values.
      WritePropertyNodes (cxmlnd, pValue);

      SaveCustomFile ();
    }

    /// <summary>
    /// Use recursion to write out all the properties from pValue to pParentNode in 
    /// XmlNode format.
    /// </summary>
    /// <param name="pParentNode">Parent of these XmlNodes</param>
    /// <param name="pInstance">Object being stored that we get properties from</param>
    protected void WritePropertyNodes (XmlNode pParentNode, object pInstance)
    {
      // Only public instance properties are written; properties marked Browsable(false) are
      // skipped just below.
      PropertyInfo[] piArray = pInstance.GetType ().GetProperties (BindingFlags.Instance | BindingFlags.Public);
      foreach (PropertyInfo pi in piArray)
      {
        object[] exclude = pi.GetCustomAttributes (typeof (BrowsableAttribute), true);
        if (exclude != null && exclude.Length > 0 && ((BrowsableAttribute) exclude[0]).Browsable == false) // skip this one.
          continue;

        if (pi.PropertyType.IsArray)
          continue; // We don't support arrays.
        // Strings and value types become Property elements holding a value converted to text.
        // Read-only ones are skipped because they could not be set again on load.
        if (pi.PropertyType.IsPrimitive || pi.PropertyType.IsEnum || pi.PropertyType.IsValueType ||
            pi.PropertyType == typeof (string))
        {
          if (pi.CanWrite)
          {
            // Handle simple types here!
            TypeConverter tc = TypeDescriptor.GetConverter (pi.PropertyType);
            if (tc != null)
            {
              string propertyvalue = "";
              try
              {
                // A getter that throws drops just that property and does not stop the whole write.
                object obj = pi.GetValue (pInstance, null);
                // A null value is written as an empty value attribute.
                if (obj != null)
                {
                  if (obj is string)
                    propertyvalue = (string) obj;
                  else
                    propertyvalue = tc.ConvertToInvariantString (obj);
                }
              }
              catch (Exception)
              {
                // Some properties are set to throw exceptions like EndDate and StartDate on RangeCondition
                // when creating a new one. Just skip those.
                continue;
              }

              // Create a node and write it out to the XML file.          
              XmlNode cxmlchildnd = fCustomConfigDocument.CreateElement ("Property");
              pParentNode.AppendChild (cxmlchildnd);
              XmlAttribute cxmlatt = fCustomConfigDocument.CreateAttribute ("name");
              cxmlatt.Value = pi.Name;
              cxmlchildnd.Attributes.Append (cxmlatt);
              cxmlatt = fCustomConfigDocument.CreateAttribute ("value");
              cxmlatt.Value = propertyvalue;
              cxmlchildnd.Attributes.Append (cxmlatt);
            }
          }
        }
        else if (pi.PropertyType.IsClass)
        {
          object childobject = pi.GetValue (pInstance, null);
          if (childobject != null)
          {      // a child object!  Watch for circular references.  Isn't be a problem so far.
            XmlNode cxmlchildnd = fCustomConfigDocument.CreateElement ("Object");
            pParentNode.AppendChild (cxmlchildnd);
            XmlAttribute cxmlatt = fCustomConfigDocument.CreateAttribute ("name");
            cxmlatt.Value = pi.Name;
            cxmlchildnd.Attributes.Append (cxmlatt);
            // The type and assembly are written only when the property can be set and its type has
            // a parameterless constructor, which is what a reader needs to rebuild it. Otherwise
            // only the child values are written.
            if (pi.CanWrite && pi.PropertyType.GetConstructor (new Type[0]) != null) // is the object writable and does it have a constructor
            {
              // Write the Type attribute, since it is required for the class to be built.
              cxmlatt = fCustomConfigDocument.CreateAttribute ("type");
              cxmlatt.Value = pi.PropertyType.FullName;
              cxmlchildnd.Attributes.Append (cxmlatt);
              cxmlatt = fCustomConfigDocument.CreateAttribute ("assembly");
              cxmlatt.Value = pi.PropertyType.Assembly.FullName;
              cxmlchildnd.Attributes.Append (cxmlatt);
            }
            WritePropertyNodes (cxmlchildnd, childobject);
          }
        }
      }
    }

    /// <summary>
    /// This is used by both the Conditions and Command configuration panels. 
    /// Is there a name/properties style config element with this "name" attribute in the main config file
    /// that the custom config file overrides without marking it enabled="false"?
    /// </summary>
    /// <param name="pNode">The XPath location of the parent node whose children we need to find.
    /// Use PrepNodePath to prepend /configuration to it.
    /// </param>
    /// <param name="pAttributeName">The value of the "name" attribute</param>
    /// <returns></returns>
    public bool IsOverridden (string pNode, string pAttributeName)
    {
      // This reads the documents from the last ReadFiles and does not reload them; it uses the
      // main document without a null check, so ReadFiles must have been called first.
      XmlNode mxmlnd = fMainConfigDocument.SelectSingleNode (pNode);
      if (mxmlnd != null)
      {
        XmlNode mxmlndchild = FindChildWithName (mxmlnd, pAttributeName);

        if (mxmlndchild != null)
        {
          XmlNode cxmlnd = fCustomConfigDocument.SelectSingleNode (pNode);
          if (cxmlnd != null)
          {
            XmlNode cxmlndchild = FindChildWithName (cxmlnd, pAttributeName);
            if (cxmlndchild != null)
            {
              XmlAttribute cxmlndatt = cxmlndchild.Attributes["enabled"];
              // Any custom entry for a main-file name counts as an override unless its enabled
              // value is exactly "false".
              if (cxmlndatt == null || cxmlndatt.Value != "false")
              {
                return true;
              }
            }
          }
        }

      }
      return false;
    }

    /// <summary>
    /// Prepends /configuration before the string you pass to use as the XPath to find the
    /// DES section nodes.
    /// </summary>
    /// <param name="pSection"></param>
    /// <returns></returns>
    public string PrepNodePath (string pSection)
    {
      // pSection must start with "/", e.g. "/DES/Conditions" becomes
      // "/configuration/DES/Conditions".
      return "/configuration" + pSection;
    }
  }
}
