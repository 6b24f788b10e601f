/*
 * Routes regex-builder requests through one shared insert dialog that hosts twelve builder tabs. A
 * caller sets Mode and picks a tab by menu letter, or edits a parsed Element, which loads the
 * matching tab through Set. Alternatives and conditional no-clauses can also be deleted without
 * any dialog. ShowInsertForm sets the dialog captions from Mode and resets the tab unless Mode is
 * Edit, then shows the dialog modally. On OK it raises the static ReplaceInsert event for the
 * substitutions tab and RegexInsert for every other tab. Mode stays set after the dialog closes.
 */
namespace Dalnerix.Builder
{
	using System.Windows.Forms ;
	using RegDecoder ;


	public class BuilderMenuHandler
	{
		private AlternativesMiniTab alternatives = new AlternativesMiniTab ();
		private BackreferenceMiniTab backreference = new BackreferenceMiniTab ();
		private CharactersMiniTab characters = new CharactersMiniTab ();
		private ConditionalMiniTab conditional = new ConditionalMiniTab ();
		private GroupsMiniTab groups = new GroupsMiniTab ();
		/// <summary>
		/// One dialog instance is reused for every request, and the chosen tab is attached to it
		/// only while it is shown.
		/// </summary>
		private InsertForm insertForm = new InsertForm ();
		private OptionsMiniTab options = new OptionsMiniTab ();
		private CommentMiniTab comment = new CommentMiniTab ();
		private PositionMiniTab position = new PositionMiniTab ();
		private RepetitionsMiniTab repetitions = new RepetitionsMiniTab ();
		private SpecialMiniTab special = new SpecialMiniTab ();
		private SubstitutionsMiniTab substitutions = new SubstitutionsMiniTab ();
		private TableMiniTab table = new TableMiniTab ();
		/// <summary>
		/// This controls the button and window captions, and whether the tab is reset before
		/// showing; MenuClick leaves it as the caller set it.
		/// </summary>
		public EditMode Mode;

		/// <summary>
		/// These are static, so every handler instance raises the same subscriber lists.
		/// </summary>
		public static event BuilderEventHandler RegexInsert;
		public static event BuilderEventHandler ReplaceInsert;

		public BuilderMenuHandler()
		{}

		/// <summary>
		/// Loads the alternatives tab from the element, removes the item at index, and raises the
		/// rebuilt expression as a replacement; the return value is whatever DeleteItem gives back,
		/// or an empty string when the element is not alternatives.
		/// </summary>
		public string DeleteAlternative(Element element, int index)
		{
			string results = "";
			element = element.GetBaseElement();
			if (element is Alternatives)
			{
				Mode = EditMode.Replace;
				alternatives.Set(element);
				alternatives.IsNewGroup = false;
				results = alternatives.DeleteItem(index);
				RegexInsert(this, new BuilderEventArgs(alternatives.Results, 0));				
			}
			return results;
		}

		/// <summary>
		/// Rebuilds the conditional without its no clause and raises that as a replacement, then
		/// returns the removed clause text; non-conditional nodes give an empty string.
		/// </summary>
		public string DeleteTheNoClause(System.Windows.Forms.TreeNode node)
		{
			Element element = (Element) node.Tag;
			if (element is Conditional)
			{
				Mode = EditMode.Replace;
				conditional.Set (element);
				conditional.UsingNoClause = false;
				RegexInsert (this, new BuilderEventArgs(conditional.Results,0));				
				return conditional.NoClause;
			}
			else return "";
		}
		
		public void Edit (Element element)
		{
			// Edit mode is set before any tab's Set call, so ShowInsertForm keeps the loaded
			// values instead of resetting them.
			Mode = EditMode.Edit;
			int charCode = 0;		
			element = element.GetBaseElement();
			// Dispatch keys on the runtime class name, so a subclass with another name falls to
			// the default message.
			switch (element.GetType().Name)
			{
				case "Alternatives":
					alternatives.Set(element);
					alternatives.IsNewGroup = false;
					ShowInsertForm(alternatives);
					break;
				case "Backreference":
					backreference.Set(element);
					ShowInsertForm(backreference);
					break;
				case "Character":
					characters.Set(element);
					ShowInsertForm(characters);
					break;
				case "CharacterClass":
					characters.Set (element);
					ShowInsertForm(characters);
					break;
				case "NamedClass":
					characters.Set (element);
					ShowInsertForm(characters);
					break;
				case "Comment":
					comment.Set (element);
					ShowInsertForm(comment);
					break;
				case "Conditional":
					conditional.Set (element);
					ShowInsertForm(conditional);
					break;
				case "Group":
					groups.Set (element);
					// The flag is raised only while the dialog is open and lowered once it closes.
					groups.ShowNoGroup = true;
					// Option groups, (?imnsx) and (?imnsx:...), open in the options tab, and comment
					// groups open in the comment tab. All other group types edit their content in the text
					// box.
					Group group = (Group) element;
					switch (group.Type)
					{
						case GroupType.ModifierMethodGroup :
						case GroupType.TempModifierMethodGroup :					
							options.Set (element);
							ShowInsertForm(options);
						break;
						default :
							insertForm.InsideBoxText = group.Content.Literal;
							ShowInsertForm(groups, true, "子表达式(&X):");
						break;
						case GroupType.Comment :
							comment.Set (element);
							ShowInsertForm(comment);
						break;
					}
					groups.ShowNoGroup = false;
					break;
				case "SpecialCharacter":
					SpecialCharacter spec = (SpecialCharacter) element;
					switch (spec.CharacterType)
					{
						case CharType.bellAlarm :
						case CharType.hexAnyChar :
						case CharType.octAnyChar :
							// Octal characters are parsed as octal, and bell and hex characters as
							// hex; a resulting code of 65 opens the table tab, while 200 opens the
							// special tab.
							if (spec.CharacterType == CharType.octAnyChar)
								charCode = Utility.ParseOctal(spec.TheCharacter);
							else
								charCode = Utility.ParseHex(spec.TheCharacter);
							if (charCode <= 127)
							{
								table.Set(element);
								ShowInsertForm(table);
							}
							else
							{
								special.Set (element);
								ShowInsertForm(special);
							}
							break;
						case CharType.escapeChar :
						case CharType.formFeed :
						case CharType.Tab :
							special.Set (element);
							ShowInsertForm(special);
							break;
						case CharType.specificChar :
							characters.Set (element);
							ShowInsertForm(characters);
							break;
						case CharType.unicodeHex :
							special.Set (element);
							ShowInsertForm(special);
							break;
						case CharType.unicodeCategory :
							position.Set (element);
							ShowInsertForm(position);
							break;
						default:
							Utility.ExpressoError ("Error trying to edit a Special Character");
							break;
					}
					break;
				case "StringElement":
				case "SubExpression":
					// Plain strings and subexpressions have no builder tab, so their literal goes
					// straight into the dialog's expression box.
					insertForm.Results = element.Literal;
					ShowInsertForm(null);
					break;
				default :
					MessageBox.Show ("Element type not implemented: " + element.GetType().Name);
					break;
			}
		}

		/// <summary>
		/// Wraps the text as a non-capturing group "(?:text)" and opens the groups tab in Edit
		/// mode, with the text already placed in the inside box.
		/// </summary>
		public void EncloseInGroup(string text)
		{
			Mode = EditMode.Edit;
			Element element = new Group (new CharBuffer("(?:" + text + ")"));
			groups.Set (element);
			insertForm.InsideBoxText = text;
			ShowInsertForm(groups, true, "Sube&xpression:");
		}

		/// <summary>
		/// Letters with no case here do nothing.
		/// </summary>
		public void MenuClick (char mnemonic)
		{
			switch (mnemonic)
			{
				case 'A' :
					ShowInsertForm (table);
					break;
				case 'B' :
					ShowInsertForm (backreference);
					break;
				case 'C' :
					ShowInsertForm (characters);
					break;
				case 'D' :
					ShowInsertForm (conditional);
					break;
				case 'E' :
					// The results box is cleared so the plain expression editor opens empty.
					insertForm.Results="";
					ShowInsertForm(null);
					break;
				case 'G' :
					ShowInsertForm(groups, true, "Sube&xpression:");
					break;
				case 'I' :
					ShowInsertForm(options);
					break;
				case 'M' :
					// A placeholder comment group seeds the comment tab before the dialog opens.
					Element element = new Group (new CharBuffer("(?#This is a comment)"));
					comment.Set (element);
					ShowInsertForm(comment);
					break;
				case 'P' :
					ShowInsertForm(position);
					break;
				case 'R' :
					ShowInsertForm(repetitions);
					break;
				case 'S' :
					ShowInsertForm(special);
					break;
				case 'T' :
					ShowInsertForm(alternatives);
					break;
				case 'U' :
					ShowInsertForm(substitutions);
					break;
			}
		}

		private void ShowInsertForm(BuilderBase builderControl)
		{
			ShowInsertForm(builderControl,false, "");
		}

		/// <summary>
		/// A null builderControl means the bare expression editor, with no tab.
		/// </summary>
		private void ShowInsertForm(BuilderBase builderControl, bool useTextBox, string text)
		{
			insertForm.SetBuilderControl (builderControl, useTextBox, text);
			// Edit uses the same replace-style button caption as Replace.
			if (Mode == EditMode.Replace || Mode == EditMode.Edit)			
				insertForm.InsertBtnText = "替换(&R)";
			else
				insertForm.InsertBtnText = "插入(&R)";				
			// With no tab, InsertBelow and AddAlternative fall to the default branch and get the
			// replace title.
			if (builderControl == null)
				switch (Mode)
				{
					case EditMode.Insert :
						insertForm.Text="Insert an Expression";
						break;
					case EditMode.Replace :
					default :
						insertForm.Text="Replace an Expression";
						break;
					case EditMode.Edit :
						insertForm.Text="Edit an Expression";
						break;
				}
			else
			{
				// Every mode except Edit clears the inside box and resets the tab, which discards
				// values a prior Set loaded.
				switch (Mode)
				{
					case EditMode.InsertBelow :
					case EditMode.Insert :
						insertForm.InsideBoxText = "";
						insertForm.Text = "Insert " + builderControl.Caption;
						builderControl.Reset();
						break;
					case EditMode.Replace :
						insertForm.InsideBoxText = "";
						insertForm.Text = "Replace with " + builderControl.Caption;
						builderControl.Reset();
						break;
					case EditMode.Edit :
						insertForm.Text = "Edit " + builderControl.Caption;
						break;
					case EditMode.AddAlternative:
						insertForm.InsideBoxText = "";
						insertForm.Text = "Add an alternative: " + builderControl.Caption;
						builderControl.Reset();
						break;
				}
				insertForm.FormatResults();
			}
			// Events fire only on OK, and the ReplaceInsert and RegexInsert sends are guarded
			// against having no subscribers.
			if (insertForm.ShowDialog()==DialogResult.OK)
			{
				if (builderControl == substitutions)
				{
					if (ReplaceInsert!=null)
						ReplaceInsert (this, new BuilderEventArgs(insertForm.Results,0));
				}
				else
					if (RegexInsert!=null)
						RegexInsert (this, new BuilderEventArgs(insertForm.Results,0));
			}
			// The tab is detached after every close, whether or not OK was pressed.
			insertForm.ClearBuilderControl();
		}

		/// <summary>
		/// Setting this pushes the value to all twelve tabs.
		/// </summary>
		public bool ShowToolTips
		{
			set 
			{characters.ShowMiniTabToolTips = value;
			repetitions.ShowMiniTabToolTips = value;
			groups.ShowMiniTabToolTips = value;
			special.ShowMiniTabToolTips = value;
			options.ShowMiniTabToolTips = value;
			position.ShowMiniTabToolTips = value;
			substitutions.ShowMiniTabToolTips = value;
			table.ShowMiniTabToolTips = value;
			comment.ShowMiniTabToolTips = value;
			backreference.ShowMiniTabToolTips = value;
			conditional.ShowMiniTabToolTips = value;
			alternatives.ShowMiniTabToolTips = value;
			}
			// The getter reads only the groups tab and assumes every tab got the same value.
			get {return groups.ShowToolTips;}
		}
    }
}
