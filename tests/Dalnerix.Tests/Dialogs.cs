using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Windows Forms under Mono keeps one message queue per thread: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dalnerix.Tests
{
	/// <summary>
	/// Drives modal dialogs from a test: each handler gets, in turn, the next modal form that
	/// opens while open() runs, and must close it (DialogResult or Close).
	/// </summary>
	static class Dialogs
	{
		public static void Expect(Action open, params Action<Form>[] handlers)
		{
			var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>().Where(f => f.Visible));
			int next = 0;
			Exception error = null;
			var timer = new Timer { Interval = 40 };
			DateTime deadline = DateTime.Now.AddSeconds(30);
			timer.Tick += (s, e) =>
			{
				// A dialog left open past the deadline is closed, so that a test fails, not hangs.
				Form stuck = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
				if (DateTime.Now > deadline && stuck != null)
				{
					error = error ?? new TimeoutException("dialog left open: " + stuck.Text);
					stuck.Close();
				}
				seen.RemoveWhere(f => !f.Visible);
				Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !seen.Contains(f));
				if (form == null)
					return;
				seen.Add(form);
				if (next >= handlers.Length || error != null)
				{
					form.Close();
					return;
				}
				// The handler runs after the tick, so that a box it opens is seen by a later tick.
				Action<Form> handler = handlers[next++];
				form.BeginInvoke(new Action(() =>
				{
					try { handler(form); }
					catch (Exception x) { error = x; form.Close(); }
				}));
			};
			timer.Start();
			try { open(); }
			finally { timer.Dispose(); }
			if (error != null)
				throw new Exception("dialog handler failed", error);
			Assert.Equal(handlers.Length, next);
		}

		/// <summary>The text of a message box (Mono keeps it in a field of its form).</summary>
		public static string MessageText(Form box)
		{
			FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return field == null ? box.Text : (string)field.GetValue(box);
		}

		/// <summary>
		/// Types a full path into a file dialog and presses its Save or Open button. The dialog must
		/// start in a real folder (Mono's virtual Desktop folder takes no typed path).
		/// </summary>
		public static void ChooseFile(Form dialog, string path)
		{
			dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
			dialog.AcceptButton.PerformClick();
		}

		/// <summary>Finds a control of the form by its Name, at any depth.</summary>
		public static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).First();
		}

		/// <summary>Lets queued messages and timers run, e.g. the analyzer's background parse.</summary>
		public static void Pump(Func<bool> done)
		{
			DateTime until = DateTime.Now.AddSeconds(10);
			while (!done() && DateTime.Now < until)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			Assert.True(done(), "timed out waiting");
		}
	}
}
