using System;
using System.Collections;
using System.Text.RegularExpressions;

namespace GarlaNia.DES.Security
{
	/// <summary>
	/// When an Keyword is seen, it adds to the Weight of the error if additional
	/// supporting Keywords are seen within the Weight tolerance.
	/// </summary>
	public class WeightedKeyword
	{
		/// <summary>
		/// A compiled regular expression that finds any of the supporting keywords.
		/// It is compiled only when necessary.
		/// </summary>
		protected Regex fFindSupportKeywords;

		/// <summary>
		///  The core keyword that indicates a parse tree alteration attack
		///  and triggers evaluation of the supporting keywords.
		/// </summary>
		protected string fKeyword = "";
		/// <summary>
		/// Keywords that contribute to a higher Weight if they are found
		/// near the core keyword.
		/// The key is the Supporting Keyword lowercased.
		/// The value is the Weight.
		/// </summary>
		protected Hashtable fSupportKeywords = new Hashtable();
		
		
		public WeightedKeyword(string pKeyword)
		{
			this.fKeyword = pKeyword.ToLower();
		}

		public string Keyword
		{
			get { return this.fKeyword; }
		}

		public Hashtable SupportKeywords
		{
			get { return this.fSupportKeywords; }
		}

			/// <summary>
			/// Called by the configuation parser to update the collection.
			/// </summary>
		public void UpdateSupportKeywords(string pKeyword, int pWeight)
		{
			// Keys are stored trimmed and lowercased, so callers of GetWeight must pass lowercased
			// text to find them.
			pKeyword = pKeyword.Trim().ToLower();
			if (pKeyword.Length == 0)
			{
				throw new System.ArgumentException("The Keyword must not be empty.");
			}
			if (pWeight < 0)
			{
				throw new System.ArgumentException("The Weight must be 0 or higher. Only use 0 to delete a supporting keyword.");
			}
			if (pWeight == 0)
			{
				this.fSupportKeywords.Remove(pKeyword);
				return;
			}
			// Remove then Add lets a repeated keyword replace its weight instead of throwing on a
			// duplicate key.
			if (this.fSupportKeywords.Contains(pKeyword))
			{
				this.fSupportKeywords.Remove(pKeyword);
			}
			this.fSupportKeywords.Add(pKeyword, pWeight);		
		}

		/// <summary>
		/// Returns the supporting keyword matches found withing the source, starting
		/// at pStartingIndex.
		/// ste fFindSupportKeywords to the appropriate Regex to perform this.
		/// 
		/// We construct this Regex when needed, because at configuration time,
		/// we can have different supporting keywords added or removed.
		/// </summary>
		public MatchCollection GetMatches(string pText, int pStartingIndex)
		{
			// The Regex is built once, on first use; keywords added or removed by
			// UpdateSupportKeywords after this are not seen, because nothing here clears the
			// cached Regex.
			if (this.fFindSupportKeywords == null)
			{
				string lKeywords = "";

				// Keys are joined unescaped, so each supporting keyword is itself treated as regex
				// syntax. Hashtable order is not fixed, so alternation order is arbitrary.
				foreach (string lKeyword in this.fSupportKeywords.Keys) 
				{
					if (lKeywords.Length > 0)
						lKeywords += "|"+lKeyword;
					else lKeywords = lKeyword;
				}

				// SQL Server supports a multi-line comment with -- followed by a newline.
				// fix so that <space>+ is allowed to be <space>*-- followed by <spaces> and a
				// newline.
				
				lKeywords = lKeywords.Replace(" ", @"(\s+|\s*\-\-[ \t\u00A0\u2028\u2029]*[\f\n\r]\s*)");

				// the section, (\W|$) will capture the next character, so the first match
				// is the beginning ASCII value.
				this.fFindSupportKeywords = new Regex("((" + lKeywords + @")(\W|$))|(/\*|\*/)",
					RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
			}

			return this.fFindSupportKeywords.Matches(pText, pStartingIndex);
		}

		/// <summary>
		/// Returns the weight value for the supporting keyword
		/// </summary>
		public int GetWeight(string pKeyword)
		{
			// Lookup is case-sensitive on the lowercased key; a match containing a comment or
			// other whitespace than one space will not equal any key.
			Object lValue = this.fSupportKeywords[pKeyword];

			// If not found, then its caused by comments and other stuff replacing connecting whitespace.
			if (lValue == null)
			  return 8;  // default context weight is 8, which is medium attack

      return (int) lValue;
		}
	}
}
