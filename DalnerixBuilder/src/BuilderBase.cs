using System;
using System.ComponentModel;
using RegDecoder;
using System.Windows.Forms;

namespace Dalnerix.Builder {
	/// <summary>
	/// Base class for all builder gui classes
	/// </summary>
	public class BuilderBase : System.Windows.Forms.UserControl {
		private System.ComponentModel.IContainer components;
		protected System.Windows.Forms.ToolTip toolTip;
		private string caption;
		private ResultsType type;
		private string results;
		private int index;

		/// <summary>
		/// Raised only when Results actually changes, or by UpdateResults.
		/// </summary>
		public event BuilderEventHandler ResultsChanged;

		public BuilderBase() {
			InitializeComponent();
			Type		= ResultsType.Regex;
			// The fields are set directly so that construction raises no ResultsChanged.
			results		= "";
			index		= 0;
		}

		/// <summary>
		/// No event is raised, so subscribers keep the old text. A later set back to that text will
		/// then notify again.
		/// </summary>
		public void ClearResults() {
			results = "";
		}

		public void Control_MouseEnter(Control control) {
			if (ShowToolTips) {
				string tempTip = toolTip.GetToolTip(control);
				toolTip.SetToolTip(control, "");
				toolTip.SetToolTip(control, tempTip);
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// BuilderBase
			// 
			this.Name = "BuilderBase";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Reads the current CursorIndex, so derived classes must set the index before changing
		/// Results.
		/// </summary>
		protected void OnResultsChanged(string Text) {
			if (ResultsChanged != null) {
				ResultsChanged(this, new BuilderEventArgs(Text, CursorIndex));
			}
		}

		/// <summary>
		/// Subclasses must override Reset and Set. The base only shows a message box.
		/// </summary>
		public virtual void Reset() {
			System.Windows.Forms.MessageBox.Show("Need to override the base class");
		}

		public virtual void Set(Element element) {
			System.Windows.Forms.MessageBox.Show("Need to override the base class");
		}

		/// <summary>
		/// Raises the event even when nothing has changed, for example to resend the text to
		/// listeners.
		/// </summary>
		public void UpdateResults() {
			OnResultsChanged(Results);
		}
		
		/// <summary>
		/// Set while Reset and Set load a control that chooses by radio buttons, so that only their
		/// final FormatResults reports.
		/// </summary>
		protected bool Quietly;

		/// <summary>
		/// Builds Results from the choices of a control that chooses by radio buttons.
		/// </summary>
		protected virtual void FormatResults() {
		}

		/// <summary>
		/// Typing into a choice's box chooses it: checking an unchecked button formats through its
		/// handler; otherwise this formats.
		/// </summary>
		protected void Choose(RadioButton button) {
			if (!Quietly) {
				if (button.Checked)
					FormatResults();
				else
					button.Checked = true;
			}
		}

		protected void Radio_CheckedChanged(object sender, System.EventArgs e) {
			// Unchecking also raises CheckedChanged; only the newly checked button formats.
			if (((RadioButton) sender).Checked)
				FormatResults();
		}
		
		#region Properties
		public string Caption {
			set {
				caption = value;
			}
			get {
				return caption;
			}
		}

		public int CursorIndex {
			set {
				index = value;
			}
			get {
				return index;
			}
		}
		
		public string Results {
			set {
				// Assigning an equal string is ignored and raises nothing.
				if (results != value) {
					results = value;
					
					OnResultsChanged(results);
				}
			}
			get {
				return results;
			}
		}

		public bool ShowToolTips {
			set {
				toolTip.Active = value;
			}
			get {
				return toolTip.Active;
			}
		}

		public ResultsType Type {
			set {
				type = value;
			}
			get {
				return type;
			}
		}
		#endregion
	}
}
