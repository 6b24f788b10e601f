/*
 * Lays out ten builder pages, each docked in its own tab, and forwards two settings to them.
 * SaysDock reaches every tab's first control by walking the tab collection, while ShowToolTips
 * reaches each page field by name. The only flow between pages starts at the ASCII table page: its
 * RepetitionClicked event switches to the repetitions tab and hands the clicked text over as the
 * element to repeat. Tab positions follow the order of the Controls.Add calls, not the TabIndex
 * values set on each tab, so those TabIndex numbers play no part in the jump.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RegDecoder;
using Dalnerix;

namespace Dalnerix.Builder
{
    /// <summary>
    /// Hosts one builder page per tab and routes repetition clicks from the ASCII table to the
    /// repetitions page.
    /// </summary>
    public class RegBuilder : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The page fields give ShowToolTips and the repetition handler direct access to each page,
        /// whereas SaysDock reaches the pages only through the tab controls.
        /// </summary>
        private Dalnerix.Builder.AlternativesPage alternativesPage;
        private System.Windows.Forms.TabPage alternativesTab;
        private Dalnerix.Builder.CharactersPage charactersPage1;
        private System.Windows.Forms.TabPage charactersTab;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Dalnerix.Builder.GroupsPage groupsPage;
        private System.Windows.Forms.TabPage groupsTab;
        private Dalnerix.Builder.MiscPage miscPage;
        private System.Windows.Forms.TabPage miscTab;
        public System.Drawing.Size Offset;
        private Dalnerix.Builder.OptionsPage optionsPage;
        private System.Windows.Forms.TabPage optionsTab;
        private Dalnerix.Builder.PositionPage positionPage;
        private System.Windows.Forms.TabPage positionTab;
        private Dalnerix.Builder.RepetitionsPage repetitionsPage;
        private System.Windows.Forms.TabPage repetitionsTab;
        private Dalnerix.Builder.SpecialPage specialPage;
        private System.Windows.Forms.TabPage specialTab;
        private Dalnerix.Builder.SubstitutionsPage substitutionsPage;
        private System.Windows.Forms.TabPage substitutionsTab;
        private System.Windows.Forms.TabControl tabControl1;
        private Dalnerix.Builder.TablePage tablePage;
        private System.Windows.Forms.TabPage tableTab;

        /// <summary>
        /// Builds all tabs and subscribes to the table page's event. Until a caller sets the two
        /// properties, every page keeps the values given here: tooltips on and SaysDock off.
        /// </summary>
        public RegBuilder()
        {
            // This call is required by the Windows.Forms Designer
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.charactersTab = new System.Windows.Forms.TabPage();
            this.charactersPage1 = new Dalnerix.Builder.CharactersPage();
            this.groupsTab = new System.Windows.Forms.TabPage();
            this.groupsPage = new Dalnerix.Builder.GroupsPage();
            this.specialTab = new System.Windows.Forms.TabPage();
            this.specialPage = new Dalnerix.Builder.SpecialPage();
            this.positionTab = new System.Windows.Forms.TabPage();
            this.positionPage = new Dalnerix.Builder.PositionPage();
            this.miscTab = new System.Windows.Forms.TabPage();
            this.miscPage = new Dalnerix.Builder.MiscPage();
            this.repetitionsTab = new System.Windows.Forms.TabPage();
            this.repetitionsPage = new Dalnerix.Builder.RepetitionsPage();
            this.optionsTab = new System.Windows.Forms.TabPage();
            this.optionsPage = new Dalnerix.Builder.OptionsPage();
            this.alternativesTab = new System.Windows.Forms.TabPage();
            this.alternativesPage = new Dalnerix.Builder.AlternativesPage();
            this.tableTab = new System.Windows.Forms.TabPage();
            this.tablePage = new Dalnerix.Builder.TablePage();
            this.substitutionsTab = new System.Windows.Forms.TabPage();
            this.substitutionsPage = new Dalnerix.Builder.SubstitutionsPage();
            this.tabControl1.SuspendLayout();
            this.charactersTab.SuspendLayout();
            this.groupsTab.SuspendLayout();
            this.specialTab.SuspendLayout();
            this.positionTab.SuspendLayout();
            this.miscTab.SuspendLayout();
            this.repetitionsTab.SuspendLayout();
            this.optionsTab.SuspendLayout();
            this.alternativesTab.SuspendLayout();
            this.tableTab.SuspendLayout();
            this.substitutionsTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.charactersTab);
            this.tabControl1.Controls.Add(this.groupsTab);
            this.tabControl1.Controls.Add(this.specialTab);
            this.tabControl1.Controls.Add(this.positionTab);
            this.tabControl1.Controls.Add(this.miscTab);
            this.tabControl1.Controls.Add(this.repetitionsTab);
            this.tabControl1.Controls.Add(this.optionsTab);
            this.tabControl1.Controls.Add(this.alternativesTab);
            this.tabControl1.Controls.Add(this.tableTab);
            this.tabControl1.Controls.Add(this.substitutionsTab);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tabControl1.HotTrack = true;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(603, 344);
            this.tabControl1.TabIndex = 0;
            // 
            // charactersTab
            // 
            this.charactersTab.BackColor = System.Drawing.SystemColors.Control;
            this.charactersTab.Controls.Add(this.charactersPage1);
            this.charactersTab.Location = new System.Drawing.Point(4, 22);
            this.charactersTab.Name = "charactersTab";
            this.charactersTab.Size = new System.Drawing.Size(595, 318);
            this.charactersTab.TabIndex = 0;
            this.charactersTab.Text = " 字符";
            // 
            // charactersPage1
            // 
            this.charactersPage1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.charactersPage1.Location = new System.Drawing.Point(0, 0);
            this.charactersPage1.Name = "charactersPage1";
            this.charactersPage1.SaysDock = false;
            this.charactersPage1.ShowPageToolTips = true;
            this.charactersPage1.ShowToolTips = true;
            this.charactersPage1.Size = new System.Drawing.Size(595, 318);
            this.charactersPage1.TabIndex = 0;
            // 
            // groupsTab
            // 
            this.groupsTab.BackColor = System.Drawing.SystemColors.Control;
            this.groupsTab.Controls.Add(this.groupsPage);
            this.groupsTab.Location = new System.Drawing.Point(4, 22);
            this.groupsTab.Name = "groupsTab";
            this.groupsTab.Size = new System.Drawing.Size(595, 318);
            this.groupsTab.TabIndex = 5;
            this.groupsTab.Text = "组";
            // 
            // groupsPage
            // 
            this.groupsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupsPage.Location = new System.Drawing.Point(0, 0);
            this.groupsPage.Name = "groupsPage";
            this.groupsPage.SaysDock = false;
            this.groupsPage.ShowPageToolTips = true;
            this.groupsPage.ShowToolTips = true;
            this.groupsPage.Size = new System.Drawing.Size(595, 318);
            this.groupsPage.TabIndex = 0;
            // 
            // specialTab
            // 
            this.specialTab.BackColor = System.Drawing.Color.Transparent;
            this.specialTab.Controls.Add(this.specialPage);
            this.specialTab.Location = new System.Drawing.Point(4, 22);
            this.specialTab.Name = "specialTab";
            this.specialTab.Size = new System.Drawing.Size(595, 318);
            this.specialTab.TabIndex = 1;
            this.specialTab.Text = "特别字符";
            this.specialTab.UseVisualStyleBackColor = true;
            // 
            // specialPage
            // 
            this.specialPage.BackColor = System.Drawing.SystemColors.Control;
            this.specialPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.specialPage.Location = new System.Drawing.Point(0, 0);
            this.specialPage.Name = "specialPage";
            this.specialPage.SaysDock = false;
            this.specialPage.ShowPageToolTips = true;
            this.specialPage.ShowToolTips = true;
            this.specialPage.Size = new System.Drawing.Size(595, 318);
            this.specialPage.TabIndex = 0;
            // 
            // positionTab
            // 
            this.positionTab.BackColor = System.Drawing.Color.Transparent;
            this.positionTab.Controls.Add(this.positionPage);
            this.positionTab.Location = new System.Drawing.Point(4, 22);
            this.positionTab.Name = "positionTab";
            this.positionTab.Size = new System.Drawing.Size(595, 318);
            this.positionTab.TabIndex = 6;
            this.positionTab.Text = "位置";
            this.positionTab.UseVisualStyleBackColor = true;
            // 
            // positionPage
            // 
            this.positionPage.BackColor = System.Drawing.SystemColors.Control;
            this.positionPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.positionPage.Location = new System.Drawing.Point(0, 0);
            this.positionPage.Name = "positionPage";
            this.positionPage.SaysDock = false;
            this.positionPage.ShowPageToolTips = true;
            this.positionPage.ShowToolTips = true;
            this.positionPage.Size = new System.Drawing.Size(595, 318);
            this.positionPage.TabIndex = 0;
            // 
            // miscTab
            // 
            this.miscTab.BackColor = System.Drawing.Color.Transparent;
            this.miscTab.Controls.Add(this.miscPage);
            this.miscTab.Location = new System.Drawing.Point(4, 22);
            this.miscTab.Name = "miscTab";
            this.miscTab.Size = new System.Drawing.Size(595, 318);
            this.miscTab.TabIndex = 9;
            this.miscTab.Text = "杂项";
            this.miscTab.UseVisualStyleBackColor = true;
            // 
            // miscPage
            // 
            this.miscPage.BackColor = System.Drawing.SystemColors.Control;
            this.miscPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.miscPage.Location = new System.Drawing.Point(0, 0);
            this.miscPage.Name = "miscPage";
            this.miscPage.SaysDock = false;
            this.miscPage.ShowPageToolTips = true;
            this.miscPage.ShowToolTips = true;
            this.miscPage.Size = new System.Drawing.Size(595, 318);
            this.miscPage.TabIndex = 0;
            // 
            // repetitionsTab
            // 
            this.repetitionsTab.BackColor = System.Drawing.Color.Transparent;
            this.repetitionsTab.Controls.Add(this.repetitionsPage);
            this.repetitionsTab.Location = new System.Drawing.Point(4, 22);
            this.repetitionsTab.Name = "repetitionsTab";
            this.repetitionsTab.Size = new System.Drawing.Size(595, 318);
            this.repetitionsTab.TabIndex = 3;
            this.repetitionsTab.Text = "重复";
            this.repetitionsTab.UseVisualStyleBackColor = true;
            // 
            // repetitionsPage
            // 
            this.repetitionsPage.BackColor = System.Drawing.SystemColors.Control;
            this.repetitionsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.repetitionsPage.Element = "";
            this.repetitionsPage.Location = new System.Drawing.Point(0, 0);
            this.repetitionsPage.Name = "repetitionsPage";
            this.repetitionsPage.SaysDock = false;
            this.repetitionsPage.ShowPageToolTips = true;
            this.repetitionsPage.ShowToolTips = true;
            this.repetitionsPage.Size = new System.Drawing.Size(595, 318);
            this.repetitionsPage.TabIndex = 0;
            this.repetitionsPage.UseNonCapturingGroup = false;
            // 
            // optionsTab
            // 
            this.optionsTab.BackColor = System.Drawing.Color.Transparent;
            this.optionsTab.Controls.Add(this.optionsPage);
            this.optionsTab.Location = new System.Drawing.Point(4, 22);
            this.optionsTab.Name = "optionsTab";
            this.optionsTab.Size = new System.Drawing.Size(595, 318);
            this.optionsTab.TabIndex = 2;
            this.optionsTab.Text = "选项";
            this.optionsTab.UseVisualStyleBackColor = true;
            // 
            // optionsPage
            // 
            this.optionsPage.BackColor = System.Drawing.SystemColors.Control;
            this.optionsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsPage.Location = new System.Drawing.Point(0, 0);
            this.optionsPage.Name = "optionsPage";
            this.optionsPage.SaysDock = false;
            this.optionsPage.ShowPageToolTips = true;
            this.optionsPage.ShowToolTips = true;
            this.optionsPage.Size = new System.Drawing.Size(595, 318);
            this.optionsPage.TabIndex = 0;
            // 
            // alternativesTab
            // 
            this.alternativesTab.BackColor = System.Drawing.Color.Transparent;
            this.alternativesTab.Controls.Add(this.alternativesPage);
            this.alternativesTab.Location = new System.Drawing.Point(4, 22);
            this.alternativesTab.Name = "alternativesTab";
            this.alternativesTab.Size = new System.Drawing.Size(595, 318);
            this.alternativesTab.TabIndex = 8;
            this.alternativesTab.Text = "可替代的";
            this.alternativesTab.UseVisualStyleBackColor = true;
            // 
            // alternativesPage
            // 
            this.alternativesPage.BackColor = System.Drawing.SystemColors.Control;
            this.alternativesPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alternativesPage.Location = new System.Drawing.Point(0, 0);
            this.alternativesPage.Name = "alternativesPage";
            this.alternativesPage.SaysDock = false;
            this.alternativesPage.ShowPageToolTips = true;
            this.alternativesPage.ShowToolTips = true;
            this.alternativesPage.Size = new System.Drawing.Size(595, 318);
            this.alternativesPage.TabIndex = 0;
            // 
            // tableTab
            // 
            this.tableTab.BackColor = System.Drawing.Color.Transparent;
            this.tableTab.Controls.Add(this.tablePage);
            this.tableTab.Location = new System.Drawing.Point(4, 22);
            this.tableTab.Name = "tableTab";
            this.tableTab.Size = new System.Drawing.Size(595, 318);
            this.tableTab.TabIndex = 4;
            this.tableTab.Text = "ASCII";
            this.tableTab.UseVisualStyleBackColor = true;
            // 
            // tablePage
            // 
            this.tablePage.BackColor = System.Drawing.SystemColors.Control;
            this.tablePage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePage.Location = new System.Drawing.Point(0, 0);
            this.tablePage.Name = "tablePage";
            this.tablePage.SaysDock = false;
            this.tablePage.ShowPageToolTips = true;
            this.tablePage.ShowToolTips = true;
            this.tablePage.Size = new System.Drawing.Size(595, 318);
            this.tablePage.TabIndex = 0;
            this.tablePage.RepetitionClicked += new Dalnerix.Builder.BuilderEventHandler(this.tablePage_RepetitionClicked);
            // 
            // substitutionsTab
            // 
            this.substitutionsTab.BackColor = System.Drawing.Color.Transparent;
            this.substitutionsTab.Controls.Add(this.substitutionsPage);
            this.substitutionsTab.Location = new System.Drawing.Point(4, 22);
            this.substitutionsTab.Name = "substitutionsTab";
            this.substitutionsTab.Size = new System.Drawing.Size(595, 318);
            this.substitutionsTab.TabIndex = 7;
            this.substitutionsTab.Text = "替换";
            this.substitutionsTab.UseVisualStyleBackColor = true;
            // 
            // substitutionsPage
            // 
            this.substitutionsPage.BackColor = System.Drawing.SystemColors.Control;
            this.substitutionsPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.substitutionsPage.Location = new System.Drawing.Point(0, 0);
            this.substitutionsPage.Name = "substitutionsPage";
            this.substitutionsPage.SaysDock = false;
            this.substitutionsPage.ShowPageToolTips = true;
            this.substitutionsPage.ShowToolTips = true;
            this.substitutionsPage.Size = new System.Drawing.Size(595, 318);
            this.substitutionsPage.TabIndex = 0;
            // 
            // RegBuilder
            // 
            this.Controls.Add(this.tabControl1);
            this.Name = "RegBuilder";
            this.Size = new System.Drawing.Size(603, 344);
            this.tabControl1.ResumeLayout(false);
            this.charactersTab.ResumeLayout(false);
            this.groupsTab.ResumeLayout(false);
            this.specialTab.ResumeLayout(false);
            this.positionTab.ResumeLayout(false);
            this.miscTab.ResumeLayout(false);
            this.repetitionsTab.ResumeLayout(false);
            this.optionsTab.ResumeLayout(false);
            this.alternativesTab.ResumeLayout(false);
            this.tableTab.ResumeLayout(false);
            this.substitutionsTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Write-only; pushes the value to every hosted page, including any tab added later.
        /// </summary>
        public bool SaysDock
        {
            set
            {
                foreach (TabPage page in tabControl1.TabPages)
                {
                    // Assumes every tab page holds exactly one control and that it derives from
                    // BuilderTabPageBase; a tab with no control or another first control throws
                    // here.
                    BuilderTabPageBase p = (BuilderTabPageBase) page.Controls[0];
                    p.SaysDock = value;
                }
            }
        }

        /// <summary>
        /// The getter always reports true, whatever was last set.
        /// </summary>
        public bool ShowToolTips
        {
            get
            {
                return true;
            }
            // Each page is named explicitly, so a new tab page must be added to this list as well.
            set
            {
                // This setter names each page field rather than walking the tabs, so it does not
                // depend on tab order or on what a tab's first control is.
                charactersPage1.ShowToolTips = value;
                groupsPage.ShowToolTips = value;
                specialPage.ShowToolTips = value;
                positionPage.ShowToolTips = value;
                miscPage.ShowToolTips = value;
                repetitionsPage.ShowToolTips = value;
                optionsPage.ShowToolTips = value;
                alternativesPage.ShowToolTips = value;
                tablePage.ShowToolTips = value;
                substitutionsPage.ShowToolTips = value;
            }
        }

        /// <summary>
        /// e.Text is passed through unchanged. An empty text leaves the repetitions page with an
        /// empty element, which is the same as the starting value set in InitializeComponent.
        /// </summary>
        private void tablePage_RepetitionClicked(object sender, BuilderEventArgs e)
        {
            // Index 5 is the repetitions tab, the sixth added to tabControl1; reordering the
            // Controls.Add calls in InitializeComponent breaks this jump.
            tabControl1.SelectedIndex = 5;
            // The clicked table entry becomes the element to repeat, and the non-capturing group
            // choice is cleared so it is not carried over from earlier use.
            repetitionsPage.Element = e.Text;
            repetitionsPage.UseNonCapturingGroup = false;
            // Moves focus into the newly shown tab so keyboard input goes to the repetitions page.
            tabControl1.SelectedTab.Select();
        }
    }
}
