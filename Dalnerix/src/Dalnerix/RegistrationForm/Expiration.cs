/*
 * Works out when an unregistered copy's trial ends and shows expiry warnings. Construction calls
 * SetDate, which asks GetEncryptedDate for the first-run date kept under the current user's
 * registry and caps the result at AbsoluteDate. GetEncryptedDate also records each run's time and
 * checks a stored code against the install date through the Registration object. Callers then poll
 * CheckExpiration, which picks a warning interval from the time left and hands off to
 * ShowExpiration to show a message box and call registration.Register().
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Cryptography;
namespace Dalnerix.RegistrationForm
{
	public class Expiration
	{
		
		
		private Registration registration;
		
		
		/// <summary>
		/// Set once by SetDate in the constructor and never recomputed, so each instance keeps the
		/// date it started with.
		/// </summary>
		private System.DateTime ExpirationDate;
		
		/// <summary>
		/// Upper limit for every computed expiration, and the expiration itself for registered
		/// copies or a trial length of zero or less.
		/// </summary>
		private System.DateTime AbsoluteDate = new System.DateTime(2007,6,1,0,0,0,0);
		
		/// <summary>
		/// Starts at MinValue so the first ShowExpiration call always passes its interval check.
		/// </summary>
		private System.DateTime LastWarning = System.DateTime.MinValue;
		
		/// <summary>
		/// Each flag lets its CheckExpiration branch show a notice at most once per instance.
		/// </summary>
		private bool FirstFlag = true;
		
		private bool SecondFlag = true;

		public string ApplicationName="Dalnerix Application";

		public Expiration()
		{
			SetDate( 30 );
		}
		public Expiration( Registration theRegistration )
		{
			registration = theRegistration;
			SetDate(30);
		}

		public Expiration(Registration theRegistration,string applicationName,DateTime absoluteDate,int TrialDays)
		{
			registration= theRegistration;
			this.ApplicationName=applicationName;
			this.AbsoluteDate= absoluteDate;
			SetDate( TrialDays );

		}

		/// <summary>
		/// Registered copies and non-positive trial lengths expire at AbsoluteDate. Otherwise the
		/// stored install date plus TrialDays is used, capped at AbsoluteDate.
		/// </summary>
		private void SetDate(int TrialDays)
		{
			DateTime NullDate= DateTime.MinValue;
			if (registration.IsRegistered() == true) 
			{
					// expires are the same date as absolute
				ExpirationDate = this.AbsoluteDate;
				
			}
			else if (TrialDays <= 0)
			{
				
					// expires are the same date as absolute
				ExpirationDate = this.AbsoluteDate;
				
			}
			else 
			{
				DateTime RunDate= GetEncryptedDate();
				if (RunDate == NullDate )
				{
					// A MinValue result from GetEncryptedDate means no usable install date, so the
					// trial is treated as already over.
					ExpirationDate= DateTime.Now.AddDays(-1);
				}
				else
				{
					// For example, an install date ten days ago with 30 trial days leaves twenty
					// days, unless AbsoluteDate comes first.
					ExpirationDate = RunDate.AddDays(TrialDays);
				}

				// limit expiration date to absolute date
				if (AbsoluteDate.Ticks < ExpirationDate.Ticks)
				{
					ExpirationDate = AbsoluteDate;
				}
			}
		}

		private System.DateTime GetEncryptedDate()
		{
			
			DateTime NullDate = DateTime.MinValue;
			
			try
			{
				
					// registry path
				string RegistryNode = this.registration.RegistryNode;
				
				
				string Value1 = DateTime.Now.ToString();
				
				
					// registry nodes (inlcude one that gives code trouble)
				RegistryKey BaseKey = Registry.CurrentUser.CreateSubKey("Software\\" + RegistryNode);
				
				
				// The code value lives under a second key whose path is derived from the
				// registration node by MakeName.
				String TempNode = MakeName(RegistryNode);
				
				RegistryKey CodeKey = Registry.CurrentUser.OpenSubKey(TempNode);

				
					// get install date
				DateTime RunDate;
				try
				{
					
					// When LastRunDate is absent, the DateTime default cannot be cast to string,
					// so RunDate becomes MinValue and the future-date check passes.
					RunDate = DateTime.Parse((string) BaseKey.GetValue("LastRunDate", new DateTime(2002, 1, 1)));
				}
				catch (Exception E)
				{
					RunDate = NullDate;
				}

					// if last run date is in future, something has been jacked
				if (RunDate.Ticks > DateTime.Now.AddDays(1).Ticks) 
				{
					// A last run more than one day ahead of now returns MinValue, which SetDate
					// turns into an expired trial.
					MessageBox.Show("The last run date is in the future.\n", "Expresso Registration Error Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return NullDate;
				}

				// Written before the install checks, so every call updates the last-run time.
				BaseKey.SetValue("LastRunDate", Value1);
				
				

					// check for install entry
				string Value2 = (string) BaseKey.GetValue("InstallDate", "");
				
				
				
				// Only when both the install date and the code key are missing is this treated as
				// a first run.
				if (CodeKey == null && Value2 == "") 
				{
					CodeKey = Registry.CurrentUser.CreateSubKey(TempNode);

						// first run
					BaseKey.SetValue("InstallDate", Value1);
					BaseKey.SetValue("LastRunDate", Value1);
					CodeKey.SetValue("Code", registration.ComputeCode(Value1));
					return DateTime.Now;
				}
				else
				{
					string Code = (string) CodeKey.GetValue("Code");

					// test code == null for fooled trial period
					if (Value2 == "" || Code == null)
					{
						return NullDate;
					}
					else
					{
						if (this.registration.IsValid(Value2, Code) == true) 
						{
							// The install date is stored with the culture's default DateTime
							// format, so it is parsed back the same way.
							return System.DateTime.Parse(Value2);
						}
						else
						{
							return NullDate;
						}
					}
				}

			}
			catch (System.Exception E)
			{
				Registration.RegistrationError(E.Message);
				return NullDate;
			}
			
		}

		/// <summary>
		/// Lowercases the path, reverses each backslash-separated part and capitalises its first
		/// letter, e.g. "Abc\Def" becomes "Software\Cba\Fed".
		/// </summary>
		public static string MakeName(string OldName)
		{
			OldName = OldName.ToLower();
			
			string[] NameArray = OldName.Split('\\');
			string RetVal = "Software";
			
			foreach (string Token in NameArray)
			{
				char[] AChars = Token.ToCharArray();
				{
					char X;
					int M = AChars.Length;
					for (int i = 0; i < M / 2; i++)
					{
						X = AChars[i];
						AChars[i] = AChars[M - 1 - i];
						AChars[M - 1 - i] = X;
					}
				}
				
				
				
				string S = new string(AChars[0], 1);
				S = S.ToUpper();
				
				char[] CA = S.ToCharArray();
				char C = CA[0];

				AChars[0] = C;
				
				RetVal = RetVal + "\\" + new string(AChars);
			}
			
			return RetVal;
		}

		/// <summary>
		/// Registered copies get TimeSpan.MaxValue. More than 29 days left returns without any
		/// message.
		/// </summary>
		public TimeSpan CheckExpiration()
		{
			if (registration.IsRegistered())
				return TimeSpan.MaxValue;

			TimeSpan tp = ExpirationDate - System.DateTime.Now;
			if (tp > TimeSpan.FromDays(29))
				return tp;

			if (tp < TimeSpan.Zero)
			{
				// Once expired, the warning can repeat every five seconds, and from under seven
				// days left, every hour.
				ShowExpiration(tp, TimeSpan.FromSeconds(5));
			}
			else if (tp < TimeSpan.FromDays(7))
			{
				ShowExpiration(tp, TimeSpan.FromHours(1));
			}
			else if (tp < TimeSpan.FromDays(14) && SecondFlag)
			{
				ShowExpiration(tp, TimeSpan.Zero);
				SecondFlag = false;
			}
			else if (FirstFlag)
			{
				ShowExpiration(tp, TimeSpan.Zero);
				FirstFlag = false;
			}
			return tp;
		}
		

		private void ShowExpiration(TimeSpan time, TimeSpan interval)
		{
			// A zero interval never blocks, so only the flags limit those notices.
			if (System.DateTime.Now - LastWarning < interval)
				return;
			LastWarning = System.DateTime.Now;
			if (time.Ticks > 0)
			{

				MessageBox.Show("This copy of "+ this.ApplicationName+" will soon\n" + "expire. Please register your copy or check\n" + "the web site for more information!\n\n" + "Remaining time is: " + time.Days + " days, " + time.Hours + " hours.", this.ApplicationName +" Expiration Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Both messages are followed by a call to registration.Register().
				registration.Register();
			}
			else
			{
				MessageBox.Show("This  copy of "+ this.ApplicationName+" has expired.\n" + "Please register your copy or check\n" + "the web site for more information!", this.ApplicationName+" Expiration Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				registration.Register();
			}
		}
		
		public System.DateTime GetExpirationDate()
		{
			return ExpirationDate;
		}
	}
}
