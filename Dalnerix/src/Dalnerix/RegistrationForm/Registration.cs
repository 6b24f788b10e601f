/*
 * Manages per-user registration for an application. A user name is hashed with a keyed
 * MACTripleDES, and the first HashDigits hex characters are wrapped in Prefix and Suffix to form
 * the expected code. A stored or entered code is valid when it equals that text after its spaces
 * are removed. Every constructor goes through Initialize, which builds the dialog, opens a
 * current-user registry node named after the executable and sets the MAC key. IsRegistered reads
 * and checks the stored values, Register shows the dialog and saves the pair on OK, and expiry
 * questions go to an Expiration object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;

using Microsoft.Win32;

namespace Dalnerix.RegistrationForm
{
    public class Registration
    {
        RegCheck dialog;
        RegistryKey RegNode;
        public bool AlreadyRegistered = false;
        private string registryNode;
        MACTripleDES MyDES;

        public string UserName;
        public string RegistrationCode;

        public string Prefix;
        public string Suffix;
        public int HashDigits;

        public string HelpFilePath;
        public string HelpTopicFile;

        string TheApp;
        Expiration expiration;
        public bool AllowRegistration = true;

        /// <summary>
        /// Copies UserName and RegistrationCode from the local-machine node to the current-user
        /// node, but only when the old node exists and the current-user node has no UserName. Any
        /// exception goes to a message box instead of being thrown.
        /// </summary>
        public static void FixOldRegistration()
        {
            // need to move registration info from local machine to current user
            try
            {
                string name = GetRegistryKeyName();
                Microsoft.Win32.RegistryKey RegNode_old;
                RegNode_old = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\" + name);
                if (RegNode_old == null) return;
                Microsoft.Win32.RegistryKey RegNode = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\" + name);
                if (RegNode != null) // registration is stored for current user - but just to be sure
                    if (RegNode.GetValue("UserName") != null)
                        return;
                // copy it
                RegNode = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\" + name);
                Object valobj= RegNode_old.GetValue("RegistrationCode");
                if (valobj!=null) RegNode.SetValue("RegistrationCode",valobj);

                valobj = RegNode_old.GetValue("UserName");
                if (valobj != null) RegNode.SetValue("UserName", valobj);
            }
            catch (Exception e)
            {
                RegistrationError(e.Message);
            }
        }

        public static void RegistrationError(string text)
        {
            MessageBox.Show("Registration error in Expresso\n\n" + text, "Expresso Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// The setter opens or creates the current-user subkey and keeps it in RegNode, which
        /// IsRegistered and Register later read and write. If opening fails, RegNode keeps its
        /// previous value.
        /// </summary>
        public string RegistryNode
        {
            get { return registryNode; }
            set
            {
                try {
                    registryNode = value;
                RegNode = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\" + registryNode);
                }catch (Exception e){
                    RegistrationError(e.Message);
                }
            }
        }

        /// <summary>
        /// Hex text for the MAC key; BytesFromHex turns these 48 characters into 24 bytes.
        /// </summary>
        string Master="0123456789ABCDEFFEDCBA98765432100011223344556677" ;

        /// <summary>
        /// Needs MyDES to exist, so call it only after construction. Codes computed under the old
        /// key stop matching.
        /// </summary>
        public void SetKey(string master)
        {
            Master=master;
            MyDES.Key = BytesFromHex(Master);
        }

        DateTime DefaultDate = new DateTime (2004,4,1);

        public Registration()
        {
            Initialize("the Application", "", "", 12,DefaultDate, 30);
        }

        public Registration(string AppName, string prefix, string suffix, int digits, DateTime ExpirationDate, int TrialDays)
        {
            Initialize(AppName, prefix, suffix, digits, ExpirationDate, TrialDays);
        }

        public Registration(string AppName, string prefix, string suffix, int digits,
            DateTime ExpirationDate, int TrialDays, bool allowRegistration)
        {
            AllowRegistration = allowRegistration;
            Initialize(AppName, prefix, suffix, digits, ExpirationDate, TrialDays);
        }

        public Registration(string AppName)
        {
            Initialize(AppName, "", "", 12, DefaultDate, 30);
        }

        /// <summary>
        /// MyDES must be created before its Key is set, and RegistryNode must be assigned before
        /// IsRegistered or Register can use RegNode.
        /// </summary>
        void Initialize(string AppName, string prefix, string suffix, int digits, DateTime ExpirationDate, int TrialDays)
        {
            dialog = new RegCheck(this);
            TheApp = AppName;
            dialog.Text = "Register " + TheApp;
            dialog.Instruction.Text = "To become a registered user of " + TheApp + ", please enter your User Name and Registration Code below. " +
                "If you do not have a Registration Code, click here.";
            dialog.TheApp = TheApp;
            AlreadyRegistered = false;
            RegistryNode = GetRegistryKeyName();
            MyDES = new MACTripleDES();
            MyDES.Key = BytesFromHex(Master);

            Prefix = prefix;
            Suffix = suffix;
            HashDigits = digits;
            expiration = new Expiration(this, AppName, ExpirationDate, TrialDays);

            FileInfo runningapp = new FileInfo(Application.ExecutablePath);
            HelpFilePath = runningapp.DirectoryName + "\\" + AppName + ".chm";
            HelpTopicFile = "web\\register.htm";
        }

        /// <summary>
        /// Example: an executable named Tool.exe has an extension length of 4, which gives
        /// Dalnerix\Tool. With no extension, Remove strips zero characters.
        /// </summary>
        static string GetRegistryKeyName()
        {
            FileInfo runningapp = new FileInfo(Application.ExecutablePath);
            string fileName = runningapp.Name;
            int extens = runningapp.Extension.Length;
            return "Dalnerix\\" + fileName.Remove(fileName.Length - extens, extens);
        }

        public void Register()
        {
            if (!AllowRegistration) return;
            // Stops a second modal dialog from opening while one is already shown.
            if (dialog.Visible)
                return;

            // When a valid registration exists, the user must confirm with Yes before the dialog
            // opens. Any other answer leaves the stored values untouched.
            if (IsRegistered () == true)
                if  (MessageBox.Show("This copy is already registered to:\n\n" + UserName +
                    "\n\nWould you like to register under a different name?", TheApp+ " Registration",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

            // On OK, stores whatever UserName and RegistrationCode hold at that moment and marks
            // the instance registered.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                RegNode.SetValue("UserName", UserName);
                RegNode.SetValue("RegistrationCode", RegistrationCode);
                MessageBox.Show("Thanks for registering your copy of " + TheApp + "!",
                    TheApp+" Registration Succeeded!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                AlreadyRegistered = true;
            }
        }

        /// <summary>
        /// Returns false when registration is disallowed, and returns true at once once a success
        /// is cached. Reading also fills the public UserName and RegistrationCode fields even when
        /// the code turns out to be invalid, and a missing value counts as unregistered.
        /// </summary>
        public bool IsRegistered()
        {
            try
            {
                if (!AllowRegistration) return false;
                if (AlreadyRegistered) return true;
                UserName = (String)RegNode.GetValue("UserName", "");
                if (UserName == "")
                    return false;
                RegistrationCode = (String)RegNode.GetValue("RegistrationCode", "");
                if (RegistrationCode == "")
                    return false;
                if (IsValid(UserName, RegistrationCode))
                    AlreadyRegistered = true;
                return AlreadyRegistered;
            }
            catch (Exception e)
            {
                RegistrationError(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Spaces are stripped only from the supplied code, and the comparison is exact and
        /// case-sensitive, so lowercase hex never matches.
        /// </summary>
        public bool IsValid(string UserName, string RegistrationCode)
        {
            string goodcode = ComputeCode(UserName);
            return (RegistrationCode.Replace(" ", "") == goodcode);
        }

        /// <summary>
        /// MACTripleDES yields 8 bytes, which is 16 hex characters. With HashDigits 12 and prefix
        /// "A-", the result is "A-" followed by the first 12 of them. A HashDigits value above 16
        /// makes Substring throw. Non-ASCII characters in the name are encoded as '?', so such
        /// names share hashes.
        /// </summary>
        public string ComputeCode(string UserName)
        {
            byte[] hash = MyDES.ComputeHash(ASCIIEncoding.ASCII.GetBytes(UserName));
            return Prefix + HexString(hash).Substring(0, HashDigits) + Suffix;
        }

        /// <summary>
        /// Produces two uppercase digits per byte; for example, {0x0A, 0xFF} gives "0AFF".
        /// </summary>
        public static string HexString(byte[] input)
        {
            string output = "";
            for (int i = 0; i < input.Length; i++)
                output += input[i].ToString("X2");
            return output;
        }

        /// <summary>
        /// Reads the input two characters at a time, so "0AFF" gives {0x0A, 0xFF}. With an odd
        /// length the last character is ignored, and a non-hex pair makes Byte.Parse throw.
        /// </summary>
        public static byte[] BytesFromHex(string input)
        {
            StringReader str = new StringReader(input);
            byte[] output = new byte[input.Length / 2];
            char[] temp = new char[2];
            for (int i = 0; i < input.Length/2; i++)
            {
                str.ReadBlock(temp, 0, 2);
                string temp2 = temp[0].ToString() + temp[1].ToString();
                output[i] = Byte.Parse(temp2, System.Globalization.NumberStyles.HexNumber);
            }
            return output;
        }

        /// <summary>
        /// Hands the check to the Expiration object created in Initialize.
        /// </summary>
        public TimeSpan CheckExpiration()
        {
            return expiration.CheckExpiration();
        }

        public DateTime GetExpirationDate()
        {
            return expiration.GetExpirationDate();
        }
    }
}
