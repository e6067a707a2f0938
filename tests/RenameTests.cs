/*
 * Runs whole renames through the windows and checks the log lines and the folder afterwards, where
 * each file's content is its original name, so Fenster.Inhalt shows which file became which. The
 * tests cover order by name or by last write time, start value, step, digit count and reverse
 * order, subfolders, the input checks, a No answer, failing runs and cancelling.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace MassRename.Tests
{
	public class RenameTests
	{
		[Fact]
		public void Umbenennen_nach_Dateiname()
		{
			string ordner = Fenster.Ordner("c.jpg", "a.jpg", "b.jpg", "notes.txt");
			using (Hauptfenster hf = Fenster.Starten(ordner)) {
				// The pattern *.jpg leaves notes.txt untouched, and the files, created as c, a, b,
				// are numbered in name order from 00 with two digits.
				Fenster.Eingeben(hf, "*.jpg", "bild_", ".jpg");
				Assert.Equal(new[] {
					"Umbenennen gestartet...",
					"1: a.jpg --> bild_00.jpg",
					"2: b.jpg --> bild_01.jpg",
					"3: c.jpg --> bild_02.jpg",
					"------------------------------------",
					"Umbenennen beendet!" }, Fenster.Umbenennen(hf));
			}
			Assert.Equal(new[] { "bild_00.jpg=a.jpg", "bild_01.jpg=b.jpg", "bild_02.jpg=c.jpg", "notes.txt=notes.txt" }, Fenster.Inhalt(ordner));
		}

		[Fact]
		public void Startwert_Zaehlschritt_Stellen_rueckwaerts()
		{
			string ordner = Fenster.Ordner("a.jpg", "b.jpg", "c.jpg");
			using (Hauptfenster hf = Fenster.Starten(ordner)) {
				// Start 5, step 2 and 3 digits give x005, x007 and x009; reverse order gives the
				// lowest number to the last name, c.jpg, and the new end turns every name into
				// .png.
				Fenster.Eingeben(hf, "*.*", "x", ".png");
				Fenster.Feld<TextBox>(hf, "textBox_start").Text = "5";
				Fenster.Feld<TextBox>(hf, "textBox_counterstep").Text = "2";
				Fenster.Feld<TextBox>(hf, "textBox_stellen").Text = "3";
				Fenster.Feld<CheckBox>(hf, "checkBox_invers").Checked = true;
				Fenster.Umbenennen(hf);
			}
			Assert.Equal(new[] { "x005.png=c.jpg", "x007.png=b.jpg", "x009.png=a.jpg" }, Fenster.Inhalt(ordner));
		}

		[Fact]
		public void Unterordner_und_Erstellungszeitpunkt()
		{
			string ordner = Fenster.Ordner("a.jpg", Path.Combine("sub", "b.jpg"), "c.jpg");
			// The write times make b the oldest, then c, then a, so with rb_filedate and
			// subfolders on b gets 00 and keeps its place in sub.
			File.SetLastWriteTime(Path.Combine(ordner, "a.jpg"), DateTime.Now.AddHours(-1));
			File.SetLastWriteTime(Path.Combine(ordner, "sub", "b.jpg"), DateTime.Now.AddHours(-3));
			File.SetLastWriteTime(Path.Combine(ordner, "c.jpg"), DateTime.Now.AddHours(-2));
			using (Hauptfenster hf = Fenster.Starten(ordner)) {
				Fenster.Eingeben(hf, "*.jpg", "bild_", ".jpg");
				Fenster.Feld<CheckBox>(hf, "checkBox_unterordner").Checked = true;
				Fenster.Feld<RadioButton>(hf, "rb_filedate").Checked = true;
				Fenster.Umbenennen(hf);
			}
			Assert.Equal(new[] { "bild_01.jpg=c.jpg", "bild_02.jpg=a.jpg", Path.Combine("sub", "bild_00.jpg") + "=" + Path.Combine("sub", "b.jpg") }, Fenster.Inhalt(ordner));
		}

		[Fact]
		public void Eingabepruefungen_und_Nein_lassen_die_Dateien()
		{
			string ordner = Fenster.Ordner("a.jpg", "b.jpg");
			using (Hauptfenster hf = Fenster.Starten(ordner)) {
				Button start = Fenster.Feld<Button>(hf, "button_start");
				Fenster.Eingeben(hf, "*.jpg", "bild_", "");
				// An empty end is refused with a box titled Fehler, and Start stays enabled for
				// another try.
				Assert.Equal(new[] { "Fehler" }, Fenster.Antworten(start.PerformClick, DialogResult.OK));
				Assert.True(start.Enabled);

				Fenster.Eingeben(hf, "*.jpg", "bild_", ".jpg");
				// Zero digits, and below an empty counter step, are refused the same way.
				Fenster.Feld<TextBox>(hf, "textBox_stellen").Text = "0";
				Assert.Equal(new[] { "Fehler" }, Fenster.Antworten(start.PerformClick, DialogResult.OK));
				Assert.True(start.Enabled);

				Fenster.Feld<TextBox>(hf, "textBox_stellen").Text = "2";
				Fenster.Feld<TextBox>(hf, "textBox_counterstep").Text = "";
				Assert.Equal(new[] { "Fehler" }, Fenster.Antworten(start.PerformClick, DialogResult.OK));
				Assert.True(start.Enabled);

				Fenster.Feld<TextBox>(hf, "textBox_counterstep").Text = "1";
				// With valid input the confirmation box opens; No leaves no Rename window open,
				// and the files keep their names.
				Assert.Equal(new[] { "MassRename - start MassRename" }, Fenster.Antworten(start.PerformClick, DialogResult.No));
				Assert.True(start.Enabled);
				Assert.Empty(Application.OpenForms.OfType<Rename>());
			}
			Assert.Equal(new[] { "a.jpg=a.jpg", "b.jpg=b.jpg" }, Fenster.Inhalt(ordner));
		}

		[Fact]
		public void Fehler_beenden_den_Lauf()
		{
			// The second file's new name is taken: the run shows an error box there and ends.
			string ordner = Fenster.Ordner("a.txt", "b.txt", "bild_01.jpg");
			using (Hauptfenster hf = Fenster.Starten(ordner)) {
				Fenster.Eingeben(hf, "*.txt", "bild_", ".jpg");
				// Renaming b.txt fails because bild_01.jpg exists; the log still shows its line
				// and the normal end, since Fenster.Warten answers the error box OK.
				Assert.Equal(new[] {
					"Umbenennen gestartet...",
					"1: a.txt --> bild_00.jpg",
					"2: b.txt --> bild_01.jpg",
					"------------------------------------",
					"Umbenennen beendet!" }, Fenster.Umbenennen(hf));
				Assert.Equal(new[] { "b.txt=b.txt", "bild_00.jpg=a.txt", "bild_01.jpg=bild_01.jpg" }, Fenster.Inhalt(ordner));

				// The folder is gone when the run lists it.
				Directory.Delete(ordner, true);
				// With the folder deleted the run logs no file but still ends normally.
				Assert.Equal(new[] {
					"Umbenennen gestartet...",
					"------------------------------------",
					"Umbenennen beendet!" }, Fenster.Umbenennen(hf));
			}
		}

		[Fact]
		public void Abbrechen_haelt_den_Lauf_an()
		{
			string ordner = Fenster.Ordner("a.jpg", "b.jpg", "c.jpg");
			using (Hauptfenster hf = Fenster.Starten(ordner)) {
				Fenster.Eingeben(hf, "*.jpg", "bild_", ".jpg");
				Fenster.Antworten(Fenster.Feld<Button>(hf, "button_start").PerformClick, DialogResult.Yes);
				using (Rename r = Application.OpenForms.OfType<Rename>().Single()) {
					// The run waits on the window to log its first file: cancel it there.
					DateTime ende = DateTime.Now.AddSeconds(20);
					// Polls durchlauf until the run has reached its first file, giving up after 20
					// seconds like Fenster.Warten.
					while (r.durchlauf < 1 && DateTime.Now < ende)
						Thread.Sleep(20);
					Fenster.Feld<Button>(r, "button_abbrechen").PerformClick();
					// Cancelling must end the run's thread, log the cancel, enable OK again and
					// restore the normal cursor.
					Assert.True(Fenster.Warten(() => !Fenster.Feld<Thread>(r, "thread").IsAlive));
					Assert.Contains("Umbenennen abgebrochen!", Fenster.Zeilen(Fenster.Feld<TextBox>(r, "textBox_log").Text));
					Assert.True(Fenster.Feld<Button>(r, "button_ok").Enabled);
					Assert.Equal(Cursors.Default, r.Cursor);
				}
			}
			// The cancel comes after the first file, so the third must keep its name; a.jpg and
			// b.jpg are not checked.
			Assert.Contains("c.jpg=c.jpg", Fenster.Inhalt(ordner));
		}
	}
}
