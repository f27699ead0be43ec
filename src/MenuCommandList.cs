/*
 * MenuCommandList is an ArrayList whose Add and Insert overrides accept only BaseMenuItem objects.
 * The typed helpers build command, hint and separator items and skip blank text. Lookups by
 * CommandID scan in list order and return the first match, and ID 0 never matches. The update,
 * move and remove methods all build on FindPosByID or FindByID. UpdateMenuCommandTokens fills {0}
 * placeholders in an existing command.
 */
using System;
using System.Drawing.Design;
using System.Collections;
using System.ComponentModel;

namespace GarlaNia.DES
{
	/// <summary>
	/// MenuCommandList is an ArrayList that holds just MenuCommandItem, MenuHint and MenuCommandSeparator objects.
	/// </summary>
	[TypeConverter(typeof(MenuListCollectionConverter))]
	[Editor(typeof(MenuListCollectionEditor), typeof(UITypeEditor))]
	public class MenuCommandList : ArrayList
	{

		/// <summary>
		/// Any BaseMenuItem passes this check. A null item is refused, because "is" is false for
		/// null.
		/// </summary>
		public override int Add(object pItem)
		{
			if(pItem is BaseMenuItem)
                   return base.Add(pItem);
               throw new ArgumentException("Can only add MenuCommandItem, MenuHintItem, and MenuCommandSeparator to MenuCommandList.");
		}



          /// <summary>
          /// Returns -1 and adds nothing when the label is blank after trimming. It calls base.Add
          /// directly because the item type is already known.
          /// </summary>
          public virtual int AddCommand(short pCommandID, string pCommandLabel, string pCommandKey, string pOnClickScript)
          {
               if(pCommandLabel.Trim() != "")
                    return base.Add(new MenuCommandItem(pCommandID, pCommandLabel, pCommandKey, pOnClickScript));
               return -1;
          }

          /// <summary>
          /// Only the empty string is refused here. A hint of spaces passes and is then trimmed to
          /// "" by the Hint setter.
          /// </summary>
          public virtual int AddHint(short pCommandID, string pHintText)
          {
               if (pHintText.Length > 0)
               {
                    return base.Add(new MenuHint(pCommandID, pHintText)); 
               }                     
               return -1;
          }

          [Obsolete("The last parameter, HintAdditional, is no longer supported. Use the alternative AddHint method that lacks this property.")]
          public virtual int AddHint(short pCommandID, string pHintText, string pHintAdditional)
          {
               // The extra text is joined with a non-breaking space entity, so it is only appended
               // when the main hint is non-blank. For example "Save" and "Ctrl+S" become
               // "Save&nbsp;Ctrl+S".
               if (pHintText.Trim().Length > 0)
               {
                    if (pHintAdditional.Length > 0)
                         pHintText = pHintText + "&nbsp;" + pHintAdditional;

                    return base.Add(new MenuHint(pCommandID, pHintText) ); 
               }                     
               return -1;
          }                    


          /// <summary>
          /// Goes through the overridden Add, whose type check always passes for a separator.
          /// </summary>
          public virtual int AddSeparator()
		{
			return Add(new MenuCommandSeparator());
		}
          /// <summary>
          /// Change the caption and script for a command. It throws an ArgumentException if pCommandID
          /// is not found. If CommandLabel is empty, then nothing changes.
          /// </summary>
          /// <param name="pCommandID"></param>
          /// <param name="pCommandLabel"></param>
          /// <param name="pCommandKey"></param>
          /// <param name="pOnClickScript"></param>
          public virtual void UpdateCommand(short pCommandID, string pCommandLabel, string pCommandKey, string pOnClickScript)
          {
               // An empty label makes the whole call a no-op, even when the ID does not exist.
               if (pCommandLabel.Length > 0 )
               {
                    // FindByID returns the first item with this ID. If a MenuHint sharing the ID
                    // comes before the command, this call throws.
                    BaseMenuItem myItem = FindByID(pCommandID);
                    if ( myItem == null )
                         throw new ArgumentException("CommandID of " + pCommandID.ToString() + " is not found.");
                    if (myItem is MenuCommandItem)
                    {
                         ((MenuCommandItem)myItem).CommandLabel = pCommandLabel;
                         ((MenuCommandItem)myItem).CommandKey = pCommandKey;
                         ((MenuCommandItem)myItem).OnClickScript = pOnClickScript;

                    }
                    else
                         throw new ArgumentException("CommandID of " + pCommandID.ToString() + " does not refer to a MenuCommandItem object.");
               }
          }
          /// <summary>
          /// Change only the caption and key for a command.
          /// It throws an ArgumentException if pCommandID is not found. If CommandLabel is empty, then nothing changes.
          /// </summary>
          /// <param name="pCommandID"></param>
          /// <param name="pCommandLabel"></param>
          /// <param name="pCommandKey"></param>
          public virtual void UpdateCommand(short pCommandID, string pCommandLabel, string pCommandKey)
          {
               // Same rules as the four-argument overload, except OnClickScript is left unchanged.
               if (pCommandLabel.Length > 0 )
               {
                    BaseMenuItem myItem = FindByID(pCommandID);
                    if ( myItem == null )
                         throw new ArgumentException("CommandID of " + pCommandID.ToString() + " is not found.");
                    if (myItem is MenuCommandItem)
                    {
                         ((MenuCommandItem)myItem).CommandLabel = pCommandLabel;
                         ((MenuCommandItem)myItem).CommandKey = pCommandKey;

                    }
                    else
                         throw new ArgumentException("CommandID of " + pCommandID.ToString() + " does not refer to a MenuCommandItem object.");
               }
          }

          /// <summary>
          /// Returns the index of the first item whose CommandID matches, or -1. ID 0 always gives
          /// -1, so separators and hints with no ID can't be found this way.
          /// </summary>
          public virtual int FindPosByID(short pCommandID)
          {
               if (pCommandID == 0)
                    return -1;
               for(int i=0; i < this.Count; i++)
               {
                    BaseMenuItem myItem = (BaseMenuItem)this[i];
                    if (myItem.CommandID == pCommandID)
                         return i;
               }
               return -1;

          }

          /// <summary>
          /// Find the command with the given command ID. Returns null if its not found.
          /// </summary>
          /// <param name="pCommandID"></param>
          /// <returns></returns>
          public virtual BaseMenuItem FindByID(short pCommandID)
          {
               // Same rules as FindPosByID, returning the item instead of its index.
               if (pCommandID == 0)
                    return null;
               foreach (BaseMenuItem curItem in this)
               {
                    if (curItem.CommandID == pCommandID)
                         return curItem;
               }
               return null;
          }

          /// <summary>
          /// Removes only the first item with this ID and returns it, or null when nothing matches.
          /// </summary>
          public virtual BaseMenuItem RemoveByID(short pCommandID)
          {
               BaseMenuItem pItem = null;
               int pos = this.FindPosByID(pCommandID);
               if (pos != -1)
               {
                    pItem = (BaseMenuItem)this[pos];
                    this.RemoveAt(pos);
               }
               return pItem;
          }

          #region Insert Methods
		/// <summary>
		/// Index bounds are checked by ArrayList.Insert, which throws ArgumentOutOfRangeException
		/// when the index is outside 0 to Count.
		/// </summary>
		public override void Insert(int pIndex, object pItem)
		{
			if(pItem is BaseMenuItem)
				base.Insert(pIndex, pItem);
			else
				throw new ArgumentException("Can only insert MenuCommandItem, MenuHintItem, and MenuCommandSeparator to MenuCommandList.");
		}
          /// <summary>
          /// Unlike AddCommand, this tests Length without Trim, so a label of spaces is inserted
          /// and then trimmed to "".
          /// </summary>
          public virtual void InsertCommand(int pIndex, short pCommandID, string pCommandLabel, string pCommandKey, string pOnClickScript)
          {
               if(pCommandLabel.Length > 0)
                    base.Insert(pIndex, new MenuCommandItem(pCommandID, pCommandLabel, pCommandKey, pOnClickScript));
          }
          public virtual void InsertSeparator(int pIndex)
          {
               Insert(pIndex, new MenuCommandSeparator());
          }
          /// <summary>
          /// Hint text that is "" is skipped silently, and nothing is returned to show it.
          /// </summary>
          public virtual void InsertHint(int pIndex, short pCommandID, string pHintText)
          {
               if(pHintText.Length > 0)
                    base.Insert(pIndex, new MenuHint(pCommandID, pHintText));
          }
          #endregion

          /// <summary>
          /// The target position is read against the list before removal. Example with 5 items:
          /// moving 1 to 4 removes index 1, lowers the target to 3 and inserts there, so the item
          /// ends up before the item that was at 4. Moving 1 to 5 lowers the target to 4, which
          /// equals Count, so the item is added at the end.
          /// </summary>
          public virtual void MoveByPos(int pFromPos, int pToPos)
          {
               if (pFromPos != pToPos)
               {
                    object pObj = this[pFromPos];
                    this.RemoveAt(pFromPos);
                    if (pFromPos < pToPos)
                         pToPos--;
                    // Insert and Add here are the overridden ones. Their type check passes because
                    // the object came from this list.
                    if (pToPos < this.Count)
                         this.Insert(pToPos, pObj);
                    else
                         this.Add(pObj);
               }
          }          
          /// <summary>
          /// Throws for an unknown or zero ID. Only the first item with the ID is moved.
          /// </summary>
          public virtual void MoveByID(short pCommandID, int pToPos)
          {
               int pFromPos = this.FindPosByID(pCommandID);
               if (pFromPos ==-1)
                    throw new ArgumentException("CommandID of " + pCommandID.ToString() + " is not found.");
               this.MoveByPos(pFromPos, pToPos);
          }

          #region Menu Command Tokens            

		// This function will find the command with pCommandId, and update its 
          // CommandLabel, CommandKey, and OnClickScript with the information given.
          // Each string replaces the {0} token of the matching property.
          
          public void UpdateMenuCommandTokens(short pCommandId, string pCommandLabel, string pCommandKeys, string pOnClickScript)
          {
               // An unknown ID is ignored and nothing changes.
               int myPos = FindPosByID(pCommandId);
               if (myPos != -1)
               {
                    // A blank label removes the item at that position whatever its type, and it
                    // happens before the MenuCommandItem check.
                    if (pCommandLabel.Trim().Length == 0)
                    {
                         RemoveAt(myPos);
                         return;
                    }

                    // Any other item type with this ID makes the call throw.
                    if (this[myPos] is MenuCommandItem)
                    {
                         MenuCommandItem aMenuItem = ((MenuCommandItem)this[myPos]);
                         // The stored text is the format string. "Open {0}" with "Report" gives
                         // "Open Report". After that the placeholder is gone, so a second call
                         // leaves the text unchanged. Malformed braces make string.Format throw a
                         // FormatException.
                         aMenuItem.CommandLabel = string.Format(aMenuItem.CommandLabel, pCommandLabel);
                         aMenuItem.CommandKey = string.Format(aMenuItem.CommandKey, pCommandKeys);
                         aMenuItem.OnClickScript = string.Format(aMenuItem.OnClickScript, pOnClickScript);
                    }
                    else
                         throw new ArgumentException("CommandID of " + pCommandId.ToString() + " does not refer to a MenuCommandItem object.");
               }
          }          
          #endregion          
	}
}
