/*
 * Keeps the program's user settings as public fields of one class and moves them to and from a
 * subkey of the current user's registry hive by reflection. Save walks the public fields and
 * writes each under its own name. Load starts from a fresh instance and overwrites only the fields
 * it can read back, so defaults survive missing or damaged entries. Both directions go through
 * each field type's TypeConverter with the invariant culture, so the stored text reads the same
 * whatever the machine's culture. A second class, marked serializable, holds only three string
 * lists.
 */
#pragma warning disable 0168
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Text.RegularExpressions;



namespace SaveAndRestore
{
	/// <summary>
	/// A new instance already holds usable defaults, such as a 750 by 700 window at (50, 50).
	/// </summary>
	public class RegistrySettings
	{
		/// <summary>
		/// No initializer, so this starts as FormWindowState.Normal, the enum's zero value.
		/// </summary>
		public FormWindowState WindowState;
		public Point Location = new Point(50, 50);
		public Size Size = new Size(750, 700);
		public Dalnerix.Expresso.MainForm.BuilderMode BuilderState;
		public string[] MRUList = new string[0];
		public string ProjectFile = "";
		public string OpenPathName = "";
		public string SavePathName = "";
		public bool WrapInputBox = false;
		public bool WrapRegexBox = false;
		public bool WrapReplaceBox = false;
		public bool WrapResultsBox = false;
		public Font TheFont = new Font("Microsoft Sans Serif", 9, FontStyle.Regular);
		public bool AutoExpandOnMatch;

		public int TabIndex = 5;
		public int SplitTest = 200;
		public int SplitTestUpper = 350;
		public int SplitTestLower = 350;
		public int SplitTestBottomRight = 300;
		public int SplitDesign = 350;
		public int SplitDesignLeft = 100;
		public int SplitLibrary = 250;
		public int SplitLibraryLower = 350;
		public int SplitLibraryUpper = 350;
		
		
		public Point BuilderLocation = new Point(100, 100);
		public string[] RecentExpressions = new string[0];
		/// <summary>
		/// Saved and loaded on its own, so nothing here keeps its length equal to that of
		/// RecentExpressions.
		/// </summary>
		public RegexOptions[] RecentOptions = new RegexOptions[0];
		public string[] Descriptions = new string[0];
		public string[] Expressions = new string[0];
		// library stored here
		public RegexOptions[] LibraryOptions = new RegexOptions[0];
		public Point LibraryLocation = new Point(100, 100);
		public Size LibrarySize = new Size(600, 340);
		public int LibrarySplitterTopPosition = 300;

		// Tip Settings
		public int TipNumber = 1;
		public bool ShowTipsOnStartup = true;
		public Point TipsLocation = new Point(500, 50);

               

		public bool ShowToolTips = true;

		public bool AddExtraCode = true;

		public bool VistaCompatibilityFlag = true;

		/// <summary>
		/// Writes every field under the key, one value each: arrays as lists of strings, everything
		/// else as the invariant text of its type converter.
		/// </summary>
		public void Save(string keyName)
		{
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyName))
			{
				// GetFields() with no arguments returns only public fields, and each field's name
				// becomes the registry value name, so renaming a field means a value saved under
				// the old name is no longer read by Load.
				foreach (System.Reflection.FieldInfo field in GetType().GetFields())
				{
					object value = field.GetValue(this);
					if (field.FieldType.IsArray)
					{
						Array array = (Array)value;
						System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(field.FieldType.GetElementType());
						string[] texts = new string[array.Length];
						for (int i = 0; i < array.Length; i++)
							texts[i] = converter.ConvertToInvariantString(array.GetValue(i));
						// MultiString keeps each element as a separate string, so Load can cast
						// the value straight back to string[]; an empty array is written as an
						// empty list.
						key.SetValue(field.Name, texts, Microsoft.Win32.RegistryValueKind.MultiString);
					}
					else
						key.SetValue(field.Name, System.ComponentModel.TypeDescriptor.GetConverter(field.FieldType).ConvertToInvariantString(value));
				}
			}
		}

		/// <summary>
		/// Reads the settings saved under the key; a field that is missing or unreadable keeps its
		/// default.
		/// </summary>
		public static RegistrySettings Load(string keyName)
		{
			RegistrySettings settings = new RegistrySettings();
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyName))
			{
				// OpenSubKey returns null when the key has never been written, and the untouched
				// defaults are returned.
				if (key == null)
					return settings;
				foreach (System.Reflection.FieldInfo field in settings.GetType().GetFields())
				{
					// The try is per field: a value of the wrong registry kind makes the string[]
					// or string cast throw, and text the converter rejects throws too; either way
					// only that field keeps its default and the loop moves on.
					try
					{
						object value = key.GetValue(field.Name);
						if (value == null)
							continue;
						if (field.FieldType.IsArray)
						{
							string[] texts = (string[])value;
							Type type = field.FieldType.GetElementType();
							System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(type);
							// Array.CreateInstance builds an array of the real element type, such
							// as RegexOptions[], because a plain object[] could not be assigned to
							// the field.
							Array array = Array.CreateInstance(type, texts.Length);
							for (int i = 0; i < texts.Length; i++)
								array.SetValue(converter.ConvertFromInvariantString(texts[i]), i);
							field.SetValue(settings, array);
						}
						else
							field.SetValue(settings, System.ComponentModel.TypeDescriptor.GetConverter(field.FieldType).ConvertFromInvariantString((string)value));
					}
					catch (Exception)
					{
					}
				}
			}
			return settings;
		}
    }



	/// <summary>
	/// Each of its three lists starts as an empty array rather than null.
	/// </summary>
	[Serializable()] 
	public class RegexLibrarySettings
	{

		public string[] Descriptions = new string[0];
		public string[] Expressions = new string[0];
		public string[] RecentExpressions = new string[0];


	} // end of RegexLibrarySettings
} // end of namespace
