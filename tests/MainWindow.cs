/*
 * Runs every test on one STA background thread fed by a queue: Run queues the test, blocks until
 * it finishes and rethrows its exception on the caller. The constructor shows frmMain and waits
 * for its startup check; a 50 ms timer then calls CloseDialogs, which records each open dialog's
 * message and answers it. Parallel tests are disabled because all windows share this thread and
 * the USB_DRIVES variable.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UpdateDownloader.Tests
{
	// Shows frmMain as Program.Main does, on the tests' one UI thread, clicks its buttons, and answers every
	// dialog that opens meanwhile, writing down what each one said.
	internal sealed class MainWindow
	{
		/// <summary>
		/// Created inside the constructor, which runs on the queue's thread, so the form belongs to
		/// it.
		/// </summary>
		public readonly frmMain Form = new frmMain();
		public readonly List<string> Dialogs = new List<string>();
		/// <summary>
		/// Result given to dialogs other than the link dialog.
		/// </summary>
		public DialogResult Answer = DialogResult.OK;

		//Mono's WindowsFormsSynchronizationContext posts to a control of the first thread that made one,
		//so every window of the tests lives on one thread
		private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

		/// <summary>
		/// The thread consumes the queue for the whole run; being a background thread it does not
		/// keep the process alive, and STA is needed by Windows Forms.
		/// </summary>
		static MainWindow()
		{
			Thread thread = new Thread(() =>
			{
				// Set before any work so continuations posted by the form return to this thread.
				SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
				foreach (Action action in work.GetConsumingEnumerable()) action();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
		}

		private MainWindow()
		{
			Form.Show();
			// Waits until the startup connection check has replaced its button text.
			WaitFor(() => Control("btnDownload").Text != "Checking internet connection...");
		}

		public static void Run(Action<MainWindow> test)
		{
			Exception failure = null;
			using (ManualResetEventSlim done = new ManualResetEventSlim())
			{
				work.Add(() =>
				{
					try
					{
						MainWindow window = new MainWindow();
						// Ticks only while this thread pumps messages, in a modal dialog's loop or
						// in WaitFor, which is when opened dialogs must be answered.
						using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 50 })
						{
							closer.Tick += (sender, e) => window.CloseDialogs();
							closer.Start();
							try { test(window); }
							finally { window.Form.Dispose(); }
						}
					}
					catch (Exception ex) { failure = ex; }
					done.Set();
				});
				done.Wait();
			}
			// ExceptionDispatchInfo keeps the original stack trace.
			if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
		}

		public Control Control(string name)
		{
			// Searches only the form's direct children.
			return Form.Controls[name];
		}

		public void Click(string button)
		{
			((Button)Control(button)).PerformClick();
		}

		public void WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!condition())
			{
				Assert.True(DateTime.Now < end, "timed out");
				// DoEvents runs posted continuations and timer ticks while waiting on the UI
				// thread.
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		private void CloseDialogs()
		{
			// ToList copies the collection, since answering a dialog closes it.
			foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
			{
				if (dialog == Form || !dialog.Visible) continue;
				if (dialog is frmLinkMessage)
				{
					Dialogs.Add(dialog.Controls["lblMessage"].Text + " " + dialog.Controls["lnkPath"].Text);
					((Button)dialog.Controls["btnOK"]).PerformClick();
				}
				else
				{
					// Any other dialog's text is read through a non-public instance property by
					// reflection; setting DialogResult closes a modal dialog.
					PropertyInfo message = dialog.GetType().GetProperty("UIAMessage", BindingFlags.NonPublic | BindingFlags.Instance);
					Dialogs.Add((string)message.GetValue(dialog));
					dialog.DialogResult = Answer;
				}
			}
		}
	}
}
