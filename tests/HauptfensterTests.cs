/*
 * Checks the main window's state when first shown and both ways of choosing a folder, the "Ordner
 * öffnen" menu and a double-click on the path box. Before each, the folder browser's SelectedPath
 * is set and its dialog is answered OK, so the chosen path must reach textBox_pfad and the
 * window's pfad field, and the input controls hidden until then must appear.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MassRename.Tests
{
	public class HauptfensterTests
	{
		[Fact]
		public void Start_und_Ordnerwahl()
		{
			string ordner = Fenster.Ordner();
			string anderer = Fenster.Ordner();
			using (Hauptfenster hf = new Hauptfenster()) {
				hf.Show();
				Assert.Equal("MassRename v1.03 - ©Beispielsoft.example", hf.Text);
				Assert.True(Fenster.Feld<Label>(hf, "label_ordner").Visible);
				Assert.False(Fenster.Feld<Button>(hf, "button_start").Visible);

				// menu "Ordner öffnen"
				Fenster.Feld<FolderBrowserDialog>(hf, "folderBrowserDialog1").SelectedPath = ordner;
				Fenster.Antworten(Fenster.Feld<MenuItem>(hf, "menuItem_ordner").PerformClick, DialogResult.OK);
				TextBox pfad = Fenster.Feld<TextBox>(hf, "textBox_pfad");
				Assert.Equal(ordner, pfad.Text);
				Assert.False(Fenster.Feld<Label>(hf, "label_ordner").Visible);
				Assert.True(Fenster.Feld<TextBox>(hf, "textBox_anfang").Visible);
				Assert.True(Fenster.Feld<Button>(hf, "button_start").Visible);

				// double-click on the path box
				Fenster.Feld<FolderBrowserDialog>(hf, "folderBrowserDialog1").SelectedPath = anderer;
				// OnDoubleClick is protected on Control, so it is invoked by reflection to raise
				// the path box's double-click event.
				MethodInfo doppelklick = typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance);
				Fenster.Antworten(() => doppelklick.Invoke(pfad, new object[] { EventArgs.Empty }), DialogResult.OK);
				Assert.Equal(anderer, pfad.Text);
				Assert.Equal(anderer, Fenster.Feld<string>(hf, "pfad"));
			}
		}
	}
}
