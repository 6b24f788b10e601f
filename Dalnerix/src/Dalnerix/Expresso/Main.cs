/*
 * Defines a regex library entry (description, pattern and options) and starts the program: a trial
 * check runs first, then the main window opens with the command-line arguments, and a security
 * exception is reported in a message box before the program ends.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace Dalnerix.Expresso 
{
	public class RegexLibraryItem 
    {
		public string Description;
		public string Expression;
		public RegexOptions Options;
		
		/// <summary>
		/// Options keeps its default, RegexOptions.None, so a pattern built from this entry matches
		/// case-sensitively.
		/// </summary>
		public RegexLibraryItem() 
        {
			Description="";
			Expression="";
		}
		
		public RegexLibraryItem(
			string description, 
			string expression, 
			RegexOptions options) 
        {
			Description=description;
			Expression=expression;
			Options=options;
		}
		
		public RegexLibraryItem(
			string description, 
			string expression) 
        {
			Description=description;
			Expression=expression;
			// With IgnorePatternWhitespace, unescaped spaces in Expression are not matched
			// literally and must be escaped or put in a character class.
			Options=RegexOptions.IgnoreCase
                | RegexOptions.Compiled
                | RegexOptions.IgnorePatternWhitespace
                | RegexOptions.CultureInvariant;
		}
	}


	class MainApplication 
    {
		private static MainForm main;

		
		/// <summary>
		/// Windows Forms needs the UI thread in a single-threaded apartment.
		/// </summary>
		[STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
			Application.DoEvents();

			try 
            {
				// The trial check: an expired copy that is still unregistered after the register
				// dialog ends here.
				Dalnerix.RegistrationForm.Registration registration = new Dalnerix.RegistrationForm.Registration("Expresso");
				if (registration.CheckExpiration() < TimeSpan.Zero && !registration.IsRegistered())
					return;
				main=new MainForm(args);
                // Blocks until the main form closes.
                Application.Run(main);
			} 
            catch (System.Security.SecurityException e) {
				// Only SecurityException is caught here; after the message Main returns and the
				// program ends.
				MessageBox.Show(
					"There was a security exception error." 
					+ "\n\nYou may not have sufficient permission to run the program in the current profile or in the current location."
					+ "\nFor example, it cannot be run from a network drive unless you raise the permissions for that location."
					+ "\n\n" + e.Message
					+ "\n\nThe program will now terminate."
				, "Expresso Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
