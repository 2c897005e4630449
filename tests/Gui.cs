/*
 * Runs a test body on an STA thread of its own, which creates and shows MainForm while a 30 ms
 * WinForms timer on that same thread looks over the open forms. The timer closes message boxes
 * with queued answers, hands other modal dialogs to queued actions and fills file dialogs with
 * queued paths. The helpers reach MainForm's private fields and handlers by reflection and pump
 * messages after a call, so the timer gets to tick and pending dialogs close. Run waits up to
 * three minutes for the thread and rethrows any exception from the test on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using kawagarasu;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts MainForm as Program does, on a thread of its own, and answers the dialogs it opens:
	/// message boxes take the queued answers (OK / No when none is queued), file dialogs the queued paths.
	/// </summary>
	public class Gui
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		public MainForm Form;
		public List<string> Messages = new List<string>();
		public Queue<DialogResult> Answers = new Queue<DialogResult>();
		public Queue<string> Files = new Queue<string>();
		public Queue<Action<Form>> Dialogs = new Queue<Action<Form>>();
		System.Windows.Forms.Timer timer;

		/// <summary>
		/// With fresh true, the settings folder and the saved settings are cleared first. stop runs
		/// in the finally block, so forms are disposed even when the test throws.
		/// </summary>
		public static void Run(Action<Gui> test, bool fresh = true)
		{
			Exception error = null;
			Thread t = new Thread(() => {
				Gui g = new Gui();
				try {
					g.start(fresh);
					test(g);
				} catch(Exception ex) {
					error = ex;
				} finally {
					g.stop();
				}
			});
			// WinForms forms and the common file dialogs need a single-threaded apartment.
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			// If the thread hangs, it is left running and only the caller gets the timeout.
			if(!t.Join(TimeSpan.FromMinutes(3))) throw new TimeoutException("GUI test hung");
			if(error != null) throw new Exception(error.Message, error);
		}

		public static string BaseDir {
			get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/kawagarasu"; }
		}

		void start(bool fresh)
		{
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
			if(fresh) {
				if(Directory.Exists(BaseDir)) Directory.Delete(BaseDir, true);
				lock(kawagarasu.Properties.Settings.Default) kawagarasu.Properties.Settings.Default.Reset();
			}
			// The timer is created on the GUI thread, so Tick also fires inside the modal loops of
			// dialogs the form opens.
			timer = new System.Windows.Forms.Timer();
			timer.Interval = 30;
			timer.Tick += answer;
			timer.Start();
			Form = new MainForm();
			Form.Show();
			Pump();
			// This comes after the form is built, because Checker reads MainForm's pageChecker
			// field and would fail while Form is still null.
			Checker.isSuspended = true;
		}

		void stop()
		{
			if(timer != null) timer.Dispose();
			if(Form == null) return;
			if(Checker != null) Checker.isSuspended = true;
			// The open forms are copied to a list first, because disposing a form changes
			// Application.OpenForms.
			foreach(Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
		}

		void answer(object sender, EventArgs e)
		{
			foreach(Form f in Application.OpenForms.Cast<Form>().ToList()) {
				// Hidden forms are skipped, so a dialog is answered only once it is visible.
				if(!f.Visible) continue;
				string type = f.GetType().Name;
				if(type == "MessageBoxForm") {
					Messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
					// With no answer queued, a box that has a button whose text contains "No" gets
					// No, and any other box gets OK. For example, an OK-only error box gets OK.
					f.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : f.Controls.OfType<Button>().Any(b => b.Text.Contains("No")) ? DialogResult.No : DialogResult.OK;
				} else if(f.Modal && f.Owner == null && !(f is MainForm) && Dialogs.Count > 0 && type != "DialogForm") {
					Action<Form> act = Dialogs.Dequeue();
					// BeginInvoke runs the action after this tick returns, inside the dialog's own
					// modal loop. An action that leaves DialogResult at None still closes the
					// dialog, as Cancel.
					f.BeginInvoke((Action)(() => { act(f); if(f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel; }));
				} else if(type == "DialogForm" && Files.Count > 0) {
					object dialog = f.GetType().GetField("owner", Any).GetValue(f);
					// The path is set in FileDialog's private fileNames field of the dialog that
					// owns this form. CleanupOnClose is then called before the OK result.
					typeof(FileDialog).GetField("fileNames", Any).SetValue(dialog, new[] {Files.Dequeue()});
					typeof(FileDialog).GetMethod("CleanupOnClose", Any).Invoke(dialog, null);
					f.DialogResult = DialogResult.OK;
				}
			}
		}

		public static void Pump()
		{
			// This takes at least 100 ms, long enough for several 30 ms timer ticks to answer
			// dialogs opened by the last call.
			for(int i = 0; i < 20; i++) {
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		public PageCheker Checker {
			get { return Get<PageCheker>("pageChecker"); }
		}

		public T Get<T>(string field)
		{
			return (T)typeof(MainForm).GetField(field, Any).GetValue(Form);
		}

		/// <summary>Calls one of MainForm's own handlers, as its menu, button or grid would.</summary>
		public object Call(string method, params object[] args)
		{
			try {
				object r = typeof(MainForm).GetMethod(method, Any).Invoke(Form, args);
				Pump();
				return r;
			} catch(TargetInvocationException ex) {
				// The handler's own exception is thrown instead of the reflection wrapper, so
				// tests can catch its real type.
				throw ex.InnerException;
			}
		}

		public void Click(string handler)
		{
			// Handlers take (sender, EventArgs), so a null sender and empty arguments stand in for
			// the control.
			Call(handler, null, EventArgs.Empty);
		}

		/// <summary>Calls a handler of another form, as its button would.</summary>
		public static void Press(Form f, string handler)
		{
			f.GetType().GetMethod(handler, Any).Invoke(f, new object[] {null, EventArgs.Empty});
		}

		public static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, Any).GetValue(o);
		}

		public DSKS Pages {
			get { return Form.getDataSource(); }
		}

		public DataGridView Grid {
			get { return Get<DataGridView>("dataGridView1"); }
		}

		public void AddUrl(string url)
		{
			Get<TextBox>("txtUrl").Text = url;
			Click("btnAdd_Click");
		}

		/// <summary>Adds a URL that cannot be fetched, answering yes to adding it anyway.</summary>
		public void AddAnyway(string url)
		{
			// Answers is first-in, first-out: OK closes the first message box and Yes answers the
			// question that follows it.
			Answers.Enqueue(DialogResult.OK);
			Answers.Enqueue(DialogResult.Yes);
			AddUrl(url);
		}

		/// <summary>Types a value into a cell of a grid and presses Enter, as a user does.</summary>
		public static void TypeInCell(DataGridView grid, int row, int column, string value)
		{
			grid.CurrentCell = grid.Rows[row].Cells[column];
			grid.BeginEdit(true);
			grid.EditingControl.Text = value;
			// An Enter key sent through ProcessDialogKey commits the edit the way the grid does
			// for a real key press.
			typeof(DataGridView).GetMethod("ProcessDialogKey", Any).Invoke(grid, new object[] {Keys.Enter});
			Pump();
		}

		/// <summary>Selects a row of a grid by its header and presses Delete, as a user does.</summary>
		public static void DeleteRow(DataGridView grid, int row)
		{
			grid.ClearSelection();
			grid.Rows[row].Selected = true;
			// The grid's own Delete-key handling removes the selected row.
			typeof(DataGridView).GetMethod("OnKeyDown", Any).Invoke(grid, new object[] {new KeyEventArgs(Keys.Delete)});
			Pump();
		}

		public void SelectRow(int index)
		{
			Grid.ClearSelection();
			// Unlike the static helpers, this does not pump messages.
			Grid.Rows[index].Selected = true;
		}
	}
}
