/*
 * Rates how well one visible input control on a page is protected against SQL and script
 * injection, and builds the HTML-bearing detail and recommendation lines for the security analysis
 * report. The constructor reads any length limit from the control. RegisterCondition then sorts
 * each validator condition into fields that the evaluation methods later read. EvaluateSQL and
 * EvaluateScript only raise a rating by comparing ReportRating values, and they set the shared
 * flags fSQLCharCondOK, fExpressionMayNotLookMsg, fReviewRegEx and the two "DataIsSafe" flags.
 * Those flags only take effect if EvaluateSQL runs before EvaluateScript and both run before
 * OtherRecommendations.
 */
using System;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace GarlaNia.DES.Security {
  /// <summary>
  /// Analysis entry for one input control, keyed by the control's UniqueID and always reporting
  /// InputArea.Visible.
  /// </summary>
  public class VisibleFieldDetails : BaseFieldDetails {

		/// <summary>
		/// Only a single-line TextBox or an HtmlInputText with a positive MaxLength lowers
		/// fMaxTextLength. Every other control keeps the 99999 default, which OtherRecommendations
		/// reads as "no limit".
		/// </summary>
		public VisibleFieldDetails(SecurityAnalysisReport pOwner, System.Web.UI.Control pControl) : base(pOwner, pControl.UniqueID) {
			fInputControl = pControl;
			// if its a TextBox, use MaxLength for fMaxTextLength
			if (pControl is System.Web.UI.WebControls.TextBox) {
				System.Web.UI.WebControls.TextBox textbox = (System.Web.UI.WebControls.TextBox) pControl;
				if (textbox.TextMode != System.Web.UI.WebControls.TextBoxMode.MultiLine && textbox.MaxLength > 0) {
					fMaxTextLength = textbox.MaxLength;
				}
			} else if (pControl is System.Web.UI.HtmlControls.HtmlInputText) {
				System.Web.UI.HtmlControls.HtmlInputText input = (System.Web.UI.HtmlControls.HtmlInputText) pControl;
				if (input.MaxLength > 0) fMaxTextLength = input.MaxLength;
			}
		}

    /// <summary>
    /// The control under analysis; GetElementName, GetCharacterSet and OtherRecommendations inspect
    /// its runtime type and properties.
    /// </summary>
    protected Control fInputControl;
		public Control InputControl {
			get {return fInputControl;}
		}
		/// <summary>
		/// Holds the most recent FieldSecurityCondition passed to RegisterCondition, since each new
		/// one replaces the last. When it is null, EvaluateSQL and EvaluateScript fall back to the
		/// page-level condition.
		/// </summary>
		protected FieldSecurityCondition fFieldSecurityCondition;
		/// <summary>
		/// Holds only the first TextLengthCondition that has a positive Maximum and
		/// NotCondition=false; later ones are ignored.
		/// </summary>
		protected TextLengthCondition fTextLengthCondition = null;
		/// <summary>
		/// Set by a non-blank SafePropertyName, a restrictive data type, an exact string match or a
		/// character set that passes both checks. Once true, nothing in this class clears it, and
		/// OtherRecommendations uses it to suggest turning off detection.
		/// </summary>
		protected bool fSQLDataIsSafe = false;
		protected bool fScriptDataIsSafe = false;
		/// <summary>
		/// Set by EvaluateSQL when a character condition blocks ' ; and -. EvaluateScript needs it,
		/// together with its own character check, before marking the data safe for both SQL and
		/// script.
		/// </summary>
		private bool fSQLCharCondOK = false;
		/// <summary>
		/// Set by either evaluation when an enabled, non-negated regex condition is seen; it makes
		/// OtherRecommendations add a single review reminder.
		/// </summary>
		private bool fReviewRegEx = false;
		/// <summary>
		/// Set when EvaluateSQL already recommended anchoring a regex with ^ and $, so
		/// EvaluateScript does not add the same recommendation again.
		/// </summary>
		private bool fExpressionMayNotLookMsg = false;
		protected ActionCollection fActions = new ActionCollection();
		protected ConditionCollection fConditions = new ConditionCollection();
		/// <summary>
		/// 99999 means no limit was found. RegisterCondition can lower it, and EvaluateSQL treats
		/// values below 21 as a small limit.
		/// </summary>
		protected int fMaxTextLength = 99999;

		/// <summary>GetInputArea returns InputArea.Visible in all cases.</summary>
		public override InputArea GetInputArea() {
			return InputArea.Visible;
		}

		/// <summary>
		/// A single name, or several names separated by spaces; OtherRecommendations switches
		/// between "property" and "properties" by looking for a space.
		/// </summary>
		protected string fSafePropertyName = "";
		/// <summary>
		/// The name of the property that extracts the safer data from the control.
		/// </summary>
		public string SafePropertyName {
			get {
				return fSafePropertyName;
			} set {
				// Any value with non-whitespace text marks the data safe for both SQL and script.
				// Assigning a blank value afterwards stores it but leaves both flags true.
				fSafePropertyName = value;
				if (value.Trim().Length > 0) {
					fSQLDataIsSafe = true;
					fScriptDataIsSafe = true;
				}
			}
		}

		/// <summary>
		///	This version captures the control's classname for the name of the element.
		/// </summary>
		protected override string GetElementName() {
			// The text is placed into HTML, so the warning for an invisible control is appended as
			// a styled span.
			string str = UniqueID + "  (" + InputControl.GetType().FullName + ")";
			if (!InputControl.Visible) {
				str += "<br /><span style='color:red;font-weight: normal;'>This control is invisible and does not create HTML to the page.</span>";
			}
			return str;
		}

		/// <summary>
		/// Received from a condition called by a registered action it owns. 
		/// </summary>
		public void RegisterCondition(BaseAction pAction, BaseCondition pCondition) {
			if (pCondition is FieldSecurityCondition) {
				fFieldSecurityCondition = (FieldSecurityCondition) pCondition;
      } else if (pCondition is BaseDataTypeCheckCondition || pCondition is RegexCondition) {
        fConditions.Add(pCondition);
      } else {
        if (pCondition is TextLengthCondition) {
          TextLengthCondition c = (TextLengthCondition) pCondition;
          // A negated or zero-maximum length condition says nothing about an upper limit, so it is
          // skipped.
          if (c.Maximum>0 && !c.NotCondition && fTextLengthCondition==null) 
          {
            fTextLengthCondition = c;
            // Example: with a TextBox MaxLength of 50, an enabled Maximum of 20 lowers the limit
            // to 20, while a Maximum of 100 or a disabled condition leaves it at 50.
            if (c.Maximum < fMaxTextLength && c.Enabled) fMaxTextLength = c.Maximum; 
          }
        }
        return;
      }
      // Actions are recorded once each, even when several of their conditions register, so
      // OtherRecommendations reports each action a single time.
      if (fActions.IndexOf(pAction)==-1) fActions.Add(pAction);
		}

		/// <summary>
		/// Lists the field security condition first, then the other conditions in registration
		/// order, then the length condition.
		/// </summary>
		protected override void EvaluateValidators() {
			if (fFieldSecurityCondition != null) fValidatorDetails.Details.Add(DescribeValidator(fFieldSecurityCondition));
			foreach (BaseCondition c in fConditions) {
				fValidatorDetails.Details.Add(DescribeValidator(c));
			}
      if (fTextLengthCondition != null) fValidatorDetails.Details.Add(DescribeValidator(fTextLengthCondition));
		}
		/// <summary>
		/// Starts from the validator name, adds warnings for Enabled=false and NotCondition, then
		/// adds the settings of the first type test that matches.
		/// </summary>
		protected virtual string DescribeValidator(BaseCondition pCondition) {
			string str = GetValidatorName(pCondition);
			if (!pCondition.Enabled) {
				str += "; <span style='color:red'>WARNING: Enabled = false</span>";
			}
			if (pCondition.NotCondition) str += ";  NotCondition = true";
			if (pCondition is BaseDataTypeCheckCondition) {
				str += "; DataType = " + ((BaseDataTypeCheckCondition) pCondition).DESTypeConverter.Name;
			} else if (pCondition is CharacterCondition) {
        str += "; CharacterSet = " + GetCharacterSet((CharacterCondition) pCondition);
      } else if (pCondition is CompareToStringsCondition) {
        str += "; " + GetCompareStrings((CompareToStringsCondition)pCondition);
      } else if (pCondition is RegexCondition) {
				str += "; Expression = " + ((RegexCondition) pCondition).Expression;
			} else if (pCondition is TextLengthCondition) {
				str += "; Maximum = " + ((TextLengthCondition) pCondition).Maximum;
			} else if (pCondition is FieldSecurityCondition) {
				FieldSecurityCondition cond = (FieldSecurityCondition) pCondition;
				str += "; DetectSQLInjection = " + SecurityAnalysisReport.ColoredBool(cond.DetectSQLInjection);
				if (cond.DetectSQLInjection) str += "; SQLDetectionLevel = " + cond.SQLDetectionLevel.ToString();
				str += "; DetectScriptInjection = " + SecurityAnalysisReport.ColoredBool(cond.DetectScriptInjection);
				if (cond.DetectScriptInjection) {
					str += "; HTMLTagMode = " + cond.HTMLTagMode.ToString();
					// The HTMLTags list is shown only for the two modes that use it as an
					// exception list.
					if (cond.HTMLTagMode == HTMLTagMode.IllegalExceptTags || cond.HTMLTagMode == HTMLTagMode.LegalExceptTags) str += "; HTMLTags = " + cond.HTMLTags;
				}
			}
			return str;
		}
    /// <summary>
    /// A FilteredTextBox uses its own character settings and Exclude flag. Any other
    /// BaseFilteredTextBox only gets a fixed phrase. A plain control uses the condition's settings,
    /// where NotCondition stands for "all except".
    /// </summary>
    private string GetCharacterSet(CharacterCondition pCondition) {
      if (InputControl is BaseFilteredTextBox) {
        if (InputControl is FilteredTextBox) {
          FilteredTextBox eTextBox = (FilteredTextBox) InputControl;
          string sValue = "";
          if (eTextBox.Exclude) sValue = "all except ";
          sValue += GetCharSetDescription(eTextBox.LettersUppercase, eTextBox.LettersLowercase, eTextBox.Digits, eTextBox.Space, eTextBox.Enter, eTextBox.OtherCharacters);
          return sValue;
        } else {
          return " defined on the FilteredTextBox.";
        }
      } else {   // use the security condition
        string sValue = "";
        if (pCondition.NotCondition) sValue = "all except ";
        sValue += GetCharSetDescription(pCondition.LettersUppercase, pCondition.LettersLowercase, pCondition.Digits, pCondition.Space, pCondition.Enter, pCondition.OtherCharacters);
        return sValue;
      }
    }

    private string GetCompareStrings(CompareToStringsCondition pCondition) {
      // Joins the item values with "; " inside one pair of quotes. Example: items "a" and "b" give
      // Strings to compare (Items) = "a; b", and no items give "".
      string str = "MatchTextRule = " + pCondition.MatchTextRule + "; Strings to compare (Items) = \"";
      string sValue = "";
      foreach (CompareToStringsItem item in pCondition.Items) {
        if (sValue.Length > 0) sValue += "; " + item.Value;
        else sValue = item.Value;
      }
      str += sValue + "\"";
      return str;
    }

    /// <summary>
    /// Example: a name of "Page.Validator1.Condition." becomes "Page.Validator1." after the
    /// replacement, then "Page.Validator1" after trailing dots are trimmed.
    /// </summary>
    protected virtual string GetValidatorName(BaseCondition pCondition) {
			// Each condition is a property of the validator so convert it to a validator name
			return pCondition.GetName().Replace(".Condition.", ".").TrimEnd('.');
		}


		// If the rating is still None when this method is done, then SQL on this data is NOT PROTECTED.
		// Even though it analyzes the scenario, unless
		// something injected CLIENTSIDE will bypass the detection and this scenario suffers from SQL issues.
		protected override void EvaluateSQL() {
			// Starts at None and only ever raises the rating through comparisons. The one
			// exception is an exact string match, which sets Excellent directly.
			fSQLRating = ReportRating.None;
			// Start with any page setting
			SQLDetectionLevel detectionLevel = SQLDetectionLevel.Low;

			// The page-level setting counts only when no field condition was registered. It is
			// reported as level High but does not set isDetectSQLOn.
			if (fFieldSecurityCondition == null && fPageSecurityCondition != null && fPageSecurityCondition.DetectSQLInjection && fPageSecurityCondition.Enabled) {
				fSQLRating = ReportRating.Excellent;
				fSQLDetails.Details.Add(GetValidatorName(fPageSecurityCondition) + ".DetectSQLInjection=true. (Always uses SQLDetectionLevel=High.)");
				detectionLevel = SQLDetectionLevel.High;
			}

			// Tracks only the field condition, so later checks that depend on it ignore page-level
			// detection.
			bool isDetectSQLOn = false;
			// Second, the FIELD's settings take precedence.
			if (fFieldSecurityCondition != null && fFieldSecurityCondition.DetectSQLInjection && fFieldSecurityCondition.Enabled) {
				// High gives Excellent and MediumHigh gives Good. Any lower level leaves the
				// rating as it was here, and the check after the programmer rating later lifts it
				// to at least Poor.
				if (fFieldSecurityCondition.SQLDetectionLevel == SQLDetectionLevel.High) {
					fSQLRating = ReportRating.Excellent;
					fSQLDetails.Details.Add(GetValidatorName(fFieldSecurityCondition) + ".DetectSQLInjection=true and SQLDetectionLevel=High");
				}
				isDetectSQLOn = true;
				detectionLevel = fFieldSecurityCondition.SQLDetectionLevel;
				if (detectionLevel == SQLDetectionLevel.MediumHigh) fSQLRating = ReportRating.Good;
			}

			// Look for a validator that checks Type, CharacterSet, CompareToValues or RegularExpression. If any of them are in place, its a warning getting a Good rating.
			foreach (BaseCondition c in fConditions) {
				// don't bother checking disabled condition.
				if (c.Enabled) {
					string strVal = GetValidatorName(c);
					if (c is BaseDataTypeCheckCondition) {
						BaseDataTypeCheckCondition nCondition = (BaseDataTypeCheckCondition)c;
						// String converters accept any text, so they add detail but no rating.
						if (nCondition.DESTypeConverter is StringDESTypeConverter || nCondition.DESTypeConverter is CaseInsStringDESTypeConverter)
						{ // useless types
							fSQLDetails.Details.Add(strVal + " uses a DataType of " + nCondition.DESTypeConverter.Name + " which provides no protection against SQL injection.");
						} else if (nCondition.NotCondition) { // NotCondition makes it useless
							fSQLDetails.Details.Add(strVal + " has NotCondition=true which provides no protection against SQL injection.");
						} else {
              fSQLRating = ReportRating.Excellent;
              fSQLDetails.Details.Add(strVal + " uses a DataType of " + nCondition.DESTypeConverter.Name + " which is too restrictive for SQL injection.");
							fSQLDataIsSafe = true;
						}
					} else if (c is CharacterCondition) {
						CharacterCondition nCondition = (CharacterCondition)c;
						bool doesAllow = true;
						// A filtered text box supplies its full allowed character set; otherwise
						// only OtherCharacters is searched.
						if (nCondition.ControlToEvaluate is BaseFilteredTextBox) {
							string str = ((BaseFilteredTextBox)nCondition.ControlToEvaluate).GetCharacterSet();
							doesAllow = str.IndexOf("'") > -1 || str.IndexOf("-") > -1 || str.IndexOf(";") > -1;
						} else {
							doesAllow = nCondition.OtherCharacters.IndexOf("'")>-1 || nCondition.OtherCharacters.IndexOf("-")>-1 || nCondition.OtherCharacters.IndexOf(";")>-1;
						}
						// With NotCondition the searched set lists excluded characters. Example:
						// OtherCharacters "-" alone counts as allowing, and as blocking once
						// negated.
						if (nCondition.NotCondition) doesAllow = !doesAllow;

            if (!doesAllow) // no ' or - allowed
            {
              // Only raises to Good, so an earlier Excellent is kept.
              if (fSQLRating < ReportRating.Good) fSQLRating = ReportRating.Good;
              fSQLDetails.Details.Add(strVal + " does not allow the single quote ('), semicolon (;), and minus (-) characters.");
              fSQLCharCondOK = true;
            } else {
							fSQLDetails.Details.Add(strVal + " allows the single quote ('), semicolon (;), and minus (-) characters, which provides no protection against SQL injection.");
						}

					} else if (c is CompareToStringsCondition) {
						// Works only if using MatchTextRule = Exact
						CompareToStringsCondition nCondition = (CompareToStringsCondition)c;
						// Only Exact can limit the input to known strings. Other rules set a Poor
						// floor, because the strings can be read from client-side code.
						if (nCondition.MatchTextRule == MatchTextRule.Exact) {
							fSQLRating = ReportRating.Excellent;
							fSQLDetails.Details.Add(strVal + " must match to specific strings.");
							fSQLDataIsSafe = true;
						} else {
              if (fSQLRating < ReportRating.Poor) fSQLRating = ReportRating.Poor;
              fSQLDetails.Details.Add(strVal + ".MatchTextRule is not very restrictive. The hacker can determine these strings from the client-side validation code and may identify a SQL injection that includes them.");
						}
					} else if (c is RegexCondition) {
						RegexCondition nCondition = (RegexCondition)c;
						if (nCondition.NotCondition) {
							fSQLDetails.Details.Add(strVal + " uses NotCondition=true. This analysis cannot determine if it offers protection against SQL injection.");
						} else {
							// An anchored expression is rated by the field's detection state: Poor
							// when detection is off, Good when the level is above Low, and Poor at
							// Low.
							if (RegexHasStartEnd(nCondition.Expression)) {
								if (!isDetectSQLOn) {
									if (fSQLRating < ReportRating.Poor) fSQLRating = ReportRating.Poor;
									fSQLDetails.Details.Add(strVal + ".Expression covers the entire string but DetectSQLInjection=false.");
								} else if (detectionLevel > SQLDetectionLevel.Low) {
									if (fSQLRating < ReportRating.Good) fSQLRating = ReportRating.Good;
			            fSQLDetails.Details.Add(strVal + ".Expression covers the entire string and SQLDetectionLevel > Low.");
									// Don't recommend in this case unlike Scripting which doesn't use detection levels.
			          } else {
									if (fSQLRating < ReportRating.Poor ) fSQLRating = ReportRating.Poor;
									fSQLDetails.Details.Add(strVal + ".Expression covers the entire string but SQLDetectionLevel = Low.");
								}
							} else {
								fExpressionMayNotLookMsg = true;
								fRecommendations.Details.Add(strVal + ".Expression may not look at all characters in strings. Use the ^ (beginning of text) and $ (end of text) regular expression symbols.");
							}
							// Depends on the rating reached so far, so a condition evaluated after
							// one that set Excellent gets no reminder.
							if (fSQLRating < ReportRating.Excellent) fRecommendations.Details.Add("To defend against SQL injection, confirm that " + strVal + ".Expression protects against these characters: single quote ('), semicolon (;), and minus (-).");
							fReviewRegEx = true;
						}
					}
				}
			}

			// Check for a programmer rating.
			if (fProgrammerInfo != null && fProgrammerInfo.SQLRating > fSQLRating) {
				fSQLRating = fProgrammerInfo.SQLRating;
				fSQLDetails.Details.Add("<span style='color:blue;'>Programmer defined a validation rule that raises the rating to " + fSQLRating.ToString() + ".</span>");
			}

			// Detection on at Low or Medium gives at least Poor, even with no other validator.
			if ( isDetectSQLOn && detectionLevel < SQLDetectionLevel.MediumHigh && fSQLRating < ReportRating.Poor) {
					fSQLRating = ReportRating.Poor;
					fSQLDetails.Details.Add("DetectSQLInjection=true and SQLDetectionLevel < MediumHigh");
			}
			if (isDetectSQLOn && detectionLevel == SQLDetectionLevel.MediumHigh && fSQLRating == ReportRating.Good) {
				fSQLDetails.Details.Add("DetectSQLInjection=true and SQLDetectionLevel = MediumHigh");
			}

			// A limit of 20 or less counts. Example: MaxLength 20 sets a Poor floor, while 21 adds
			// nothing.
			if (fMaxTextLength < 21) {
        if (fSQLRating < ReportRating.Poor) fSQLRating = ReportRating.Poor;
				fSQLDetails.Details.Add("Maximum text length is " + fMaxTextLength.ToString() + ". A small maximum provides protection against longer SQL injection statements.");
			}

			// A programmer "clean" statement marks the rating as revised instead of adding the
			// neutralization recommendation.
			if (fProgrammerInfo != null && fProgrammerInfo.SQLClean) {
				fSQLDetails.RevisedRating = true;
				fSQLDetails.RevisedRatingComment = fProgrammerInfo.SQLCleanComment;
			} else if (fSQLRating < ReportRating.Excellent) {
				fRecommendations.Details.Add("If this control's data gets used or stored, confirm that SQL neutralization code is in effect on the data.");
			}
		}

		// If the rating is still None when this method is done, then Script Injection on this data is NOT PROTECTED.
		// Even though it analyzes the scenario, unless
		// something injected CLIENTSIDE will bypass the detection and this scenario suffers from Script issues.
		protected override void EvaluateScript() {
			// Starts at None and, like EvaluateSQL, mostly raises the rating by comparison, except
			// where Excellent is assigned directly.
			fScriptRating = ReportRating.None;
			bool isScriptInjectionOn = false;
			bool isScriptTag=fOwner.fHasScriptTag;
			bool isObjectTag=fOwner.fHasObjectTag;
			bool isEmbedTag=fOwner.fHasEmbedTag;
			bool isAppletTag=fOwner.fHasAppletTag;
			// Starts true only when the owner report flags all four tags. ReviewRequiredTags then
			// replaces it and updates the tag flags by reference.
			bool needsReview = (isScriptTag && isObjectTag && isEmbedTag && isAppletTag);


			// Look at the Page's settings
			if (fFieldSecurityCondition == null && fPageSecurityCondition != null && fPageSecurityCondition.DetectScriptInjection && fPageSecurityCondition.Enabled) {
				// Go through the list of tags and set all detected tags to be gray.
				needsReview = ReviewRequiredTags(fPageSecurityCondition.HTMLTagMode, fPageSecurityCondition.HTMLTags, ref isScriptTag, ref isObjectTag, ref isEmbedTag, ref isAppletTag);
				// Only a true result from ReviewRequiredTags earns Excellent; otherwise detection
				// is on but unrated here.
				if (needsReview) {
					fScriptRating = ReportRating.Excellent;
					fScriptDetails.Details.Add(GetValidatorName(fPageSecurityCondition) + ".DetectScriptInjection=true");
				}
				isScriptInjectionOn = true;
				// In IllegalExceptTags mode the tag list is what remains allowed, so it is checked
				// for img and a.
				if (fPageSecurityCondition.HTMLTagMode == HTMLTagMode.IllegalExceptTags) WarnCrossSiteForgery(fPageSecurityCondition.HTMLTags);
			}
			// Second, the FIELD's settings take precedence.
			if (fFieldSecurityCondition != null && fFieldSecurityCondition.DetectScriptInjection && fFieldSecurityCondition.Enabled) {
				// Go through the list of tags and set all detected tags to be gray.
				needsReview = ReviewRequiredTags(fFieldSecurityCondition.HTMLTagMode, fFieldSecurityCondition.HTMLTags, ref isScriptTag, ref isObjectTag, ref isEmbedTag, ref isAppletTag);
				if (needsReview) {
					fScriptRating = ReportRating.Excellent;
					fScriptDetails.Details.Add(GetValidatorName(fFieldSecurityCondition) + ".DetectScriptInjection=true");
				}
				isScriptInjectionOn = true;
				if (fFieldSecurityCondition.HTMLTagMode == HTMLTagMode.IllegalExceptTags) WarnCrossSiteForgery(fFieldSecurityCondition.HTMLTags);
			}

			foreach (BaseCondition c in fConditions) {
				if (c.Enabled) {
					string strVal = GetValidatorName(c);
					// don't bother checking disabled condition.
					if (c is BaseDataTypeCheckCondition) {
						BaseDataTypeCheckCondition nCondition = (BaseDataTypeCheckCondition)c;
						if (nCondition.DESTypeConverter is StringDESTypeConverter || nCondition.DESTypeConverter is CaseInsStringDESTypeConverter)
						{ // useless types
							fScriptDetails.Details.Add(strVal + " uses a DataType of " + nCondition.DESTypeConverter.Name + " which provides no protection against Script injection.");
						} else if (nCondition.NotCondition) { // NotCondition makes it useless
							fScriptDetails.Details.Add(strVal + " has NotCondition=true which provides no protection against Script injection.");
						} else {
              fScriptRating = ReportRating.Excellent;
              fScriptDetails.Details.Add(strVal + " uses a DataType of " + nCondition.DESTypeConverter.Name + " which is too restrictive for Script injection.");
							fScriptDataIsSafe = true;
						}
					} else if (c is CharacterCondition) {
						CharacterCondition nCondition = (CharacterCondition)c;
            string strAllowedChars = "";
            if (nCondition.ControlToEvaluate is BaseFilteredTextBox) {
                strAllowedChars = ((BaseFilteredTextBox)nCondition.ControlToEvaluate).GetCharacterSet();
            } else {
              strAllowedChars = nCondition.OtherCharacters;
            }
        
						// Checks two groups: angle brackets, then the . ; ( ) = characters.
						// NotCondition flips both.
						bool doesAllowAngleTags = strAllowedChars.IndexOf("<")>-1 || strAllowedChars.IndexOf(">")>-1;
						bool doesAllowChars = strAllowedChars.IndexOf(".")>-1 || strAllowedChars.IndexOf(";")>-1 || strAllowedChars.IndexOf("(")>-1 || strAllowedChars.IndexOf(")")>-1 || strAllowedChars.IndexOf("=")>-1;
						if (nCondition.NotCondition) {
							doesAllowAngleTags = !doesAllowAngleTags;
							doesAllowChars = !doesAllowChars;
						}
            
						// Allowed angle brackets give no credit. Blocked brackets with other risky
						// characters give Good plus a recommendation. Blocking both groups gives
						// Excellent.
						if (doesAllowAngleTags)
						{
							fScriptDetails.Details.Add(strVal + " allows the &lt;, &gt;, left parenthesis, right parenthesis, equals (=), period (.) or semicolon (;) characters, which provides no protection against Script injection.");
						} else if (doesAllowChars) {
              if (fScriptRating < ReportRating.Good) fScriptRating = ReportRating.Good;
							fScriptDetails.Details.Add(strVal + " does not allow the &lt; or &gt;.");
							fRecommendations.Details.Add("For better Script injection defense, " + strVal + " should prevent left parenthesis, right parenthesis, equals (=), period (.) and semicolon (;) characters.");
						} else {
							fScriptRating = ReportRating.Excellent;
							fScriptDetails.Details.Add(strVal + " does not allow the &lt;, &gt;, left parenthesis, right parenthesis, equals (=), period (.) or semicolon (;) characters.");
							// The data is marked safe for both only if EvaluateSQL already found
							// the SQL characters blocked.
							if (fSQLCharCondOK) {
								fSQLDataIsSafe = true;
								fScriptDataIsSafe = true;
							}
						}
					} else if (c is CompareToStringsCondition) {
						// Works only if using MatchTextRule = Exact
						CompareToStringsCondition nCondition = (CompareToStringsCondition)c;
						// Exact matching sets Excellent directly; any other rule adds only a
						// detail line.
						if (nCondition.MatchTextRule==MatchTextRule.Exact) {
							fScriptRating = ReportRating.Excellent;
							fScriptDetails.Details.Add(strVal + " must match to specific strings.");
						} else {
							fScriptDetails.Details.Add("Unless " + strVal + ".MatchTextRule=Exact, this provides no protection against Script injection.");
						}
					} else if (c is RegexCondition) {
						RegexCondition nCondition = (RegexCondition)c;
						if (nCondition.NotCondition) {
							fScriptDetails.Details.Add(strVal + " uses NotCondition=true. This analysis cannot determine if it offers protection against Script injection.");
						} else {
							// An anchored expression sets a Poor floor and its detail line.
							if (RegexHasStartEnd(nCondition.Expression)) {
                if (fScriptRating < ReportRating.Poor) fScriptRating = ReportRating.Poor;
                fScriptDetails.Details.Add(strVal + ".Expression covers the entire string but DetectScriptInjection=false.");
							} else if (!fExpressionMayNotLookMsg) {
								fRecommendations.Details.Add(strVal + ".Expression may not look at all characters in strings. Use the ^ (beginning of text) and $ (end of text) regular expression symbols.");
							}
							// As in EvaluateSQL, whether this reminder appears depends on the
							// rating reached by earlier conditions.
							if (fScriptRating < ReportRating.Excellent) fRecommendations.Details.Add("To defend against script injection, confirm that " + strVal + ".Expression protects against these characters: &lt;, &gt;, semicolon (;), and period (.).");
							fReviewRegEx = true;
						}
					}
				}
			}

			// Check for a programmer rating.
			if (fProgrammerInfo != null && fProgrammerInfo.ScriptRating > fScriptRating) {
				fScriptRating = fProgrammerInfo.ScriptRating;
				fScriptDetails.Details.Add("<span style='color:blue;'>Programmer defined a validation rule that raises the rating to " + fScriptRating.ToString() + ".</span>");
			}

			if (isScriptInjectionOn) {
				// isScriptTag holds whatever ReviewRequiredTags left in it. A true value sets a
				// Poor floor and warns about object, embed and applet.
				if (isScriptTag  && fScriptRating<ReportRating.Poor) {	// only script tag detected.
					fScriptRating = ReportRating.Poor;
					fScriptDetails.Details.Add("DetectScriptInjection=true. Your settings indicate that &lt;script&gt; tags are illegal, which reduces the types of Script injection attacks. However, &lt;object&gt;, &lt;embed&gt;, or &lt;applet&gt; have not been restricted in GarlaNia.DES.Globals.Security.IllegalTags or the HtmlTag property.");
				}
			}

			// Mirrors the SQL handling: a programmer "clean" statement revises the rating instead
			// of recommending neutralization.
			if (fProgrammerInfo != null && fProgrammerInfo.ScriptClean) {
				fScriptDetails.RevisedRating = true;
				fScriptDetails.RevisedRatingComment = fProgrammerInfo.ScriptCleanComment;
			} else if (fScriptRating < ReportRating.Excellent) {
				fRecommendations.Details.Add("If this control's data gets used or stored, confirm that Script neutralization code is in effect on the data.");
			}
		}

		protected void WarnCrossSiteForgery(string pHTMLTagsAllowed) {
			// Matches anywhere in the string, thanks to start (;) and end (;) matching
			if (Regex.IsMatch(pHTMLTagsAllowed, @"(^|;)(img|a)(;|$)", RegexOptions.IgnoreCase)) {
				fRecommendations.Details.Add("Cross Site Forgery is possible when you allow the &lt;img&gt; or &lt;a&gt; tags.");
			}
		}

		/// <summary>
		/// Uses the flags set by both evaluations, so it has to run after them.
		/// </summary>
		protected override void OtherRecommendations() {
			// enabler issue
			foreach (BaseAction action in fActions) {
				if (action.Enabled) {
					// An Enabler only counts when the action itself is enabled.
					if (action.Enabler != null && action.Enabler.Enabled) {
						fRecommendations.Details.Add(action.GetName() + " has the Enabler property setup. Confirm that this field is not stored when the Enabler has disabled this validator.");
					}
					if (action is GarlaNia.DES.BaseMultiConditionValidatorAction) {
						fRecommendations.Details.Add(action.Owner.UniqueID + " may have complex logic that sometimes ignores the validators used to protect this field. Review its logic carefully.");
					}			
				}
			}
			
			// MaxLength wasn't set, but should be.
			if (!fSQLDataIsSafe || !fScriptDataIsSafe) {
				// Only TextBox controls are checked. 99999 means neither MaxLength nor a
				// TextLengthCondition lowered the limit.
				if (InputControl is System.Web.UI.WebControls.TextBox && fMaxTextLength == 99999) {
					fRecommendations.Details.Add("There is no maximum text length on this field. A short text length can reduce the types of SQL Injection. For single line textboxes, use the MaxLength property. Otherwise, use a TextLengthSecurityValidator.");
				}
			}

			// fRevewRegEx
			if (fReviewRegEx) {
				fRecommendations.Details.Add("Review and carefully test your regular expression to be sure that it only allows expected text.");
			}

			if (fFieldSecurityCondition != null) {
				if (fFieldSecurityCondition.NotCondition) {
					fRecommendations.Details.Add(GetValidatorName(fFieldSecurityCondition) + ".NotCondition=true. This will not stop saving the page as Globals.Page.IsValid will not be set to false.");
				}
				if (!fFieldSecurityCondition.Enabled) {
					fRecommendations.Details.Add(GetValidatorName(fFieldSecurityCondition) + ".Enabled=false. This validator has no effect.");
				}
				// Assumes the field condition's Owner is a BaseAnyValidator; any other owner makes
				// the cast throw.
				if (((BaseAnyValidator) fFieldSecurityCondition.Owner).Enabler != null) {
					fRecommendations.Details.Add(GetValidatorName(fFieldSecurityCondition) + ".Enabler property is setup. Be sure that this validator is enabled whenever you use the data from this field.");
				}
				if (((BaseAnyValidator) fFieldSecurityCondition.Owner).Group.Length > 0) {
					fRecommendations.Details.Add(GetValidatorName(fFieldSecurityCondition) + ".Group property is setup. Be sure that this validator matches the group that submits the page whenever you use the data from this field.");
				}
			}
			if (fPageSecurityCondition != null) {
				if (fPageSecurityCondition.NotCondition) {
					fRecommendations.Details.Add(GetValidatorName(fPageSecurityCondition) + ".NotCondition=true. This will not stop saving the page as Globals.Page.IsValid will not be set to false.");
				}
				if (!fPageSecurityCondition.Enabled) {
					fRecommendations.Details.Add(GetValidatorName(fPageSecurityCondition) + ".Enabled=false. This validator has no effect.");
				}
			}
			// If SQLDataIsSafe==true, suggest turning off DetectSQL
			if (fSQLDataIsSafe) {
				// The field condition decides when present, otherwise the page condition decides.
				// With neither, the suggestion is still made.
				bool isOkay = true;
				if (fFieldSecurityCondition != null) {
					if (!fFieldSecurityCondition.DetectSQLInjection) isOkay = false;
				} else if (fPageSecurityCondition != null && !fPageSecurityCondition.DetectSQLInjection) isOkay = false;
				if (isOkay) {
					// A name with a space is read as several properties, which changes the wording
					// of the recommendation.
					if (SafePropertyName.Length>0) {
						if (SafePropertyName.IndexOf(" ")==-1) {
							fRecommendations.Details.Add("You can improve performance by turning off SQL detection when using the " + SafePropertyName + " property to get data from this control.");
						} else {
							fRecommendations.Details.Add("You can improve performance by turning off SQL detection when using the " + SafePropertyName + " properties to get data from this control.");
						}
					} else {
						fRecommendations.Details.Add("You can improve performance by turning off SQL detection because the other validators require the text to be safe.");
					}
				}
			}
			if (fScriptDataIsSafe) {
				// Same selection as the SQL block, using the DetectScriptInjection settings
				// instead.
				bool isOkay = true;
				if (fFieldSecurityCondition != null) {
					if (!fFieldSecurityCondition.DetectScriptInjection) isOkay = false;
				} else if (fPageSecurityCondition != null && !fPageSecurityCondition.DetectScriptInjection) isOkay = false;
				if (isOkay) {
					if (SafePropertyName.Length>0) {
						if (SafePropertyName.IndexOf(" ")==-1) {
							fRecommendations.Details.Add("You can improve performance by turning off Script detection when using the " + SafePropertyName + " property to get data from this control.");
						} else {
							fRecommendations.Details.Add("You can improve performance by turning off Script detection when using the " + SafePropertyName + " properties to get data from this control.");
						}
					} else {
						fRecommendations.Details.Add("You can improve performance by turning off Script detection because the other validators require the text to be safe.");
					}
				}
			}
		}

  }
}
