/*
 * A WinForms user control that shows the RegexOptions flags as nine checkboxes. All boxes share
 * one CheckedChanged handler, which first applies the ECMAScript exclusions, then raises
 * OptionsChanged, and raises RebuildAnalyzer only for the two boxes that affect parsing. The
 * per-option properties and the combined Options property all read and write the boxes' Checked
 * values. Because of that, a change made in code runs the same handler and raises the same events
 * as a click.
 */
namespace Dalnerix.Builder
{
	using System ;
	using System.Windows.Forms;
	using System.Text.RegularExpressions ;
	using RegDecoder ;
	using System.ComponentModel ;


	/// <summary>
	/// A row of checkboxes for the RegexOptions flags. It keeps ECMAScript apart from the options
	/// it does not allow, and it reports each change.
	/// </summary>
	public class SetOptionsControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckBox chkCompiled;
		private System.Windows.Forms.CheckBox chkCultureInvariant;
		private System.Windows.Forms.CheckBox chkECMAScript;
		private System.Windows.Forms.CheckBox chkExplicitCapture;
		private System.Windows.Forms.CheckBox chkIgnoreCase;
		private System.Windows.Forms.CheckBox chkIgnorePatternWhitespace;
		private System.Windows.Forms.CheckBox chkMultiline;
		private System.Windows.Forms.CheckBox chkRightToLeft;
		private System.Windows.Forms.CheckBox chkSingleline;

		/// <summary>
		/// This container owns toolTip1, so disposing the container also releases the tooltip.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Neither event needs a subscriber, because both are raised through null-checked On
        /// methods.
        /// </summary>
        public event OptionsChangedEventHandler OptionsChanged;
        public event RebuildAnalyzerEventHandler RebuildAnalyzer;

		public SetOptionsControl() : base ()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Four boxes start checked: Compiled, IgnoreCase, Multiline and IgnorePatternWhitespace.
		/// Each Checked value is set before that box's CheckedChanged handler is attached, so
		/// building the control raises no OptionsChanged or RebuildAnalyzer events.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			toolTip1 = new System.Windows.Forms.ToolTip(components);
			this.chkCultureInvariant = new System.Windows.Forms.CheckBox();
			this.chkIgnorePatternWhitespace = new System.Windows.Forms.CheckBox();
			this.chkECMAScript = new System.Windows.Forms.CheckBox();
			this.chkRightToLeft = new System.Windows.Forms.CheckBox();
			this.chkExplicitCapture = new System.Windows.Forms.CheckBox();
			this.chkIgnoreCase = new System.Windows.Forms.CheckBox();
			this.chkMultiline = new System.Windows.Forms.CheckBox();
			this.chkSingleline = new System.Windows.Forms.CheckBox();
			this.chkCompiled = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// chkCultureInvariant
			// 
			this.chkCultureInvariant.BackColor = System.Drawing.SystemColors.Control;
			this.chkCultureInvariant.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkCultureInvariant.Location = new System.Drawing.Point(389, 21);
			this.chkCultureInvariant.Name = "chkCultureInvariant";
			this.chkCultureInvariant.Size = new System.Drawing.Size(162, 24);
			this.chkCultureInvariant.TabIndex = 17;
			this.chkCultureInvariant.Text = "忽略语言中的区域性差异(&I)";
			this.toolTip1.SetToolTip(this.chkCultureInvariant, "忽略语言中的区域性差异");
			this.chkCultureInvariant.UseVisualStyleBackColor = false;
			this.chkCultureInvariant.CheckedChanged += new System.EventHandler(this.OptionCheckChanged);
			// 
			// chkIgnorePatternWhitespace
			// 
			this.chkIgnorePatternWhitespace.BackColor = System.Drawing.SystemColors.Control;
			this.chkIgnorePatternWhitespace.Checked = true;
			this.chkIgnorePatternWhitespace.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkIgnorePatternWhitespace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkIgnorePatternWhitespace.Location = new System.Drawing.Point(93, 21);
			this.chkIgnorePatternWhitespace.Name = "chkIgnorePatternWhitespace";
			this.chkIgnorePatternWhitespace.Size = new System.Drawing.Size(104, 24);
			this.chkIgnorePatternWhitespace.TabIndex = 14;
			this.chkIgnorePatternWhitespace.Text = "忽略空白符(&W)";
			this.toolTip1.SetToolTip(this.chkIgnorePatternWhitespace, "Ignore unescaped whitespace, allow comments after # ");
			this.chkIgnorePatternWhitespace.UseVisualStyleBackColor = false;
			this.chkIgnorePatternWhitespace.CheckedChanged += new System.EventHandler(this.OptionCheckChanged);
			// 
			// chkECMAScript
			// 
			this.chkECMAScript.BackColor = System.Drawing.SystemColors.Control;
			this.chkECMAScript.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkECMAScript.Location = new System.Drawing.Point(5, 21);
			this.chkECMAScript.Name = "chkECMAScript";
			this.chkECMAScript.Size = new System.Drawing.Size(91, 24);
			this.chkECMAScript.TabIndex = 13;
			this.chkECMAScript.Text = "ECMA 脚本(&E)";
			this.toolTip1.SetToolTip(this.chkECMAScript, "ECMA 脚本兼容,仅可以使用忽略大小写和多行。ECMA:欧洲计算机制造商协会");
			this.chkECMAScript.UseVisualStyleBackColor = false;
			this.chkECMAScript.CheckedChanged += new System.EventHandler(this.OptionCheckChanged);
			// 
			// chkRightToLeft
			// 
			this.chkRightToLeft.BackColor = System.Drawing.SystemColors.Control;
			this.chkRightToLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkRightToLeft.Location = new System.Drawing.Point(269, 21);
			this.chkRightToLeft.Name = "chkRightToLeft";
			this.chkRightToLeft.Size = new System.Drawing.Size(116, 24);
			this.chkRightToLeft.TabIndex = 16;
			this.chkRightToLeft.Text = "从右至左匹配(&L)";
			this.toolTip1.SetToolTip(this.chkRightToLeft, "从右至左匹配");
			this.chkRightToLeft.UseVisualStyleBackColor = false;
			this.chkRightToLeft.CheckedChanged += new System.EventHandler(this.OptionCheckChanged);
			// 
			// chkExplicitCapture
			// 
			this.chkExplicitCapture.BackColor = System.Drawing.SystemColors.Control;
			this.chkExplicitCapture.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkExplicitCapture.Location = new System.Drawing.Point(269, 0);
			this.chkExplicitCapture.Name = "chkExplicitCapture";
			this.chkExplicitCapture.Size = new System.Drawing.Size(104, 24);
			this.chkExplicitCapture.TabIndex = 12;
			this.chkExplicitCapture.Text = "显式捕获(&X)";
			this.toolTip1.SetToolTip(this.chkExplicitCapture, "仅在编号的或者命名的组内捕获");
			this.chkExplicitCapture.UseVisualStyleBackColor = false;
			this.chkExplicitCapture.CheckedChanged += new System.EventHandler(this.OptionCheckChanged);
			// 
			// chkIgnoreCase
			// 
			this.chkIgnoreCase.BackColor = System.Drawing.SystemColors.Control;
			this.chkIgnoreCase.Checked = true;
			this.chkIgnoreCase.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkIgnoreCase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkIgnoreCase.Location = new System.Drawing.Point(93, 0);
			this.chkIgnoreCase.Name = "chkIgnoreCase";
			this.chkIgnoreCase.Size = new System.Drawing.Size(88, 24);
			this.chkIgnoreCase.TabIndex = 10;
			this.chkIgnoreCase.Text = "忽略大小写(&I)";
			this.toolTip1.SetToolTip(this.chkIgnoreCase, "不区分大小写");
			this.chkIgnoreCase.UseVisualStyleBackColor = false;
			this.chkIgnoreCase.CheckedChanged += new System.EventHandler(this.OptionCheckChanged);
			// 
			// chkMultiline
			// 
			this.chkMultiline.BackColor = System.Drawing.SystemColors.Control;
			this.chkMultiline.Checked = true;
			this.chkMultiline.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkMultiline.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkMultiline.Location = new System.Drawing.Point(197, 0);
			this.chkMultiline.Name = "chkMultiline";
			this.chkMultiline.Size = new System.Drawing.Size(72, 24);
			this.chkMultiline.TabIndex = 11;
			this.chkMultiline.Text = "多行(&M)";
			this.toolTip1.SetToolTip(this.chkMultiline, "Should ^ and $ match lines or entire string?");
			this.chkMultiline.UseVisualStyleBackColor = false;
			this.chkMultiline.CheckedChanged += new System.EventHandler(this.OptionCheckChanged);
			// 
			// chkSingleline
			// 
			this.chkSingleline.BackColor = System.Drawing.SystemColors.Control;
			this.chkSingleline.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSingleline.Location = new System.Drawing.Point(197, 21);
			this.chkSingleline.Name = "chkSingleline";
			this.chkSingleline.Size = new System.Drawing.Size(72, 24);
			this.chkSingleline.TabIndex = 15;
			this.chkSingleline.Text = "单行(&S)";
			this.toolTip1.SetToolTip(this.chkSingleline, "Make period match \\n as well as any other character");
			this.chkSingleline.UseVisualStyleBackColor = false;
			this.chkSingleline.CheckedChanged += new System.EventHandler(this.OptionCheckChanged);
			// 
			// chkCompiled
			// 
			this.chkCompiled.BackColor = System.Drawing.SystemColors.Control;
			this.chkCompiled.Checked = true;
			this.chkCompiled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkCompiled.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkCompiled.Location = new System.Drawing.Point(5, 0);
			this.chkCompiled.Name = "chkCompiled";
			this.chkCompiled.Size = new System.Drawing.Size(64, 24);
			this.chkCompiled.TabIndex = 9;
			this.chkCompiled.Text = "编译(&C)";
			this.toolTip1.SetToolTip(this.chkCompiled, "Compile to assembly, slower start up, faster search");
			this.chkCompiled.UseVisualStyleBackColor = false;
			this.chkCompiled.CheckedChanged += new System.EventHandler(this.OptionCheckChanged);
			// 
			// SetOptionsControl
			// 
			this.AutoSize = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.chkCultureInvariant);
			this.Controls.Add(this.chkIgnorePatternWhitespace);
			this.Controls.Add(this.chkECMAScript);
			this.Controls.Add(this.chkRightToLeft);
			this.Controls.Add(this.chkExplicitCapture);
			this.Controls.Add(this.chkIgnoreCase);
			this.Controls.Add(this.chkMultiline);
			this.Controls.Add(this.chkSingleline);
			this.Controls.Add(this.chkCompiled);
			this.Name = "SetOptionsControl";
			this.Size = new System.Drawing.Size(458, 48);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The null check lets the control change options with no listener attached.
		/// </summary>
		protected virtual void OnOptionsChanged(EventArgs e)
		{
			if (OptionsChanged != null)
				OptionsChanged(this, e);
		}

		protected virtual void OnRebuildAnalyzer(EventArgs e)
		{
			if (RebuildAnalyzer != null)
				RebuildAnalyzer(this, e);
		}

		private void OptionCheckChanged (object sender, EventArgs e)
		{
			// Every checkbox is wired to this handler in InitializeComponent, and nothing else
			// attaches it, so the cast holds.
			CheckBox checkBox = (CheckBox) sender;
			// Checking one option clears the options it cannot be combined with. Unchecking never
			// changes the others. The cleared boxes raise this handler again, but a cleared box is
			// unchecked, so the chain stops after one level.
			if (checkBox.Checked == true)
				switch (checkBox.Name)
				{
					// ECMAScript may only be combined with IgnoreCase, Multiline and Compiled, so
					// every other option is turned off.
					case "chkECMAScript":
						// A CheckBox raises CheckedChanged only when its value actually changes,
						// so clearing a box that is already unchecked raises no further event.
						chkSingleline.Checked = false;
						chkExplicitCapture.Checked = false;
						chkRightToLeft.Checked = false;
						chkIgnorePatternWhitespace.Checked = false;
						chkCultureInvariant.Checked = false;						
						break;
					// Compiled, IgnoreCase and Multiline have no case here, so checking one of
					// them leaves the other boxes as they are.
					case "chkSingleline":
					case "chkExplicitCapture":
					case "chkRightToLeft":
					case "chkIgnorePatternWhitespace":
					case "chkCultureInvariant":
						// Any option that ECMAScript does not allow turns ECMAScript off.
						chkECMAScript.Checked = false;
						break;
				}
			// This is raised on every change, including each box cleared by the switch above.
			// Turning ECMAScript on can therefore raise it up to six times.
			OnOptionsChanged(new EventArgs());
			// Only ECMAScript and IgnorePatternWhitespace change how the pattern text is parsed,
			// so only they ask for the analyzer to be rebuilt.
			if (checkBox == chkECMAScript || checkBox == chkIgnorePatternWhitespace)
				OnRebuildAnalyzer(new EventArgs());
		}

		/// <summary>
		/// Each property setter assigns Checked, so it runs OptionCheckChanged just as a click
		/// would. For example, setting ECMAScript to true clears the five options it excludes and
		/// raises the events.
		/// </summary>
		public bool Compiled
		{
			set {chkCompiled.Checked = value;}
			get {return chkCompiled.Checked;}
		}

		public bool CultureInvariant
		{
			set {chkCultureInvariant.Checked = value;}
			get {return chkCultureInvariant.Checked;}
		}

		public bool ECMAScript
		{
			set {chkECMAScript.Checked = value;}
			get {return chkECMAScript.Checked;}
		}

		public bool ExplicitCapture
		{
			set {chkExplicitCapture.Checked = value;}
			get {return chkExplicitCapture.Checked;}
		}

		public bool IgnoreCase
		{
			set {chkIgnoreCase.Checked = value;}
			get {return chkIgnoreCase.Checked;}
		}

		public bool IgnorePatternWhitespace
		{
			set {chkIgnorePatternWhitespace.Checked = value;}
			get {return chkIgnorePatternWhitespace.Checked;}
		}

		public bool Multiline
		{
			set {chkMultiline.Checked = value;}
			get {return chkMultiline.Checked;}			
		}

		/// <summary>
		/// This maps each box to one RegexOptions flag. The setter assigns the boxes one at a time,
		/// so the exclusion rules in OptionCheckChanged apply as it goes. A value that has
		/// ECMAScript together with an option it excludes does not read back the same.
		/// </summary>
		public RegexOptions Options 
		{
			// Worked example: assigning ECMAScript | Singleline first checks ECMAScript, which
			// clears Singleline among others, and then checks Singleline, which clears ECMAScript
			// again. The getter then returns only Singleline.
			set {chkCompiled.Checked = (value & RegexOptions.Compiled) != 0;
				 chkCultureInvariant.Checked = (value & RegexOptions.CultureInvariant) != 0;
				 chkECMAScript.Checked = (value & RegexOptions.ECMAScript) != 0;
				 chkExplicitCapture.Checked = (value & RegexOptions.ExplicitCapture) != 0;
				 chkIgnoreCase.Checked = (value & RegexOptions.IgnoreCase) != 0;
				 chkIgnorePatternWhitespace.Checked = (value & RegexOptions.IgnorePatternWhitespace) != 0;
				 chkMultiline.Checked = (value & RegexOptions.Multiline) != 0;
				 chkRightToLeft.Checked = (value & RegexOptions.RightToLeft) != 0;
				 chkSingleline.Checked = (value & RegexOptions.Singleline) != 0;
				 }
			// Example: with only IgnoreCase and Multiline checked, this returns IgnoreCase |
			// Multiline.
			get {RegexOptions options = RegexOptions.None;
				 // The result starts from None, so a control with no box checked returns
				 // RegexOptions.None. Each checked box adds its own flag independently of the
				 // others.
				 if (chkCompiled.Checked)
					options |= RegexOptions.Compiled;
				 if (chkCultureInvariant.Checked) 
					options |= RegexOptions.CultureInvariant;
				 if (chkECMAScript.Checked) 
					options |= RegexOptions.ECMAScript;
				 if (chkExplicitCapture.Checked) 
					options |= RegexOptions.ExplicitCapture;
				 if (chkIgnoreCase.Checked) 
		  			options |= RegexOptions.IgnoreCase;
				 if (chkIgnorePatternWhitespace.Checked) 
					options |= RegexOptions.IgnorePatternWhitespace;
				 if (chkMultiline.Checked)
					options |= RegexOptions.Multiline;
				 if (chkRightToLeft.Checked) 
					options |= RegexOptions.RightToLeft;
				 if (chkSingleline.Checked) 
					options |= RegexOptions.Singleline;
				return options;
				}
		}

		/// <summary>
		/// The name differs from RightToLeft so it does not hide Control.RightToLeft.
		/// </summary>
		public bool RightToLeftOption
		{
			set {chkRightToLeft.Checked = value;}
			get {return chkRightToLeft.Checked;}
		}

		public bool Singleline
		{
			set {chkSingleline.Checked = value;}
			get {return chkSingleline.Checked;}
		}
	}
}
