using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MassRename.Tests
{
	/// <summary>
	/// Drives the program's windows as a user would: the main window as Main creates it, modal
	/// dialogs answered from a timer, the forms' private controls reached by reflection.
	/// </summary>
	static class Fenster
	{
		public static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>
		/// Runs the click and answers each modal dialog it opens with the given result.
		/// Returns the titles of the dialogs answered.
		/// </summary>
		public static List<string> Antworten(Action klick, DialogResult antwort)
		{
			List<Form> beantwortet = new List<Form>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate {
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && !beantwortet.Contains(f));
				if (dialog != null) {
					beantwortet.Add(dialog);
					dialog.DialogResult = antwort;
				}
			};
			timer.Start();
			klick();
			timer.Dispose();
			return beantwortet.Select(f => f.Text).ToList();
		}

		public static bool Warten(Func<bool> bis)
		{
			DateTime ende = DateTime.Now.AddSeconds(20);
			while (!bis() && DateTime.Now < ende) {
				// A message box that the run did not expect (the worker's error boxes) is answered
				// OK, so a broken run fails its test instead of hanging it.
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					dialog.DialogResult = DialogResult.OK;
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return bis();
		}

		/// <summary>
		/// A new folder holding the given files, each with its own name as content.
		/// </summary>
		public static string Ordner(params string[] dateien)
		{
			string ordner = Path.Combine(Path.GetTempPath(), "massrename-" + Guid.NewGuid().ToString("N"));
			foreach (string datei in dateien) {
				Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(ordner, datei)));
				File.WriteAllText(Path.Combine(ordner, datei), datei);
			}
			Directory.CreateDirectory(ordner);
			return ordner;
		}

		/// <summary>
		/// The main window, shown, with the folder chosen through the menu "Ordner öffnen".
		/// </summary>
		public static Hauptfenster Starten(string ordner)
		{
			Hauptfenster hf = new Hauptfenster();
			hf.Show();
			Feld<FolderBrowserDialog>(hf, "folderBrowserDialog1").SelectedPath = ordner;
			Antworten(Feld<MenuItem>(hf, "menuItem_ordner").PerformClick, DialogResult.OK);
			return hf;
		}

		/// <summary>
		/// Fills the target name as "anfang + counter + ende" for all files matching endung.
		/// </summary>
		public static void Eingeben(Hauptfenster hf, string endung, string anfang, string ende)
		{
			Feld<TextBox>(hf, "textBox_endung").Text = endung;
			Feld<TextBox>(hf, "textBox_anfang").Text = anfang;
			Feld<TextBox>(hf, "textBox_ende").Text = ende;
		}

		/// <summary>
		/// Clicks Start, answers the confirmation with Yes and waits for the run's end: the window
		/// released, with OK enabled and the normal cursor. Returns the log's lines.
		/// </summary>
		public static string[] Umbenennen(Hauptfenster hf)
		{
			Antworten(Feld<Button>(hf, "button_start").PerformClick, DialogResult.Yes);
			using (Rename r = Application.OpenForms.OfType<Rename>().Single()) {
				TextBox log = Feld<TextBox>(r, "textBox_log");
				Assert.True(Warten(() => log.Text.EndsWith("Umbenennen beendet!") && Feld<Button>(r, "button_ok").Enabled), log.Text);
				Assert.Equal(Cursors.Default, r.Cursor);
				return Zeilen(log.Text);
			}
		}

		public static string[] Zeilen(string text)
		{
			return text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
		}

		/// <summary>
		/// The folder's files, relative to it, sorted, each with its content: "name=content".
		/// </summary>
		public static string[] Inhalt(string ordner)
		{
			return Directory.GetFiles(ordner, "*", SearchOption.AllDirectories)
				.Select(f => f.Substring(ordner.Length + 1) + "=" + File.ReadAllText(f))
				.OrderBy(s => s, StringComparer.Ordinal).ToArray();
		}
	}
}
