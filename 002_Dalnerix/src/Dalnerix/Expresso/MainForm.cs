using System;
using System.Windows.Forms;

namespace Dalnerix.Expresso
{
	/// <summary>
	/// The main window (being written).
	/// </summary>
	public class MainForm : Form
	{
		public enum BuilderMode { Docked, Floating, Hidden }

		public MainForm(string[] args)
		{
		}

		/// <summary>The regular expression being edited.</summary>
		public string Expression
		{
			get { return ""; }
		}

		/// <summary>The replacement string of the Test tab.</summary>
		public string ReplacementString
		{
			get { return ""; }
		}

		/// <summary>The analyzer's node texts, one line each, indented by depth.</summary>
		public string MakeAnalyze()
		{
			return "";
		}
	}
}
