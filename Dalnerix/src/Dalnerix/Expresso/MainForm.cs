/*
 * Runs a regular-expression workbench window with three tabs: Test, Design and Library. The
 * constructor loads the registry settings through ApplySettings, Load places the splitters, and
 * FormClosing writes everything back through CollectSettings. The expression is stored in regexBox
 * and mirrored into cmbRegex by two TextChanged handlers. The `options` field follows the single
 * shared SetOptionsControl through its OptionsChanged event. Run Match keeps its Match objects and
 * group names for the results tree and for export. Projects are Settings2_0 objects written with
 * BinaryFormatter, and the library is a ListView whose rows carry RegexLibraryItem tags and is
 * stored as three parallel arrays.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Dalnerix.Builder;
using Dalnerix.RegistrationForm;
using SaveAndRestore;
using TipsClass;

namespace Dalnerix.Expresso
{
	/// <summary>
	/// The main window: the Test, Design and Library tabs, the menus, the project file and the
	/// settings kept in the registry between runs.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The values also sit in the Tag of the three builder items on the View menu, so
		/// mnBuilderMode_Click casts the clicked item's Tag straight back to a mode.
		/// </summary>
		public enum BuilderMode { Docked, Floating, Hidden }

		/// <summary>
		/// The registry key under HKEY_CURRENT_USER that keeps the settings.
		/// </summary>
		public static string SettingsKeyName = "Software\\Dalnerix\\Expresso\\Settings";

		/// <summary>
		/// Assigned only by ApplySettings. CollectSettings writes into this same object before it
		/// is saved, and SetBuilderMode and mnTips_Click read stored positions from it.
		/// </summary>
		private RegistrySettings settings;
		/// <summary>
		/// Kept between open and save so that the fields SaveProject does not set are written back
		/// as they were read. New Project replaces it with a fresh instance.
		/// </summary>
		private Settings2_0 project = new Settings2_0();
		/// <summary>
		/// An empty string means untitled: Save falls through to Save As, and the title shows
		/// "Untitled".
		/// </summary>
		private string projectFile = "";
		/// <summary>
		/// Holds the recent project file names behind the Recent Projects menu. Its Capacity also
		/// bounds the recent-expressions drop-down to twice that many items.
		/// </summary>
		private MostRecent mru = new MostRecent();
		/// <summary>
		/// Runs parallel to cmbRegex.Items: entry i holds the options that item i was run with.
		/// AddRecent inserts and removes in both lists together, and cmbRegex_SelectedIndexChanged
		/// and CollectSettings depend on the indexes matching.
		/// </summary>
		private System.Collections.Generic.List<RegexOptions> recentOptions = new System.Collections.Generic.List<RegexOptions>();
		/// <summary>
		/// A copy of optionsControl.Options, updated by its OptionsChanged event. MakeRegex,
		/// AddRecent, the library buttons, SaveProject and code generation all read it.
		/// </summary>
		private RegexOptions options;
		/// <summary>
		/// The matches from the last Run Match. An empty array means there are no results, and
		/// export then refuses to run.
		/// </summary>
		private Match[] lastMatches = new Match[0];
		/// <summary>
		/// The group names of the regex that produced lastMatches. Index 0 names the whole match,
		/// which is why the results loop starts at 1.
		/// </summary>
		private string[] lastNames = new string[0];
		/// <summary>
		/// Stored as BuilderState on close. hostForm_VisibleChanged compares against it so that
		/// hiding the window for another mode does not switch to Hidden.
		/// </summary>
		private BuilderMode builderMode;
		/// <summary>
		/// Created on the first switch to Floating, then only shown and hidden, so one instance
		/// lives until Dispose.
		/// </summary>
		private BuilderHostForm hostForm;
		/// <summary>
		/// Holds the code-generation settings. OpenProject fills them, SaveProject reads them, and
		/// ApplySettings and CollectSettings carry AddExtraCode.
		/// </summary>
		private SettingsForm settingsForm;
		/// <summary>
		/// Recreated by mnTips_Click once it has been disposed.
		/// </summary>
		private TipForm tipForm;
		/// <summary>
		/// Created on the first Register click and reused afterwards.
		/// </summary>
		private Registration registration;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem mnFile;
		private System.Windows.Forms.ToolStripMenuItem mnNew;
		private System.Windows.Forms.ToolStripMenuItem mnOpen;
		private System.Windows.Forms.ToolStripMenuItem mnSave;
		private System.Windows.Forms.ToolStripMenuItem mnSaveAs;
		private System.Windows.Forms.ToolStripMenuItem mnRecent;
		private System.Windows.Forms.ToolStripMenuItem mnExport;
		private System.Windows.Forms.ToolStripMenuItem mnExportXML;
		private System.Windows.Forms.ToolStripMenuItem mnExportCSV;
		private System.Windows.Forms.ToolStripMenuItem mnExportMatches;
		private System.Windows.Forms.ToolStripMenuItem mnExit;
		private System.Windows.Forms.ToolStripMenuItem mnView;
		private System.Windows.Forms.ToolStripMenuItem mnWrapInput;
		private System.Windows.Forms.ToolStripMenuItem mnWrapRegex;
		private System.Windows.Forms.ToolStripMenuItem mnWrapReplace;
		private System.Windows.Forms.ToolStripMenuItem mnWrapResults;
		private System.Windows.Forms.ToolStripMenuItem mnFont;
		private System.Windows.Forms.ToolStripMenuItem mnToolTips;
		private System.Windows.Forms.ToolStripMenuItem mnAutoExpand;
		private System.Windows.Forms.ToolStripMenuItem mnDocked;
		private System.Windows.Forms.ToolStripMenuItem mnFloating;
		private System.Windows.Forms.ToolStripMenuItem mnHidden;
		private System.Windows.Forms.ToolStripMenuItem mnTools;
		private System.Windows.Forms.ToolStripMenuItem mnGenerateCode;
		private System.Windows.Forms.ToolStripMenuItem mnHelp;
		private System.Windows.Forms.ToolStripMenuItem mnTips;
		private System.Windows.Forms.ToolStripMenuItem mnRegister;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabTest;
		private System.Windows.Forms.TabPage tabDesign;
		private System.Windows.Forms.TabPage tabLibrary;
		private System.Windows.Forms.Panel pnlTestButtons;
		private System.Windows.Forms.Button btnRunMatch;
		private System.Windows.Forms.Button btnReplace;
		private System.Windows.Forms.Label lblMatchCount;
		private System.Windows.Forms.SplitContainer splitTest;
		private System.Windows.Forms.SplitContainer splitTestUpper;
		private System.Windows.Forms.SplitContainer splitTestLower;
		private System.Windows.Forms.SplitContainer splitTestBottomRight;
		private System.Windows.Forms.GroupBox grpRegex;
		private System.Windows.Forms.ComboBox cmbRegex;
		private System.Windows.Forms.GroupBox grpReplace;
		private System.Windows.Forms.TextBox txtReplace;
		private System.Windows.Forms.ContextMenuStrip replaceMenu;
		private System.Windows.Forms.ToolStripMenuItem mnInsertSubstitution;
		private System.Windows.Forms.ToolStripMenuItem mnReplaceCut;
		private System.Windows.Forms.ToolStripMenuItem mnReplaceCopy;
		private System.Windows.Forms.ToolStripMenuItem mnReplacePaste;
		private System.Windows.Forms.GroupBox grpInput;
		private System.Windows.Forms.TextBox txtInput;
		private System.Windows.Forms.GroupBox grpResults;
		private System.Windows.Forms.TreeView tvResults;
		private System.Windows.Forms.GroupBox grpOutput;
		private System.Windows.Forms.TextBox txtOutput;
		private System.Windows.Forms.Panel pnlOptions;
		/// <summary>
		/// A single instance serves both tabs: it sits inside pnlOptions, which
		/// tabControl_SelectedIndexChanged moves between the Test and Design pages.
		/// </summary>
		private Dalnerix.Builder.SetOptionsControl optionsControl;
		private System.Windows.Forms.SplitContainer splitDesignLeft;
		private System.Windows.Forms.SplitContainer splitDesign;
		private Dalnerix.Builder.RegexBoxControl regexBox;
		private Dalnerix.Builder.RegexTreeControl regexTree;
		/// <summary>
		/// The docked builder. The floating builder is a separate RegBuilder inside hostForm, so
		/// tooltip changes are applied to both.
		/// </summary>
		private Dalnerix.Builder.RegBuilder regBuilder;
		private System.Windows.Forms.SplitContainer splitLibrary;
		private System.Windows.Forms.SplitContainer splitLibraryLower;
		private System.Windows.Forms.Panel pnlLibraryButtons;
		private System.Windows.Forms.Button btnLibAdd;
		private System.Windows.Forms.Button btnLibUpdate;
		private System.Windows.Forms.Button btnLibDelete;
		private System.Windows.Forms.Button btnLibUse;
		private System.Windows.Forms.ListView lvLibrary;
		private System.Windows.Forms.GroupBox grpLibDescription;
		private System.Windows.Forms.TextBox txtLibDescription;
		private System.Windows.Forms.GroupBox grpLibExpression;
		private System.Windows.Forms.TextBox txtLibExpression;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		/// <summary>
		/// mnExport_Click sets its FilterIndex (1-based, in the filter's XML, CSV, text order) to
		/// match the chosen format before showing it.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog exportFileDialog;
		private System.Windows.Forms.FontDialog fontDialog;

		/// <summary>
		/// The order matters here: the controls must exist before options is read, settingsForm
		/// must exist before ApplySettings writes to it, and settings must be loaded before
		/// ProjectFile is checked.
		/// </summary>
		public MainForm(string[] args)
		{
			InitializeComponent();
			// Seeds the field before any OptionsChanged event, so MakeRegex has a value even if
			// the options row is never touched.
			options = optionsControl.Options;

			// The regex box and the analyzer are joined both ways, and share the one options row.
			regexTree.Box = regexBox;
			regexBox.Tree = regexTree;
			regexTree.OptionsCtrl = optionsControl;
			// Turned on only after Box and OptionsCtrl have been assigned above.
			regexTree.EnableUpdate = true;
			settingsForm = new SettingsForm(this);

			// The builder's events are static, so Dispose takes these handlers off again.
			BuilderTabPageBase.RegexInsert += new BuilderEventHandler(Page_RegexInsert);
			// ReplaceInsert serves both the builder pages and the builder menu handler, which is
			// why it is also attached again below.
			BuilderTabPageBase.ReplaceInsert += new BuilderEventHandler(ReplaceInsert);
			BuilderTabPageBase.DockBuilder += new BuilderEventHandler(DockBuilder);
			BuilderTabPageBase.HideBuilder += new BuilderEventHandler(HideBuilder);
			BuilderMenuHandler.RegexInsert += new BuilderEventHandler(Menu_RegexInsert);
			BuilderMenuHandler.ReplaceInsert += new BuilderEventHandler(ReplaceInsert);

			// Besides loading the values, this assigns the settings field that the ProjectFile
			// test below reads.
			ApplySettings(RegistrySettings.Load(SettingsKeyName));
			// A file name on the command line takes priority over the project that was open at the
			// last close. If that file is missing, no project is opened and the window stays
			// untitled.
			if (args.Length > 0)
				OpenProject(args[0]);
			else if (settings.ProjectFile != "" && File.Exists(settings.ProjectFile))
				OpenProject(settings.ProjectFile);
			// Needed when no project was opened, since OpenProject sets the title only on success.
			UpdateTitle();
		}

		/// <summary>
		/// Removing a new delegate works because delegates compare equal by target and method, so
		/// each line detaches the handler that the constructor attached.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				BuilderTabPageBase.RegexInsert -= new BuilderEventHandler(Page_RegexInsert);
				BuilderTabPageBase.ReplaceInsert -= new BuilderEventHandler(ReplaceInsert);
				BuilderTabPageBase.DockBuilder -= new BuilderEventHandler(DockBuilder);
				BuilderTabPageBase.HideBuilder -= new BuilderEventHandler(HideBuilder);
				BuilderMenuHandler.RegexInsert -= new BuilderEventHandler(Menu_RegexInsert);
				BuilderMenuHandler.ReplaceInsert -= new BuilderEventHandler(ReplaceInsert);
				// The floating builder and settingsForm are not in components, so they are
				// disposed here by hand.
				if (hostForm != null)
					hostForm.Dispose();
				settingsForm.Dispose();
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Several items share one handler (the three export items, the four wrap items, the three
		/// builder modes and the cut/copy/paste items), and each handler tells them apart by sender
		/// or Tag.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.mnFile = new System.Windows.Forms.ToolStripMenuItem();
			this.mnNew = new System.Windows.Forms.ToolStripMenuItem();
			this.mnOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSave = new System.Windows.Forms.ToolStripMenuItem();
			this.mnSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.mnRecent = new System.Windows.Forms.ToolStripMenuItem();
			this.mnExport = new System.Windows.Forms.ToolStripMenuItem();
			this.mnExportXML = new System.Windows.Forms.ToolStripMenuItem();
			this.mnExportCSV = new System.Windows.Forms.ToolStripMenuItem();
			this.mnExportMatches = new System.Windows.Forms.ToolStripMenuItem();
			this.mnExit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnView = new System.Windows.Forms.ToolStripMenuItem();
			this.mnWrapInput = new System.Windows.Forms.ToolStripMenuItem();
			this.mnWrapRegex = new System.Windows.Forms.ToolStripMenuItem();
			this.mnWrapReplace = new System.Windows.Forms.ToolStripMenuItem();
			this.mnWrapResults = new System.Windows.Forms.ToolStripMenuItem();
			this.mnFont = new System.Windows.Forms.ToolStripMenuItem();
			this.mnToolTips = new System.Windows.Forms.ToolStripMenuItem();
			this.mnAutoExpand = new System.Windows.Forms.ToolStripMenuItem();
			this.mnDocked = new System.Windows.Forms.ToolStripMenuItem();
			this.mnFloating = new System.Windows.Forms.ToolStripMenuItem();
			this.mnHidden = new System.Windows.Forms.ToolStripMenuItem();
			this.mnTools = new System.Windows.Forms.ToolStripMenuItem();
			this.mnGenerateCode = new System.Windows.Forms.ToolStripMenuItem();
			this.mnHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnTips = new System.Windows.Forms.ToolStripMenuItem();
			this.mnRegister = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabTest = new System.Windows.Forms.TabPage();
			this.tabDesign = new System.Windows.Forms.TabPage();
			this.tabLibrary = new System.Windows.Forms.TabPage();
			this.pnlTestButtons = new System.Windows.Forms.Panel();
			this.btnRunMatch = new System.Windows.Forms.Button();
			this.btnReplace = new System.Windows.Forms.Button();
			this.lblMatchCount = new System.Windows.Forms.Label();
			this.splitTest = new System.Windows.Forms.SplitContainer();
			this.splitTestUpper = new System.Windows.Forms.SplitContainer();
			this.splitTestLower = new System.Windows.Forms.SplitContainer();
			this.splitTestBottomRight = new System.Windows.Forms.SplitContainer();
			this.grpRegex = new System.Windows.Forms.GroupBox();
			this.cmbRegex = new System.Windows.Forms.ComboBox();
			this.grpReplace = new System.Windows.Forms.GroupBox();
			this.txtReplace = new System.Windows.Forms.TextBox();
			this.replaceMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnInsertSubstitution = new System.Windows.Forms.ToolStripMenuItem();
			this.mnReplaceCut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnReplaceCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnReplacePaste = new System.Windows.Forms.ToolStripMenuItem();
			this.grpInput = new System.Windows.Forms.GroupBox();
			this.txtInput = new System.Windows.Forms.TextBox();
			this.grpResults = new System.Windows.Forms.GroupBox();
			this.tvResults = new System.Windows.Forms.TreeView();
			this.grpOutput = new System.Windows.Forms.GroupBox();
			this.txtOutput = new System.Windows.Forms.TextBox();
			this.pnlOptions = new System.Windows.Forms.Panel();
			this.optionsControl = new Dalnerix.Builder.SetOptionsControl();
			this.splitDesignLeft = new System.Windows.Forms.SplitContainer();
			this.splitDesign = new System.Windows.Forms.SplitContainer();
			this.regexBox = new Dalnerix.Builder.RegexBoxControl();
			this.regexTree = new Dalnerix.Builder.RegexTreeControl();
			this.regBuilder = new Dalnerix.Builder.RegBuilder();
			this.splitLibrary = new System.Windows.Forms.SplitContainer();
			this.splitLibraryLower = new System.Windows.Forms.SplitContainer();
			this.pnlLibraryButtons = new System.Windows.Forms.Panel();
			this.btnLibAdd = new System.Windows.Forms.Button();
			this.btnLibUpdate = new System.Windows.Forms.Button();
			this.btnLibDelete = new System.Windows.Forms.Button();
			this.btnLibUse = new System.Windows.Forms.Button();
			this.lvLibrary = new System.Windows.Forms.ListView();
			this.grpLibDescription = new System.Windows.Forms.GroupBox();
			this.txtLibDescription = new System.Windows.Forms.TextBox();
			this.grpLibExpression = new System.Windows.Forms.GroupBox();
			this.txtLibExpression = new System.Windows.Forms.TextBox();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnFile, this.mnView, this.mnTools, this.mnHelp});
			this.menuStrip.Name = "menuStrip";
			// 
			// mnFile
			// 
			this.mnFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnNew, this.mnOpen, this.mnSave, this.mnSaveAs, new System.Windows.Forms.ToolStripSeparator(),
				this.mnRecent, this.mnExport, new System.Windows.Forms.ToolStripSeparator(), this.mnExit});
			this.mnFile.Name = "mnFile";
			this.mnFile.Text = "&File";
			this.mnNew.Image = RegexpTester.Properties.Resources.NewDocument;
			this.mnNew.Name = "mnNew";
			this.mnNew.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
			this.mnNew.Text = "&New Project";
			this.mnNew.Click += new System.EventHandler(this.mnNew_Click);
			this.mnOpen.Image = RegexpTester.Properties.Resources.Open;
			this.mnOpen.Name = "mnOpen";
			this.mnOpen.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O;
			this.mnOpen.Text = "&Open Project...";
			this.mnOpen.Click += new System.EventHandler(this.mnOpen_Click);
			this.mnSave.Image = RegexpTester.Properties.Resources.Save;
			this.mnSave.Name = "mnSave";
			this.mnSave.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
			this.mnSave.Text = "&Save Project";
			this.mnSave.Click += new System.EventHandler(this.mnSave_Click);
			this.mnSaveAs.Name = "mnSaveAs";
			this.mnSaveAs.Text = "Save Project &As...";
			this.mnSaveAs.Click += new System.EventHandler(this.mnSaveAs_Click);
			this.mnRecent.Name = "mnRecent";
			this.mnRecent.Text = "&Recent Projects";
			this.mnExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnExportXML, this.mnExportCSV, this.mnExportMatches});
			this.mnExport.Image = RegexpTester.Properties.Resources.SaveAsWebPage;
			this.mnExport.Name = "mnExport";
			this.mnExport.Text = "&Export Results";
			this.mnExportXML.Name = "mnExportXML";
			this.mnExportXML.Text = "As &XML...";
			this.mnExportXML.Click += new System.EventHandler(this.mnExport_Click);
			this.mnExportCSV.Name = "mnExportCSV";
			this.mnExportCSV.Text = "As &CSV...";
			this.mnExportCSV.Click += new System.EventHandler(this.mnExport_Click);
			this.mnExportMatches.Name = "mnExportMatches";
			this.mnExportMatches.Text = "&Matches Only...";
			this.mnExportMatches.Click += new System.EventHandler(this.mnExport_Click);
			this.mnExit.Name = "mnExit";
			this.mnExit.Text = "E&xit";
			this.mnExit.Click += new System.EventHandler(this.mnExit_Click);
			// 
			// mnView
			// 
			this.mnView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnWrapInput, this.mnWrapRegex, this.mnWrapReplace, this.mnWrapResults,
				new System.Windows.Forms.ToolStripSeparator(), this.mnFont, this.mnToolTips, this.mnAutoExpand,
				new System.Windows.Forms.ToolStripSeparator(), this.mnDocked, this.mnFloating, this.mnHidden});
			this.mnView.Name = "mnView";
			this.mnView.Text = "&View";
			this.mnWrapInput.CheckOnClick = true;
			this.mnWrapInput.Name = "mnWrapInput";
			this.mnWrapInput.Text = "Wrap &Input Text";
			this.mnWrapInput.CheckedChanged += new System.EventHandler(this.Wrap_CheckedChanged);
			this.mnWrapRegex.CheckOnClick = true;
			this.mnWrapRegex.Name = "mnWrapRegex";
			this.mnWrapRegex.Text = "Wrap &Regular Expression";
			this.mnWrapRegex.CheckedChanged += new System.EventHandler(this.Wrap_CheckedChanged);
			this.mnWrapReplace.CheckOnClick = true;
			this.mnWrapReplace.Name = "mnWrapReplace";
			this.mnWrapReplace.Text = "Wrap Re&placement String";
			this.mnWrapReplace.CheckedChanged += new System.EventHandler(this.Wrap_CheckedChanged);
			this.mnWrapResults.CheckOnClick = true;
			this.mnWrapResults.Name = "mnWrapResults";
			this.mnWrapResults.Text = "Wrap Replace R&esults";
			this.mnWrapResults.CheckedChanged += new System.EventHandler(this.Wrap_CheckedChanged);
			this.mnFont.Image = RegexpTester.Properties.Resources.Font;
			this.mnFont.Name = "mnFont";
			this.mnFont.Text = "&Font...";
			this.mnFont.Click += new System.EventHandler(this.mnFont_Click);
			this.mnToolTips.CheckOnClick = true;
			this.mnToolTips.Name = "mnToolTips";
			this.mnToolTips.Text = "Show &Tool Tips";
			this.mnToolTips.CheckedChanged += new System.EventHandler(this.mnToolTips_CheckedChanged);
			this.mnAutoExpand.CheckOnClick = true;
			this.mnAutoExpand.Name = "mnAutoExpand";
			this.mnAutoExpand.Text = "E&xpand Results on Match";
			this.mnDocked.Name = "mnDocked";
			this.mnDocked.Tag = BuilderMode.Docked;
			this.mnDocked.Text = "Builder &Docked";
			this.mnDocked.Click += new System.EventHandler(this.mnBuilderMode_Click);
			this.mnFloating.Name = "mnFloating";
			this.mnFloating.Tag = BuilderMode.Floating;
			this.mnFloating.Text = "Builder F&loating";
			this.mnFloating.Click += new System.EventHandler(this.mnBuilderMode_Click);
			this.mnHidden.Name = "mnHidden";
			this.mnHidden.Tag = BuilderMode.Hidden;
			this.mnHidden.Text = "Builder &Hidden";
			this.mnHidden.Click += new System.EventHandler(this.mnBuilderMode_Click);
			// 
			// mnTools
			// 
			this.mnTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnGenerateCode });
			this.mnTools.Name = "mnTools";
			this.mnTools.Text = "&Tools";
			this.mnGenerateCode.Image = RegexpTester.Properties.Resources.Code_CodeFileCS;
			this.mnGenerateCode.Name = "mnGenerateCode";
			this.mnGenerateCode.Text = "&Generate Code...";
			this.mnGenerateCode.Click += new System.EventHandler(this.mnGenerateCode_Click);
			// 
			// mnHelp
			// 
			this.mnHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnTips, this.mnRegister });
			this.mnHelp.Name = "mnHelp";
			this.mnHelp.Text = "&Help";
			this.mnTips.Image = RegexpTester.Properties.Resources.infoBubble;
			this.mnTips.Name = "mnTips";
			this.mnTips.Text = "&Getting Started";
			this.mnTips.Click += new System.EventHandler(this.mnTips_Click);
			this.mnRegister.Image = RegexpTester.Properties.Resources.keys;
			this.mnRegister.Name = "mnRegister";
			this.mnRegister.Text = "&Register...";
			this.mnRegister.Click += new System.EventHandler(this.mnRegister_Click);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabTest);
			this.tabControl.Controls.Add(this.tabDesign);
			this.tabControl.Controls.Add(this.tabLibrary);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabTest
			// 
			this.tabTest.Controls.Add(this.splitTest);
			this.tabTest.Controls.Add(this.pnlTestButtons);
			this.tabTest.Name = "tabTest";
			this.tabTest.Text = "Test";
			// 
			// pnlTestButtons
			// 
			this.pnlTestButtons.Controls.Add(this.btnRunMatch);
			this.pnlTestButtons.Controls.Add(this.btnReplace);
			this.pnlTestButtons.Controls.Add(this.lblMatchCount);
			this.pnlTestButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTestButtons.Name = "pnlTestButtons";
			this.pnlTestButtons.Size = new System.Drawing.Size(700, 32);
			this.btnRunMatch.Image = RegexpTester.Properties.Resources.Match;
			this.btnRunMatch.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnRunMatch.Location = new System.Drawing.Point(4, 4);
			this.btnRunMatch.Name = "btnRunMatch";
			this.btnRunMatch.Size = new System.Drawing.Size(100, 24);
			this.btnRunMatch.Text = "&Run Match";
			this.toolTip.SetToolTip(this.btnRunMatch, "Find all matches of the regular expression in the input text");
			this.btnRunMatch.Click += new System.EventHandler(this.btnRunMatch_Click);
			this.btnReplace.Image = RegexpTester.Properties.Resources.Replace;
			this.btnReplace.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnReplace.Location = new System.Drawing.Point(110, 4);
			this.btnReplace.Name = "btnReplace";
			this.btnReplace.Size = new System.Drawing.Size(100, 24);
			this.btnReplace.Text = "Re&place";
			this.toolTip.SetToolTip(this.btnReplace, "Replace every match in the input text with the replacement string");
			this.btnReplace.Click += new System.EventHandler(this.btnReplace_Click);
			this.lblMatchCount.Location = new System.Drawing.Point(220, 8);
			this.lblMatchCount.Name = "lblMatchCount";
			this.lblMatchCount.Size = new System.Drawing.Size(300, 20);
			// 
			// splitTest: regex and replacement above, input and results below
			// 
			this.splitTest.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitTest.Name = "splitTest";
			this.splitTest.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitTest.Panel1.Controls.Add(this.splitTestUpper);
			this.splitTest.Panel2.Controls.Add(this.splitTestLower);
			this.splitTestUpper.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitTestUpper.Name = "splitTestUpper";
			this.splitTestUpper.Panel1.Controls.Add(this.grpRegex);
			this.splitTestUpper.Panel2.Controls.Add(this.grpReplace);
			this.splitTestLower.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitTestLower.Name = "splitTestLower";
			this.splitTestLower.Panel1.Controls.Add(this.grpInput);
			this.splitTestLower.Panel2.Controls.Add(this.splitTestBottomRight);
			this.splitTestBottomRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitTestBottomRight.Name = "splitTestBottomRight";
			this.splitTestBottomRight.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitTestBottomRight.Panel1.Controls.Add(this.grpResults);
			this.splitTestBottomRight.Panel2.Controls.Add(this.grpOutput);
			// 
			// grpRegex
			// 
			this.grpRegex.Controls.Add(this.cmbRegex);
			this.grpRegex.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpRegex.Name = "grpRegex";
			this.grpRegex.Text = "Regular Expression";
			this.cmbRegex.Dock = System.Windows.Forms.DockStyle.Top;
			this.cmbRegex.Name = "cmbRegex";
			this.toolTip.SetToolTip(this.cmbRegex, "The regular expression; the drop-down holds the ones run before");
			this.cmbRegex.TextChanged += new System.EventHandler(this.cmbRegex_TextChanged);
			this.cmbRegex.SelectedIndexChanged += new System.EventHandler(this.cmbRegex_SelectedIndexChanged);
			// 
			// grpReplace
			// 
			this.grpReplace.Controls.Add(this.txtReplace);
			this.grpReplace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpReplace.Name = "grpReplace";
			this.grpReplace.Text = "Replacement String";
			this.txtReplace.AcceptsReturn = true;
			this.txtReplace.ContextMenuStrip = this.replaceMenu;
			this.txtReplace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtReplace.HideSelection = false;
			this.txtReplace.Multiline = true;
			this.txtReplace.Name = "txtReplace";
			this.txtReplace.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.toolTip.SetToolTip(this.txtReplace, "Text that replaces each match: $1, ${name}, $& and so on stand for parts of it");
			this.replaceMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnReplaceCut, this.mnReplaceCopy, this.mnReplacePaste, new System.Windows.Forms.ToolStripSeparator(), this.mnInsertSubstitution });
			this.replaceMenu.Name = "replaceMenu";
			this.mnInsertSubstitution.Name = "mnInsertSubstitution";
			this.mnInsertSubstitution.Text = "Insert &Substitution...";
			this.mnInsertSubstitution.Click += new System.EventHandler(this.mnInsertSubstitution_Click);
			this.mnReplaceCut.Name = "mnReplaceCut";
			this.mnReplaceCut.Text = "Cu&t";
			this.mnReplaceCut.Click += new System.EventHandler(this.mnReplaceEdit_Click);
			this.mnReplaceCopy.Name = "mnReplaceCopy";
			this.mnReplaceCopy.Text = "&Copy";
			this.mnReplaceCopy.Click += new System.EventHandler(this.mnReplaceEdit_Click);
			this.mnReplacePaste.Name = "mnReplacePaste";
			this.mnReplacePaste.Text = "&Paste";
			this.mnReplacePaste.Click += new System.EventHandler(this.mnReplaceEdit_Click);
			// 
			// grpInput
			// 
			this.grpInput.Controls.Add(this.txtInput);
			this.grpInput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpInput.Name = "grpInput";
			this.grpInput.Text = "Input Text";
			this.txtInput.AcceptsReturn = true;
			this.txtInput.AcceptsTab = true;
			this.txtInput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtInput.HideSelection = false;
			this.txtInput.MaxLength = 0;
			this.txtInput.Multiline = true;
			this.txtInput.Name = "txtInput";
			this.txtInput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.toolTip.SetToolTip(this.txtInput, "The text to search");
			// 
			// grpResults
			// 
			this.grpResults.Controls.Add(this.tvResults);
			this.grpResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpResults.Name = "grpResults";
			this.grpResults.Text = "Results";
			this.tvResults.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvResults.HideSelection = false;
			this.tvResults.Name = "tvResults";
			this.tvResults.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvResults_AfterSelect);
			// 
			// grpOutput
			// 
			this.grpOutput.Controls.Add(this.txtOutput);
			this.grpOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpOutput.Name = "grpOutput";
			this.grpOutput.Text = "Replace Results";
			this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtOutput.MaxLength = 0;
			this.txtOutput.Multiline = true;
			this.txtOutput.Name = "txtOutput";
			this.txtOutput.ReadOnly = true;
			this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			// 
			// pnlOptions: the one options row, moved to the bottom of the Test or Design tab
			// 
			this.pnlOptions.Controls.Add(this.optionsControl);
			this.pnlOptions.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOptions.Name = "pnlOptions";
			this.pnlOptions.Size = new System.Drawing.Size(700, 50);
			this.optionsControl.Location = new System.Drawing.Point(4, 0);
			this.optionsControl.Name = "optionsControl";
			this.optionsControl.OptionsChanged += new Dalnerix.Builder.OptionsChangedEventHandler(this.optionsControl_OptionsChanged);
			this.optionsControl.RebuildAnalyzer += new Dalnerix.Builder.RebuildAnalyzerEventHandler(this.optionsControl_RebuildAnalyzer);
			// 
			// tabDesign: the regex box and its analyzer above, the docked builder below
			// 
			this.tabDesign.Controls.Add(this.splitDesignLeft);
			this.tabDesign.Name = "tabDesign";
			this.tabDesign.Text = "Design";
			this.splitDesignLeft.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitDesignLeft.Name = "splitDesignLeft";
			this.splitDesignLeft.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitDesignLeft.Panel1.Controls.Add(this.splitDesign);
			this.splitDesignLeft.Panel2.Controls.Add(this.regBuilder);
			this.splitDesign.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitDesign.Name = "splitDesign";
			this.splitDesign.Panel1.Controls.Add(this.regexBox);
			this.splitDesign.Panel2.Controls.Add(this.regexTree);
			this.regexBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.regexBox.Name = "regexBox";
			this.regexBox.RegexBox.TextChanged += new System.EventHandler(this.RegexBox_TextChanged);
			this.regexTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.regexTree.Name = "regexTree";
			this.regBuilder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.regBuilder.Name = "regBuilder";
			// 
			// tabLibrary
			// 
			this.tabLibrary.Controls.Add(this.splitLibrary);
			this.tabLibrary.Controls.Add(this.pnlLibraryButtons);
			this.tabLibrary.Name = "tabLibrary";
			this.tabLibrary.Text = "Library";
			this.pnlLibraryButtons.Controls.Add(this.btnLibAdd);
			this.pnlLibraryButtons.Controls.Add(this.btnLibUpdate);
			this.pnlLibraryButtons.Controls.Add(this.btnLibDelete);
			this.pnlLibraryButtons.Controls.Add(this.btnLibUse);
			this.pnlLibraryButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlLibraryButtons.Name = "pnlLibraryButtons";
			this.pnlLibraryButtons.Size = new System.Drawing.Size(700, 32);
			this.btnLibAdd.Location = new System.Drawing.Point(4, 4);
			this.btnLibAdd.Name = "btnLibAdd";
			this.btnLibAdd.Size = new System.Drawing.Size(80, 24);
			this.btnLibAdd.Text = "&Add";
			this.toolTip.SetToolTip(this.btnLibAdd, "Add the current regular expression and options with the description below");
			this.btnLibAdd.Click += new System.EventHandler(this.btnLibAdd_Click);
			this.btnLibUpdate.Location = new System.Drawing.Point(90, 4);
			this.btnLibUpdate.Name = "btnLibUpdate";
			this.btnLibUpdate.Size = new System.Drawing.Size(80, 24);
			this.btnLibUpdate.Text = "&Update";
			this.toolTip.SetToolTip(this.btnLibUpdate, "Store the current regular expression, options and description in the selected entry");
			this.btnLibUpdate.Click += new System.EventHandler(this.btnLibUpdate_Click);
			this.btnLibDelete.Location = new System.Drawing.Point(176, 4);
			this.btnLibDelete.Name = "btnLibDelete";
			this.btnLibDelete.Size = new System.Drawing.Size(80, 24);
			this.btnLibDelete.Text = "&Delete";
			this.btnLibDelete.Click += new System.EventHandler(this.btnLibDelete_Click);
			this.btnLibUse.Location = new System.Drawing.Point(262, 4);
			this.btnLibUse.Name = "btnLibUse";
			this.btnLibUse.Size = new System.Drawing.Size(80, 24);
			this.btnLibUse.Text = "U&se";
			this.toolTip.SetToolTip(this.btnLibUse, "Load the selected regular expression and its options");
			this.btnLibUse.Click += new System.EventHandler(this.btnLibUse_Click);
			this.splitLibrary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitLibrary.Name = "splitLibrary";
			this.splitLibrary.Orientation = System.Windows.Forms.Orientation.Horizontal;
			this.splitLibrary.Panel1.Controls.Add(this.lvLibrary);
			this.splitLibrary.Panel2.Controls.Add(this.splitLibraryLower);
			this.lvLibrary.Columns.Add("Description", 250);
			this.lvLibrary.Columns.Add("Expression", 400);
			this.lvLibrary.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvLibrary.FullRowSelect = true;
			this.lvLibrary.HideSelection = false;
			this.lvLibrary.MultiSelect = false;
			this.lvLibrary.Name = "lvLibrary";
			this.lvLibrary.View = System.Windows.Forms.View.Details;
			this.lvLibrary.SelectedIndexChanged += new System.EventHandler(this.lvLibrary_SelectedIndexChanged);
			this.lvLibrary.DoubleClick += new System.EventHandler(this.btnLibUse_Click);
			this.splitLibraryLower.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitLibraryLower.Name = "splitLibraryLower";
			this.splitLibraryLower.Panel1.Controls.Add(this.grpLibDescription);
			this.splitLibraryLower.Panel2.Controls.Add(this.grpLibExpression);
			this.grpLibDescription.Controls.Add(this.txtLibDescription);
			this.grpLibDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpLibDescription.Name = "grpLibDescription";
			this.grpLibDescription.Text = "Description";
			this.txtLibDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtLibDescription.Multiline = true;
			this.txtLibDescription.Name = "txtLibDescription";
			this.grpLibExpression.Controls.Add(this.txtLibExpression);
			this.grpLibExpression.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpLibExpression.Name = "grpLibExpression";
			this.grpLibExpression.Text = "Expression";
			this.txtLibExpression.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtLibExpression.Multiline = true;
			this.txtLibExpression.Name = "txtLibExpression";
			this.txtLibExpression.ReadOnly = true;
			// 
			// dialogs
			// 
			this.openFileDialog.Filter = "Project files (*.xso)|*.xso|All files (*.*)|*.*";
			this.saveFileDialog.DefaultExt = "xso";
			this.saveFileDialog.Filter = this.openFileDialog.Filter;
			this.exportFileDialog.Filter = "XML files (*.xml)|*.xml|CSV files (*.csv)|*.csv|Text files (*.txt)|*.txt";
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(742, 666);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.menuStrip);
			this.Icon = System.Drawing.Icon.FromHandle(RegexpTester.Properties.Resources.Expresso.GetHicon());
			this.MainMenuStrip = this.menuStrip;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Expresso";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Settings
		/// <summary>
		/// Puts every stored setting that the window has a place for into effect.
		/// </summary>
		private void ApplySettings(RegistrySettings s)
		{
			// Assigned first, because SetBuilderMode at the end of this method reads
			// settings.BuilderLocation.
			settings = s;
			Location = s.Location;
			Size = s.Size;
			// A window stored as minimized is reopened as Normal, so the program never starts as
			// an icon.
			WindowState = s.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : s.WindowState;
			mnWrapInput.Checked = s.WrapInputBox;
			mnWrapRegex.Checked = s.WrapRegexBox;
			mnWrapReplace.Checked = s.WrapReplaceBox;
			mnWrapResults.Checked = s.WrapResultsBox;
			// Setting Checked raises CheckedChanged only when the value changes, so the handler is
			// called directly to apply the wrap state even when it matches the default.
			Wrap_CheckedChanged(null, EventArgs.Empty);
			SetFont(s.TheFont);
			mnAutoExpand.Checked = s.AutoExpandOnMatch;
			mnToolTips.Checked = s.ShowToolTips;
			// Called directly for the same reason as the wrap handler: the tooltip state must
			// reach the builder controls even when Checked did not change.
			mnToolTips_CheckedChanged(null, EventArgs.Empty);
			settingsForm.AddExtraCode = s.AddExtraCode;
			openFileDialog.InitialDirectory = s.OpenPathName;
			saveFileDialog.InitialDirectory = s.SavePathName;
			mru.AddRange(s.MRUList);
			UpdateRecentMenu();
			// AddRecent always inserts at the top, so walking from last to first rebuilds the
			// stored order. For example, "a","b","c" are inserted as c, then b, then a, which
			// leaves a,b,c. Any expression without a stored option gets None.
			for (int i = s.RecentExpressions.Length - 1; i >= 0; i--)
				AddRecent(s.RecentExpressions[i], i < s.RecentOptions.Length ? s.RecentOptions[i] : RegexOptions.None);
			SetLibrary(s.Descriptions, s.Expressions, s.LibraryOptions);
			if (s.RecentExpressions.Length > 0)
			{
				// The most recent expression becomes the current one, together with the options
				// recorded for it.
				Expression = s.RecentExpressions[0];
				optionsControl.Options = recentOptions[0];
			}
			else
				Expression = "";
			// An out-of-range stored index is ignored, leaving the first tab selected.
			if (s.TabIndex >= 0 && s.TabIndex < tabControl.TabCount)
				tabControl.SelectedIndex = s.TabIndex;
			// Called directly because setting SelectedIndex to the index already selected raises
			// no event, yet the options row still has to be placed.
			tabControl_SelectedIndexChanged(null, EventArgs.Empty);
			SetBuilderMode(s.BuilderState);
		}

		/// <summary>
		/// Reads the window's state back into the settings, for saving to the registry.
		/// </summary>
		private void CollectSettings()
		{
			RegistrySettings s = settings;
			s.WindowState = WindowState;
			// While the window is maximized or minimized, RestoreBounds gives the normal size and
			// position, so reopening and un-maximizing returns to that size.
			Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
			s.Location = bounds.Location;
			s.Size = bounds.Size;
			s.SplitTest = splitTest.SplitterDistance;
			s.SplitTestUpper = splitTestUpper.SplitterDistance;
			s.SplitTestLower = splitTestLower.SplitterDistance;
			s.SplitTestBottomRight = splitTestBottomRight.SplitterDistance;
			s.SplitDesign = splitDesign.SplitterDistance;
			s.SplitDesignLeft = splitDesignLeft.SplitterDistance;
			s.SplitLibrary = splitLibrary.SplitterDistance;
			s.SplitLibraryLower = splitLibraryLower.SplitterDistance;
			s.WrapInputBox = mnWrapInput.Checked;
			s.WrapRegexBox = mnWrapRegex.Checked;
			s.WrapReplaceBox = mnWrapReplace.Checked;
			s.WrapResultsBox = mnWrapResults.Checked;
			s.TheFont = txtInput.Font;
			s.AutoExpandOnMatch = mnAutoExpand.Checked;
			s.ShowToolTips = mnToolTips.Checked;
			s.AddExtraCode = settingsForm.AddExtraCode;
			s.TabIndex = tabControl.SelectedIndex;
			s.BuilderState = builderMode;
			if (hostForm != null)
				s.BuilderLocation = hostForm.Location;
			// Stored in the order GetNamesReverse gives, and ApplySettings later passes that list
			// to mru.AddRange.
			s.MRUList = mru.GetNamesReverse();
			s.ProjectFile = projectFile;
			// Copies the drop-down items in display order, so RecentExpressions[i] pairs with
			// RecentOptions[i], just as ApplySettings expects when it reads them back.
			s.RecentExpressions = new string[cmbRegex.Items.Count];
			cmbRegex.Items.CopyTo(s.RecentExpressions, 0);
			s.RecentOptions = recentOptions.ToArray();
			GetLibrary(out s.Descriptions, out s.Expressions, out s.LibraryOptions);
			CollectTipSettings();
		}

		/// <summary>
		/// Copies tip state only while the tip window is alive. Otherwise the settings keep what
		/// tipForm_FormClosed recorded when the window closed.
		/// </summary>
		private void CollectTipSettings()
		{
			if (tipForm != null && !tipForm.IsDisposed)
			{
				settings.TipNumber = tipForm.TipNumber;
				settings.ShowTipsOnStartup = tipForm.ShowOnStartup;
				settings.TipsLocation = tipForm.Location;
			}
		}

		/// <summary>
		/// An out-of-range distance makes the SplitterDistance setter throw, and the exception is
		/// swallowed so loading continues.
		/// </summary>
		private static void SetSplitter(SplitContainer split, int distance)
		{
			// A stored distance that no longer fits the window is left at the default.
			try { split.SplitterDistance = distance; }
			catch (Exception) { }
		}

		/// <summary>
		/// All five text views share one font. CollectSettings and mnFont_Click read it back from
		/// txtInput alone.
		/// </summary>
		private void SetFont(Font font)
		{
			txtInput.Font = font;
			txtReplace.Font = font;
			txtOutput.Font = font;
			tvResults.Font = font;
			cmbRegex.Font = font;
		}

		/// <summary>
		/// Besides placing the splitters, this opens the tip window when the stored setting asks
		/// for it on startup.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			// The splitters are placed once the window has its size.
			SetSplitter(splitTest, settings.SplitTest);
			SetSplitter(splitTestUpper, settings.SplitTestUpper);
			SetSplitter(splitTestLower, settings.SplitTestLower);
			SetSplitter(splitTestBottomRight, settings.SplitTestBottomRight);
			SetSplitter(splitDesign, settings.SplitDesign);
			SetSplitter(splitDesignLeft, settings.SplitDesignLeft);
			SetSplitter(splitLibrary, settings.SplitLibrary);
			SetSplitter(splitLibraryLower, settings.SplitLibraryLower);
			if (settings.ShowTipsOnStartup)
				mnTips_Click(null, EventArgs.Empty);
		}

		/// <summary>
		/// Settings are saved on every close, and the close is never cancelled.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			CollectSettings();
			settings.Save(SettingsKeyName);
		}
		#endregion

		#region The regex, shared by the Test and Design tabs
		/// <summary>
		/// The regular expression being edited; the Test tab's box and the Design tab's box show it.
		/// </summary>
		public string Expression
		{
			// regexBox.Exp is the store. cmbRegex follows it through RegexBox_TextChanged, so
			// setting this property updates both tabs.
			get { return regexBox.Exp; }
			set { regexBox.Exp = value; }
		}

		/// <summary>
		/// The replacement string of the Test tab.
		/// </summary>
		public string ReplacementString
		{
			get { return txtReplace.Text; }
		}

		/// <summary>
		/// The options of the one options row.
		/// </summary>
		public RegexOptions Options
		{
			get { return options; }
		}

		/// <summary>
		/// The analyzer's description of the regex: one line per node, indented by depth.
		/// </summary>
		public string MakeAnalyze()
		{
			// Walks the analyzer's tree depth-first. For example, a root "A" with child "B" gives
			// "A\r\n    B\r\n", which TrimEnd turns into "A\r\n    B".
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			AnalyzeNodes(regexTree.RegTree.Nodes, "", sb);
			return sb.ToString().TrimEnd();
		}

		private static void AnalyzeNodes(TreeNodeCollection nodes, string indent, System.Text.StringBuilder sb)
		{
			foreach (TreeNode node in nodes)
			{
				sb.Append(indent + node.Text + "\r\n");
				AnalyzeNodes(node.Nodes, indent + "    ", sb);
			}
		}

		/// <summary>
		/// Each assignment raises the other box's TextChanged. The inequality test stops the two
		/// handlers from calling each other after the first copy.
		/// </summary>
		private void RegexBox_TextChanged(object sender, EventArgs e)
		{
			if (cmbRegex.Text != regexBox.Exp)
				cmbRegex.Text = regexBox.Exp;
		}

		private void cmbRegex_TextChanged(object sender, EventArgs e)
		{
			if (cmbRegex.Text != regexBox.Exp)
				regexBox.Exp = cmbRegex.Text;
		}

		/// <summary>
		/// The bound check skips the -1 raised when the selection clears and any item without a
		/// matching options entry.
		/// </summary>
		private void cmbRegex_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Picking a recent expression brings back the options it was run with.
			int index = cmbRegex.SelectedIndex;
			if (index >= 0 && index < recentOptions.Count)
			{
				Expression = (string)cmbRegex.Items[index];
				optionsControl.Options = recentOptions[index];
			}
		}

		/// <summary>
		/// Puts the expression first in the drop-down of recent expressions, with its options.
		/// </summary>
		private void AddRecent(string expression, RegexOptions regexOptions)
		{
			// An expression already in the list is moved to the top rather than duplicated, and
			// its old options entry goes with it.
			int index = cmbRegex.Items.IndexOf(expression);
			// Removing the selected item empties the box's text: the regex box must not follow.
			cmbRegex.TextChanged -= new System.EventHandler(this.cmbRegex_TextChanged);
			if (index >= 0)
			{
				cmbRegex.Items.RemoveAt(index);
				recentOptions.RemoveAt(index);
			}
			cmbRegex.Items.Insert(0, expression);
			recentOptions.Insert(0, regexOptions);
			// Each call adds at most one item, so dropping the single last item keeps the list at
			// twice mru.Capacity.
			if (cmbRegex.Items.Count > mru.Capacity * 2)
			{
				cmbRegex.Items.RemoveAt(cmbRegex.Items.Count - 1);
				recentOptions.RemoveAt(recentOptions.Count - 1);
			}
			// Restores the box text after the removal and insert, while the handler is still
			// detached, so regexBox is not rewritten.
			cmbRegex.Text = expression;
			cmbRegex.TextChanged += new System.EventHandler(this.cmbRegex_TextChanged);
		}

		/// <summary>
		/// Keeps the options field in step with the options row, whichever tab the row is on.
		/// </summary>
		private void optionsControl_OptionsChanged(object sender, EventArgs e)
		{
			options = optionsControl.Options;
		}

		/// <summary>
		/// The options row asks for the analyzer tree to be rebuilt.
		/// </summary>
		private void optionsControl_RebuildAnalyzer(object sender, EventArgs e)
		{
			regexTree.UpdateTree();
		}

		/// <summary>
		/// Controls.Add moves the panel out of its previous parent. On the Library tab it stays on
		/// whichever tab last held it.
		/// </summary>
		private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The one options row sits at the bottom of whichever of Test and Design is shown.
			if (tabControl.SelectedTab != tabLibrary)
				tabControl.SelectedTab.Controls.Add(pnlOptions);
		}
		#endregion

		#region Test tab
		/// <summary>
		/// Returns null after showing the message when the pattern or options are rejected, and
		/// callers treat null as "do nothing".
		/// </summary>
		private Regex MakeRegex()
		{
			try
			{
				return new Regex(Expression, options);
			}
			catch (ArgumentException ex)
			{
				RegDecoder.Utility.ExpressoError("The regular expression is not valid:\n\n" + ex.Message);
				return null;
			}
		}

		/// <summary>
		/// The old results are cleared before the regex is built, so an invalid pattern leaves an
		/// empty results tree and nothing to export.
		/// </summary>
		private void btnRunMatch_Click(object sender, EventArgs e)
		{
			tvResults.Nodes.Clear();
			lastMatches = new Match[0];
			lblMatchCount.Text = "";
			Regex regex = MakeRegex();
			if (regex == null)
				return;
			// Only an expression that compiled is added to the recent list.
			AddRecent(Expression, options);
			MatchCollection matches = regex.Matches(txtInput.Text);
			lastMatches = new Match[matches.Count];
			matches.CopyTo(lastMatches, 0);
			// Group i of a match is looked up by name, and each group node lists all of its
			// captures as children.
			lastNames = regex.GetGroupNames();
			tvResults.BeginUpdate();
			foreach (Match m in lastMatches)
			{
				TreeNode node = tvResults.Nodes.Add(Describe(m.Value, m.Index, m.Length));
				node.Tag = m;
				for (int i = 1; i < m.Groups.Count; i++)
				{
					Group g = m.Groups[lastNames[i]];
					TreeNode groupNode = node.Nodes.Add(lastNames[i] + ": " + Describe(g.Value, g.Index, g.Length));
					groupNode.Tag = g;
					foreach (Capture c in g.Captures)
						groupNode.Nodes.Add(Describe(c.Value, c.Index, c.Length)).Tag = c;
				}
			}
			if (mnAutoExpand.Checked)
				tvResults.ExpandAll();
			tvResults.EndUpdate();
			// Gives "1 match" for one result and, for example, "0 matches" or "3 matches"
			// otherwise.
			lblMatchCount.Text = lastMatches.Length == 1 ? "1 match" : lastMatches.Length + " matches";
		}

		private static string Describe(string value, int index, int length)
		{
			return "\"" + value + "\" at " + index + ", length " + length;
		}

		/// <summary>
		/// Match and Group both derive from Capture, so this one cast covers every level of the
		/// tree. The length check skips text that is no longer in the input after it was edited.
		/// </summary>
		private void tvResults_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Selecting a match, group or capture selects its text in the input.
			Capture c = e.Node.Tag as Capture;
			if (c != null && c.Index + c.Length <= txtInput.TextLength)
				txtInput.Select(c.Index, c.Length);
		}

		/// <summary>
		/// Replace does not touch the results tree, the match count or the recent list.
		/// </summary>
		private void btnReplace_Click(object sender, EventArgs e)
		{
			Regex regex = MakeRegex();
			if (regex != null)
				txtOutput.Text = regex.Replace(txtInput.Text, txtReplace.Text);
		}

		/// <summary>
		/// The format is chosen by sender: the XML item, the CSV item with a comma separator, and
		/// otherwise matches only.
		/// </summary>
		private void mnExport_Click(object sender, EventArgs e)
		{
			if (lastMatches.Length == 0)
			{
				MessageBox.Show("There are no results to export: run a match first.", "Export Results",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			string text;
			if (sender == mnExportXML)
			{
				text = Export.ResultsToXML(lastMatches, lastNames);
				exportFileDialog.FilterIndex = 1;
			}
			else if (sender == mnExportCSV)
			{
				text = Export.ResultsToCSV(lastMatches, lastNames, ",");
				exportFileDialog.FilterIndex = 2;
			}
			else
			{
				text = Export.MatchOnlyResults(lastMatches);
				exportFileDialog.FilterIndex = 3;
			}
			if (exportFileDialog.ShowDialog(this) == DialogResult.OK)
				File.WriteAllText(exportFileDialog.FileName, text);
		}
		#endregion

		#region Design tab and builder
		/// <summary>
		/// Forces Insert mode before inserting, so text from a builder page never replaces the
		/// selection.
		/// </summary>
		private void Page_RegexInsert(object sender, BuilderEventArgs e)
		{
			// A builder page inserts at the caret.
			regexBox.builderMenuHandler.Mode = EditMode.Insert;
			regexBox.RegexInsert(e.Text, e.CursorIndex);
		}

		private void Menu_RegexInsert(object sender, BuilderEventArgs e)
		{
			// The insert dialog's text goes in the way its menu chose (insert, replace, edit...).
			regexBox.RegexInsert(e.Text, e.CursorIndex);
		}

		/// <summary>
		/// The 'U' menu command opens the substitutions dialog, and its result comes back through
		/// ReplaceInsert.
		/// </summary>
		private void mnInsertSubstitution_Click(object sender, EventArgs e)
		{
			// The substitutions dialog's OK raises ReplaceInsert: its text goes in at the caret.
			regexBox.builderMenuHandler.Mode = EditMode.Insert;
			regexBox.builderMenuHandler.MenuClick('U');
		}

		private void mnReplaceEdit_Click(object sender, EventArgs e)
		{
			// The box's own menu gives way to this one: it keeps Cut, Copy and Paste.
			if (sender == mnReplaceCut)
				txtReplace.Cut();
			else if (sender == mnReplaceCopy)
				txtReplace.Copy();
			else
				txtReplace.Paste();
		}

		/// <summary>
		/// Replaces the selection, then puts the caret CursorIndex characters back from the end of
		/// the inserted text. For example, inserting "${name}" (7 characters) at 10 with
		/// CursorIndex 1 puts the caret at 16, just before "}".
		/// </summary>
		private void ReplaceInsert(object sender, BuilderEventArgs e)
		{
			int start = txtReplace.SelectionStart;
			txtReplace.SelectedText = e.Text;
			txtReplace.Select(start + e.Text.Length - e.CursorIndex, 0);
		}

		private void DockBuilder(object sender, BuilderEventArgs e)
		{
			// The floating builder's pages say Dock; the docked builder's pages say Float.
			SetBuilderMode(((BuilderTabPageBase)sender).SaysDock ? BuilderMode.Docked : BuilderMode.Floating);
		}

		private void HideBuilder(object sender, BuilderEventArgs e)
		{
			SetBuilderMode(BuilderMode.Hidden);
		}

		/// <summary>
		/// The mode comes from the item's Tag, which InitializeComponent set.
		/// </summary>
		private void mnBuilderMode_Click(object sender, EventArgs e)
		{
			SetBuilderMode((BuilderMode)((ToolStripMenuItem)sender).Tag);
		}

		/// <summary>
		/// Shows the builder under the editor, in its own window, or not at all.
		/// </summary>
		private void SetBuilderMode(BuilderMode mode)
		{
			// Assigned before hostForm.Hide so that the VisibleChanged it raises sees the new mode
			// and does not switch to Hidden.
			builderMode = mode;
			splitDesignLeft.Panel2Collapsed = mode != BuilderMode.Docked;
			if (mode == BuilderMode.Floating)
			{
				if (hostForm == null)
				{
					// The host's first control is treated as its RegBuilder. SaysDock makes its
					// pages offer Dock, and DockBuilder reads that flag to choose Docked.
					hostForm = new BuilderHostForm();
					hostForm.Text = "Builder";
					hostForm.StartPosition = FormStartPosition.Manual;
					hostForm.Location = settings.BuilderLocation;
					((RegBuilder)hostForm.Controls[0]).SaysDock = true;
					((RegBuilder)hostForm.Controls[0]).ShowToolTips = mnToolTips.Checked;
					hostForm.VisibleChanged += new EventHandler(hostForm_VisibleChanged);
				}
				// The form is hidden rather than closed by the other modes, so it keeps its
				// position between switches.
				hostForm.Show();
			}
			else if (hostForm != null)
				hostForm.Hide();
			mnDocked.Checked = mode == BuilderMode.Docked;
			mnFloating.Checked = mode == BuilderMode.Floating;
			mnHidden.Checked = mode == BuilderMode.Hidden;
		}

		/// <summary>
		/// Only a hide that happens while the mode is still Floating, such as the user closing the
		/// window, changes the mode.
		/// </summary>
		private void hostForm_VisibleChanged(object sender, EventArgs e)
		{
			// Closing the floating builder hides it.
			if (!hostForm.Visible && builderMode == BuilderMode.Floating)
				SetBuilderMode(BuilderMode.Hidden);
		}
		#endregion

		#region Library tab
		/// <summary>
		/// The row's Tag holds the item itself. GetLibrary, Update, Use and the selection handler
		/// all read the item from there, not from the row text.
		/// </summary>
		private void AddLibraryItem(RegexLibraryItem item)
		{
			ListViewItem row = lvLibrary.Items.Add(item.Description);
			row.SubItems.Add(item.Expression);
			row.Tag = item;
		}

		/// <summary>
		/// The library as the settings and the project keep it: three arrays in step.
		/// </summary>
		private void GetLibrary(out string[] descriptions, out string[] expressions, out RegexOptions[] libraryOptions)
		{
			int count = lvLibrary.Items.Count;
			descriptions = new string[count];
			expressions = new string[count];
			libraryOptions = new RegexOptions[count];
			for (int i = 0; i < count; i++)
			{
				RegexLibraryItem item = (RegexLibraryItem)lvLibrary.Items[i].Tag;
				descriptions[i] = item.Description;
				expressions[i] = item.Expression;
				libraryOptions[i] = item.Options;
			}
		}

		/// <summary>
		/// The row count comes from expressions. Shorter description or option arrays are padded
		/// with "" and None instead of failing.
		/// </summary>
		private void SetLibrary(string[] descriptions, string[] expressions, RegexOptions[] libraryOptions)
		{
			lvLibrary.Items.Clear();
			for (int i = 0; i < expressions.Length; i++)
				AddLibraryItem(new RegexLibraryItem(i < descriptions.Length ? descriptions[i] : "", expressions[i],
					i < libraryOptions.Length ? libraryOptions[i] : RegexOptions.None));
		}

		private ListViewItem SelectedLibraryRow()
		{
			return lvLibrary.SelectedItems.Count > 0 ? lvLibrary.SelectedItems[0] : null;
		}

		/// <summary>
		/// Adds the current expression and options with the typed description. Duplicates are
		/// allowed.
		/// </summary>
		private void btnLibAdd_Click(object sender, EventArgs e)
		{
			AddLibraryItem(new RegexLibraryItem(txtLibDescription.Text, Expression, options));
		}

		/// <summary>
		/// Changes the tagged item in place, then refreshes the row and the read-only expression
		/// box to match it.
		/// </summary>
		private void btnLibUpdate_Click(object sender, EventArgs e)
		{
			ListViewItem row = SelectedLibraryRow();
			if (row == null)
				return;
			RegexLibraryItem item = (RegexLibraryItem)row.Tag;
			item.Description = txtLibDescription.Text;
			item.Expression = Expression;
			item.Options = options;
			row.Text = item.Description;
			row.SubItems[1].Text = item.Expression;
			txtLibExpression.Text = item.Expression;
		}

		private void btnLibDelete_Click(object sender, EventArgs e)
		{
			ListViewItem row = SelectedLibraryRow();
			if (row != null)
				row.Remove();
		}

		/// <summary>
		/// Also wired to the list's DoubleClick. Setting optionsControl.Options is what updates the
		/// options field, through OptionsChanged.
		/// </summary>
		private void btnLibUse_Click(object sender, EventArgs e)
		{
			ListViewItem row = SelectedLibraryRow();
			if (row == null)
				return;
			RegexLibraryItem item = (RegexLibraryItem)row.Tag;
			Expression = item.Expression;
			optionsControl.Options = item.Options;
		}

		/// <summary>
		/// When the selection clears, the two boxes keep their text, so Add can reuse a
		/// description.
		/// </summary>
		private void lvLibrary_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListViewItem row = SelectedLibraryRow();
			if (row == null)
				return;
			txtLibDescription.Text = ((RegexLibraryItem)row.Tag).Description;
			txtLibExpression.Text = ((RegexLibraryItem)row.Tag).Expression;
		}
		#endregion

		#region Project files
		private void UpdateTitle()
		{
			Text = "Expresso - " + (projectFile == "" ? "Untitled" : Path.GetFileName(projectFile));
		}

		/// <summary>
		/// Rebuilds the whole submenu. The label is shortened to 60 characters, while the full path
		/// stays in Tag for mnRecentItem_Click.
		/// </summary>
		private void UpdateRecentMenu()
		{
			mnRecent.DropDownItems.Clear();
			foreach (string name in mru.GetNames())
			{
				ToolStripMenuItem item = new ToolStripMenuItem(MostRecent.ShortenName(name, 60));
				item.Tag = name;
				item.Click += new EventHandler(mnRecentItem_Click);
				mnRecent.DropDownItems.Add(item);
			}
			mnRecent.Enabled = mru.Count > 0;
		}

		/// <summary>
		/// A missing file is reported and dropped from the list instead of being passed to
		/// OpenProject.
		/// </summary>
		private void mnRecentItem_Click(object sender, EventArgs e)
		{
			string name = (string)((ToolStripMenuItem)sender).Tag;
			if (!File.Exists(name))
			{
				MessageBox.Show("The project " + name + " no longer exists; it is removed from the list.", "Recent Projects",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				mru.Remove(name);
				UpdateRecentMenu();
				return;
			}
			OpenProject(name);
		}

		/// <summary>
		/// Resets the project and the Test tab. The library, the options and the code settings are
		/// left as they were.
		/// </summary>
		private void mnNew_Click(object sender, EventArgs e)
		{
			project = new Settings2_0();
			projectFile = "";
			Expression = "";
			txtInput.Text = "";
			txtReplace.Text = "";
			txtOutput.Text = "";
			tvResults.Nodes.Clear();
			lastMatches = new Match[0];
			lblMatchCount.Text = "";
			UpdateTitle();
		}

		private void mnOpen_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// The chained assignment records the folder both in the dialog and in the settings
				// saved on close.
				openFileDialog.InitialDirectory = settings.OpenPathName = Path.GetDirectoryName(openFileDialog.FileName);
				OpenProject(openFileDialog.FileName);
			}
		}

		/// <summary>
		/// An untitled project goes through Save As.
		/// </summary>
		private void mnSave_Click(object sender, EventArgs e)
		{
			if (projectFile == "")
				mnSaveAs_Click(sender, e);
			else
				SaveProject(projectFile);
		}

		private void mnSaveAs_Click(object sender, EventArgs e)
		{
			saveFileDialog.FileName = Path.GetFileName(projectFile);
			if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				saveFileDialog.InitialDirectory = settings.SavePathName = Path.GetDirectoryName(saveFileDialog.FileName);
				SaveProject(saveFileDialog.FileName);
			}
		}

		/// <summary>
		/// Reads a project written by SaveProject; a file that cannot be read changes nothing.
		/// </summary>
		public void OpenProject(string fileName)
		{
			// The file is read into a local first, so a read failure leaves the current project,
			// fields and title untouched.
			Settings2_0 p;
			try
			{
				using (FileStream stream = File.OpenRead(fileName))
					p = (Settings2_0)new BinaryFormatter().Deserialize(stream);
			}
			catch (Exception ex)
			{
				MessageBox.Show("The project " + fileName + " could not be opened.\n\n" + ex.Message, "Open Project",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			project = p;
			Expression = p.RegularExpression;
			optionsControl.Options = p.Options;
			txtInput.Text = p.InputData;
			txtReplace.Text = p.ReplacementString;
			settingsForm.language = p.language;
			settingsForm.RegexName = p.RegexName;
			settingsForm.AccessLevel = p.AccessLevel;
			settingsForm.Static = p.Static;
			settingsForm.Description = p.Description;
			settingsForm.Verbose = p.Verbose;
			settingsForm.TargetFileName = p.TargetFileName;
			SetLibrary(p.Descriptions, p.Expressions, p.LibraryOptions);
			// The file name, recent list and title change only after the whole project has been
			// applied.
			projectFile = fileName;
			mru.Add(fileName);
			UpdateRecentMenu();
			UpdateTitle();
		}

		/// <summary>
		/// Writes the regex, options, input, replacement, code settings and library as a project;
		/// the project's other fields are written back as they were read.
		/// </summary>
		public void SaveProject(string fileName)
		{
			// p is the same object as project, so the in-memory project holds the new values
			// before the write is tried.
			Settings2_0 p = project;
			p.RegularExpression = Expression;
			p.Options = options;
			p.InputData = txtInput.Text;
			p.ReplacementString = txtReplace.Text;
			p.language = settingsForm.language;
			p.RegexName = settingsForm.RegexName;
			p.AccessLevel = settingsForm.AccessLevel;
			p.Static = settingsForm.Static;
			p.Description = settingsForm.Description;
			p.Verbose = settingsForm.Verbose;
			p.TargetFileName = settingsForm.TargetFileName;
			GetLibrary(out p.Descriptions, out p.Expressions, out p.LibraryOptions);
			try
			{
				using (FileStream stream = File.Create(fileName))
					new BinaryFormatter().Serialize(stream, p);
			}
			catch (Exception ex)
			{
				MessageBox.Show("The project could not be saved.\n\n" + ex.Message, "Save Project",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// As in OpenProject, the current file, recent list and title change only after a
			// successful write.
			projectFile = fileName;
			mru.Add(fileName);
			UpdateRecentMenu();
			UpdateTitle();
		}

		private void mnExit_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion

		#region View, Tools and Help
		/// <summary>
		/// A single handler for all four items: each call reapplies every wrap setting from the
		/// current menu state.
		/// </summary>
		private void Wrap_CheckedChanged(object sender, EventArgs e)
		{
			txtInput.WordWrap = mnWrapInput.Checked;
			regexBox.RegexBox.WordWrap = mnWrapRegex.Checked;
			txtReplace.WordWrap = mnWrapReplace.Checked;
			txtOutput.WordWrap = mnWrapResults.Checked;
		}

		private void mnFont_Click(object sender, EventArgs e)
		{
			fontDialog.Font = txtInput.Font;
			if (fontDialog.ShowDialog(this) == DialogResult.OK)
				SetFont(fontDialog.Font);
		}

		/// <summary>
		/// Applies to the floating builder only if it exists, because a new host picks up the
		/// current state when SetBuilderMode creates it.
		/// </summary>
		private void mnToolTips_CheckedChanged(object sender, EventArgs e)
		{
			bool show = mnToolTips.Checked;
			toolTip.Active = show;
			regBuilder.ShowToolTips = show;
			regexTree.ShowToolTips = show;
			regexBox.ShowToolTips = show;
			regexBox.builderMenuHandler.ShowToolTips = show;
			if (hostForm != null)
				((RegBuilder)hostForm.Controls[0]).ShowToolTips = show;
		}

		/// <summary>
		/// Passes the current options on every call, so the code generator sees the latest options
		/// row.
		/// </summary>
		private void mnGenerateCode_Click(object sender, EventArgs e)
		{
			settingsForm.Options = options;
			settingsForm.ShowDialog(this);
		}

		/// <summary>
		/// Reuses the open tip window, or creates a new one from the stored position and startup
		/// choice once it has been disposed.
		/// </summary>
		private void mnTips_Click(object sender, EventArgs e)
		{
			if (tipForm == null || tipForm.IsDisposed)
			{
				tipForm = new TipForm();
				tipForm.Location = settings.TipsLocation;
				tipForm.ShowOnStartup = settings.ShowTipsOnStartup;
				tipForm.FormClosed += new FormClosedEventHandler(tipForm_FormClosed);
			}
			tipForm.Show(this);
			// ShowNext wraps a stored number that is past the last tip round to the first.
			tipForm.TipNumber = settings.TipNumber - 1;
			tipForm.ShowNext();
		}

		/// <summary>
		/// Records tip state as the window closes, because CollectSettings skips a disposed tip
		/// window.
		/// </summary>
		private void tipForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			CollectTipSettings();
		}

		/// <summary>
		/// Created on the first click and reused for later registrations.
		/// </summary>
		private void mnRegister_Click(object sender, EventArgs e)
		{
			if (registration == null)
				registration = new Registration("Expresso");
			registration.Register();
		}
		#endregion
	}
}
