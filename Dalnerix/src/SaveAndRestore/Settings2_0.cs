/*
 * Holds one serializable set of regex work state: input text, pattern, replacement, options,
 * naming values with defaults such as an assembly file name and class name, and library lists.
 */
#pragma warning disable 0168
using System;
using System.Windows.Forms;

using System.Text.RegularExpressions;


namespace SaveAndRestore
{
    [Serializable]
    public class Settings2_0
    {
        public Dalnerix.Expresso.Language language;
        public bool LoadFromProject;
        public string FileName = "TheRegexAssembly.dll";
        public string ClassName = "TheRegexClass";
        public string Namespace = "TheRegex";
        public int[] Indices = new int[0];
        public string[] Names = new string[0];
        public bool IsPublic = true;
        public string InputData = "";
        public string RegularExpression = "";
        public string ReplacementString = "";
        /// <summary>
        /// Combined with bitwise OR, so a new instance ignores case, compiles the regex and ignores
        /// unescaped pattern whitespace.
        /// </summary>
        public RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace;
        public string AccessLevel = "public";
        public string Description = "";
        public string TargetFileName = "";
        public string RegexName = "MyRegex";
        public bool Verbose = true;
        public bool Static = true;
        public string[] Descriptions = new string[0];
        public string[] Expressions = new string[0];
        public RegexOptions[] LibraryOptions = new RegexOptions[0];
    }
}
