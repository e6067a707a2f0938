/*
 * Main window that collects the settings for a batch rename, checks them and hands them to a
 * Rename object, which does the renaming. Until a folder is picked through the menu or by
 * double-clicking the path box, only a prompt label is shown. Once a folder is picked, the source,
 * target name, counter and sort groups and the Start button appear. Start validates each field in
 * order, asks for confirmation, then copies the values into Rename and calls rename_files.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MassRename
{ 
	/// <summary>
	/// Hauptfenster für MassRename
	/// </summary>
	public class Hauptfenster : System.Windows.Forms.Form
	{
        /// <summary>
        /// Version string shown in the title bar and passed to VersionCheck for comparison.
        /// </summary>
        static string version_akt = "1.03";
        /// <summary>
        /// Address opened by the Spenden menu item.
        /// </summary>
        static string spenden_url = "https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=spende%40beispielsoft%2eexample&item_name=MassRename-Spende&no_shipping=1&return=http%3a%2f%2fwww%2ebeispielsoft%2eexample&cancel_return=http%3a%2f%2fwww%2ebeispielsoft%2eexample&tax=0&currency_code=EUR&bn=PP%2dDonationsBF&charset=UTF%2d8";
		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu;
		private MenuItem menuItem_ordner;
		private Label label_ordner;
		private TextBox textBox_anfang;
		private Button button_start;
		private Label label_anfang;
		private TextBox textBox_endung;
		private Label label_endung;
		private Label label_endung_hinweis;
		private FolderBrowserDialog folderBrowserDialog1;
		private TextBox textBox_start;
		private Label label_start;
		private ToolTip toolTip;
		private MenuItem menuItem_spenden;
		private Label label_pfad;
		private TextBox textBox_pfad;
		private MenuItem menuItem_version;
		private CheckBox checkBox_invers;
		/// <summary>
		/// Chosen source folder. It is null until a folder dialog returns OK, and the Start button
		/// stays hidden until then, so Rename always receives a set path.
		/// </summary>
		private string pfad;
		private TextBox textBox_counterstep;
		private TextBox textBox_stellen;
		private TextBox textBox_ende;
		private Label label_counterstep;
		private Label label_invers;
		private Label label_ende;
		private Label label_stellen;
		private GroupBox groupBox_sortierung;
		private RadioButton rb_filedate;
		private RadioButton rb_filename;
		private CheckBox checkBox_unterordner;
		private Label label_unterordner;
		private GroupBox groupBox_counter;
		private GroupBox groupBox_dateiname;
		private GroupBox groupBox_quelle;

		/// <summary>
		/// Konstruktor des Hauptfensters
		/// </summary>
		public Hauptfenster()
		{
			InitializeComponent();
	        this.Text = "MassRename v" + version_akt + " - ©Beispielsoft.example";
			// Hides every input group and the Start button so that a folder must be chosen first.
			label_visible(false);
		}

		/// <summary>
		/// Verwendete Ressourcen bereinigen
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components such as the tooltip are released here, and only on an
			// explicit Dispose.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Hauptfenster));
			this.mainMenu = new System.Windows.Forms.MainMenu(components);
			this.menuItem_ordner = new System.Windows.Forms.MenuItem();
			this.menuItem_version = new System.Windows.Forms.MenuItem();
			this.menuItem_spenden = new System.Windows.Forms.MenuItem();
			this.label_ordner = new System.Windows.Forms.Label();
			this.textBox_start = new System.Windows.Forms.TextBox();
			this.textBox_counterstep = new System.Windows.Forms.TextBox();
			this.textBox_anfang = new System.Windows.Forms.TextBox();
			this.label_start = new System.Windows.Forms.Label();
			this.button_start = new System.Windows.Forms.Button();
			this.label_counterstep = new System.Windows.Forms.Label();
			this.label_invers = new System.Windows.Forms.Label();
			this.label_anfang = new System.Windows.Forms.Label();
			this.textBox_endung = new System.Windows.Forms.TextBox();
			this.label_endung = new System.Windows.Forms.Label();
			this.label_endung_hinweis = new System.Windows.Forms.Label();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.textBox_pfad = new System.Windows.Forms.TextBox();
			this.textBox_ende = new System.Windows.Forms.TextBox();
			this.textBox_stellen = new System.Windows.Forms.TextBox();
			this.label_pfad = new System.Windows.Forms.Label();
			this.label_ende = new System.Windows.Forms.Label();
			this.label_stellen = new System.Windows.Forms.Label();
			this.checkBox_invers = new System.Windows.Forms.CheckBox();
			this.groupBox_sortierung = new System.Windows.Forms.GroupBox();
			this.rb_filedate = new System.Windows.Forms.RadioButton();
			this.rb_filename = new System.Windows.Forms.RadioButton();
			this.checkBox_unterordner = new System.Windows.Forms.CheckBox();
			this.label_unterordner = new System.Windows.Forms.Label();
			this.groupBox_counter = new System.Windows.Forms.GroupBox();
			this.groupBox_dateiname = new System.Windows.Forms.GroupBox();
			this.groupBox_quelle = new System.Windows.Forms.GroupBox();
			this.groupBox_sortierung.SuspendLayout();
			this.groupBox_counter.SuspendLayout();
			this.groupBox_dateiname.SuspendLayout();
			this.groupBox_quelle.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.menuItem_ordner,
																				  this.menuItem_version,
																				  this.menuItem_spenden});
			// 
			// menuItem_ordner
			// 
			this.menuItem_ordner.Index = 0;
			this.menuItem_ordner.Text = "Ordner öffnen";
			this.menuItem_ordner.Click += new System.EventHandler(this.menuItem_ordner_Click);
			// 
			// menuItem_version
			// 
			this.menuItem_version.Index = 1;
			this.menuItem_version.Text = "Versions-Check";
			this.menuItem_version.Click += new System.EventHandler(this.menuItem_version_Click);
			// 
			// menuItem_spenden
			// 
			this.menuItem_spenden.Index = 2;
			this.menuItem_spenden.Text = "Spenden";
			this.menuItem_spenden.Click += new System.EventHandler(this.menuItem_spenden_Click);
			// 
			// label_ordner
			// 
			this.label_ordner.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic)), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_ordner.Location = new System.Drawing.Point(63, 16);
			this.label_ordner.Name = "label_ordner";
			this.label_ordner.Size = new System.Drawing.Size(178, 24);
			this.label_ordner.TabIndex = 0;
			this.label_ordner.Text = "Bitte wählen Sie einen Ordner.";
			this.label_ordner.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// textBox_start
			// 
			this.textBox_start.Location = new System.Drawing.Point(148, 12);
			this.textBox_start.Name = "textBox_start";
			this.textBox_start.Size = new System.Drawing.Size(40, 20);
			this.textBox_start.TabIndex = 3;
			this.textBox_start.Text = "0";
			this.toolTip.SetToolTip(this.textBox_start, "Startwert, ab welchem der Counter beginnt die Dateien zu nummerieren");
			// 
			// textBox_counterstep
			// 
			this.textBox_counterstep.Location = new System.Drawing.Point(148, 54);
			this.textBox_counterstep.Name = "textBox_counterstep";
			this.textBox_counterstep.Size = new System.Drawing.Size(40, 20);
			this.textBox_counterstep.TabIndex = 5;
			this.textBox_counterstep.Text = "1";
			this.toolTip.SetToolTip(this.textBox_counterstep, "z.B.: _XY.jpg");
			// 
			// textBox_anfang
			// 
			this.textBox_anfang.Location = new System.Drawing.Point(150, 16);
			this.textBox_anfang.Name = "textBox_anfang";
			this.textBox_anfang.Size = new System.Drawing.Size(100, 20);
			this.textBox_anfang.TabIndex = 2;
			this.toolTip.SetToolTip(this.textBox_anfang, "z.B.: dateianfang_");
			// 
			// label_start
			// 
			this.label_start.Location = new System.Drawing.Point(4, 12);
			this.label_start.Name = "label_start";
			this.label_start.Size = new System.Drawing.Size(128, 23);
			this.label_start.TabIndex = 22;
			this.label_start.Text = "Startwert:";
			this.label_start.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// button_start
			// 
			this.button_start.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button_start.Location = new System.Drawing.Point(112, 284);
			this.button_start.Name = "button_start";
			this.button_start.Size = new System.Drawing.Size(75, 23);
			this.button_start.TabIndex = 6;
			this.button_start.Text = "Start";
			this.button_start.Click += new System.EventHandler(this.button_start_Click);
			// 
			// label_counterstep
			// 
			this.label_counterstep.Location = new System.Drawing.Point(4, 52);
			this.label_counterstep.Name = "label_counterstep";
			this.label_counterstep.Size = new System.Drawing.Size(128, 23);
			this.label_counterstep.TabIndex = 19;
			this.label_counterstep.Text = "Zählschritt:";
			this.label_counterstep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label_invers
			// 
			this.label_invers.Location = new System.Drawing.Point(3, 71);
			this.label_invers.Name = "label_invers";
			this.label_invers.Size = new System.Drawing.Size(136, 23);
			this.label_invers.TabIndex = 17;
			this.label_invers.Text = "rückwärts Nummerierung:";
			this.label_invers.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label_anfang
			// 
			this.label_anfang.Location = new System.Drawing.Point(6, 16);
			this.label_anfang.Name = "label_anfang";
			this.label_anfang.Size = new System.Drawing.Size(128, 23);
			this.label_anfang.TabIndex = 15;
			this.label_anfang.Text = "Dateianfang:";
			this.label_anfang.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textBox_endung
			// 
			this.textBox_endung.Location = new System.Drawing.Point(150, 34);
			this.textBox_endung.Name = "textBox_endung";
			this.textBox_endung.Size = new System.Drawing.Size(40, 20);
			this.textBox_endung.TabIndex = 1;
			this.textBox_endung.Text = "*.*";
			this.toolTip.SetToolTip(this.textBox_endung, "Filtermöglichkeit der Dateien. z.B.: *.jpg oder auch d*.jpg");
			// 
			// label_endung
			// 
			this.label_endung.Location = new System.Drawing.Point(10, 32);
			this.label_endung.Name = "label_endung";
			this.label_endung.Size = new System.Drawing.Size(128, 23);
			this.label_endung.TabIndex = 26;
			this.label_endung.Text = "nur diese Dateieindung:";
			this.label_endung.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label_endung_hinweis
			// 
			this.label_endung_hinweis.Font = new System.Drawing.Font("Arial", 6.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_endung_hinweis.Location = new System.Drawing.Point(190, 38);
			this.label_endung_hinweis.Name = "label_endung_hinweis";
			this.label_endung_hinweis.Size = new System.Drawing.Size(86, 16);
			this.label_endung_hinweis.TabIndex = 27;
			this.label_endung_hinweis.Text = "(*.* = alle Dateien)";
			this.label_endung_hinweis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// folderBrowserDialog1
			// 
			this.folderBrowserDialog1.Description = "Select the directory that you want to use as the default.";
			this.folderBrowserDialog1.ShowNewFolderButton = false;
			// 
			// textBox_pfad
			// 
			this.textBox_pfad.CausesValidation = false;
			this.textBox_pfad.Cursor = System.Windows.Forms.Cursors.Hand;
			this.textBox_pfad.Location = new System.Drawing.Point(150, 13);
			this.textBox_pfad.Name = "textBox_pfad";
			this.textBox_pfad.ReadOnly = true;
			this.textBox_pfad.Size = new System.Drawing.Size(100, 20);
			this.textBox_pfad.TabIndex = 0;
			this.toolTip.SetToolTip(this.textBox_pfad, "Doppelklicken Sie, um einen anderen Ordner zu wählen");
			this.textBox_pfad.DoubleClick += new System.EventHandler(this.textBox_pfad_DoubleClick);
			// 
			// textBox_ende
			// 
			this.textBox_ende.Location = new System.Drawing.Point(150, 37);
			this.textBox_ende.Name = "textBox_ende";
			this.textBox_ende.Size = new System.Drawing.Size(100, 20);
			this.textBox_ende.TabIndex = 31;
			this.toolTip.SetToolTip(this.textBox_ende, "z.B.: _XY.jpg");
			// 
			// textBox_stellen
			// 
			this.textBox_stellen.Location = new System.Drawing.Point(148, 33);
			this.textBox_stellen.MaxLength = 2;
			this.textBox_stellen.Name = "textBox_stellen";
			this.textBox_stellen.Size = new System.Drawing.Size(40, 20);
			this.textBox_stellen.TabIndex = 30;
			this.textBox_stellen.Text = "2";
			this.toolTip.SetToolTip(this.textBox_stellen, "Stellenanzahl, bis zu welcher mit führenden Nullen gefüllt wird");
			// 
			// label_pfad
			// 
			this.label_pfad.Location = new System.Drawing.Point(10, 13);
			this.label_pfad.Name = "label_pfad";
			this.label_pfad.Size = new System.Drawing.Size(128, 23);
			this.label_pfad.TabIndex = 29;
			this.label_pfad.Text = "Quellpfad:";
			this.label_pfad.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label_ende
			// 
			this.label_ende.Location = new System.Drawing.Point(6, 37);
			this.label_ende.Name = "label_ende";
			this.label_ende.Size = new System.Drawing.Size(128, 23);
			this.label_ende.TabIndex = 33;
			this.label_ende.Text = "Dateiende mit Endung:";
			this.label_ende.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label_stellen
			// 
			this.label_stellen.Location = new System.Drawing.Point(4, 32);
			this.label_stellen.Name = "label_stellen";
			this.label_stellen.Size = new System.Drawing.Size(128, 23);
			this.label_stellen.TabIndex = 32;
			this.label_stellen.Text = "Stellen:";
			this.label_stellen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// checkBox_invers
			// 
			this.checkBox_invers.Location = new System.Drawing.Point(149, 76);
			this.checkBox_invers.Name = "checkBox_invers";
			this.checkBox_invers.Size = new System.Drawing.Size(24, 16);
			this.checkBox_invers.TabIndex = 34;
			// 
			// groupBox_sortierung
			// 
			this.groupBox_sortierung.Controls.Add(this.rb_filedate);
			this.groupBox_sortierung.Controls.Add(this.rb_filename);
			this.groupBox_sortierung.Location = new System.Drawing.Point(0, 234);
			this.groupBox_sortierung.Name = "groupBox_sortierung";
			this.groupBox_sortierung.Size = new System.Drawing.Size(297, 47);
			this.groupBox_sortierung.TabIndex = 35;
			this.groupBox_sortierung.TabStop = false;
			this.groupBox_sortierung.Text = "Sortierung";
			// 
			// rb_filedate
			// 
			this.rb_filedate.AutoSize = true;
			this.rb_filedate.Location = new System.Drawing.Point(136, 19);
			this.rb_filedate.Name = "rb_filedate";
			this.rb_filedate.Size = new System.Drawing.Size(121, 18);
			this.rb_filedate.TabIndex = 1;
			this.rb_filedate.Text = "Erstellungszeitpunkt";
			this.rb_filedate.UseVisualStyleBackColor = true;
			this.rb_filedate.CheckedChanged += new System.EventHandler(this.rb_filedate_CheckedChanged);
			// 
			// rb_filename
			// 
			this.rb_filename.AutoSize = true;
			this.rb_filename.Checked = true;
			this.rb_filename.Location = new System.Drawing.Point(33, 19);
			this.rb_filename.Name = "rb_filename";
			this.rb_filename.Size = new System.Drawing.Size(75, 18);
			this.rb_filename.TabIndex = 0;
			this.rb_filename.TabStop = true;
			this.rb_filename.Text = "Dateiname";
			this.rb_filename.UseVisualStyleBackColor = true;
			this.rb_filename.CheckedChanged += new System.EventHandler(this.rb_filename_CheckedChanged);
			// 
			// checkBox_unterordner
			// 
			this.checkBox_unterordner.Location = new System.Drawing.Point(152, 58);
			this.checkBox_unterordner.Name = "checkBox_unterordner";
			this.checkBox_unterordner.Size = new System.Drawing.Size(24, 16);
			this.checkBox_unterordner.TabIndex = 37;
			// 
			// label_unterordner
			// 
			this.label_unterordner.Location = new System.Drawing.Point(2, 53);
			this.label_unterordner.Name = "label_unterordner";
			this.label_unterordner.Size = new System.Drawing.Size(142, 23);
			this.label_unterordner.TabIndex = 36;
			this.label_unterordner.Text = "Unterordnern durchsuchen:";
			this.label_unterordner.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox_counter
			// 
			this.groupBox_counter.Controls.Add(this.label_start);
			this.groupBox_counter.Controls.Add(this.label_counterstep);
			this.groupBox_counter.Controls.Add(this.label_stellen);
			this.groupBox_counter.Controls.Add(this.textBox_counterstep);
			this.groupBox_counter.Controls.Add(this.checkBox_invers);
			this.groupBox_counter.Controls.Add(this.textBox_start);
			this.groupBox_counter.Controls.Add(this.textBox_stellen);
			this.groupBox_counter.Controls.Add(this.label_invers);
			this.groupBox_counter.Location = new System.Drawing.Point(1, 137);
			this.groupBox_counter.Name = "groupBox_counter";
			this.groupBox_counter.Size = new System.Drawing.Size(296, 96);
			this.groupBox_counter.TabIndex = 38;
			this.groupBox_counter.TabStop = false;
			this.groupBox_counter.Text = "Counter";
			// 
			// groupBox_dateiname
			// 
			this.groupBox_dateiname.Controls.Add(this.label_anfang);
			this.groupBox_dateiname.Controls.Add(this.label_ende);
			this.groupBox_dateiname.Controls.Add(this.textBox_anfang);
			this.groupBox_dateiname.Controls.Add(this.textBox_ende);
			this.groupBox_dateiname.Location = new System.Drawing.Point(1, 76);
			this.groupBox_dateiname.Name = "groupBox_dateiname";
			this.groupBox_dateiname.Size = new System.Drawing.Size(296, 61);
			this.groupBox_dateiname.TabIndex = 33;
			this.groupBox_dateiname.TabStop = false;
			this.groupBox_dateiname.Text = "Zieldateiname";
			// 
			// groupBox_quelle
			// 
			this.groupBox_quelle.Controls.Add(this.label_pfad);
			this.groupBox_quelle.Controls.Add(this.label_endung);
			this.groupBox_quelle.Controls.Add(this.label_endung_hinweis);
			this.groupBox_quelle.Controls.Add(this.checkBox_unterordner);
			this.groupBox_quelle.Controls.Add(this.textBox_endung);
			this.groupBox_quelle.Controls.Add(this.label_unterordner);
			this.groupBox_quelle.Controls.Add(this.textBox_pfad);
			this.groupBox_quelle.Location = new System.Drawing.Point(3, -3);
			this.groupBox_quelle.Name = "groupBox_quelle";
			this.groupBox_quelle.Size = new System.Drawing.Size(293, 77);
			this.groupBox_quelle.TabIndex = 39;
			this.groupBox_quelle.TabStop = false;
			this.groupBox_quelle.Text = "Quelldateien";
			// 
			// Hauptfenster
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(298, 309);
			this.Controls.Add(this.groupBox_quelle);
			this.Controls.Add(this.groupBox_dateiname);
			this.Controls.Add(this.groupBox_counter);
			this.Controls.Add(this.groupBox_sortierung);
			this.Controls.Add(this.button_start);
			this.Controls.Add(this.label_ordner);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu;
			this.Name = "Hauptfenster";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MassRename v?.?? - ©Beispielsoft.example";
			this.groupBox_sortierung.ResumeLayout(false);
			this.groupBox_sortierung.PerformLayout();
			this.groupBox_counter.ResumeLayout(false);
			this.groupBox_counter.PerformLayout();
			this.groupBox_dateiname.ResumeLayout(false);
			this.groupBox_dateiname.PerformLayout();
			this.groupBox_quelle.ResumeLayout(false);
			this.groupBox_quelle.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Blocks until the main window closes.
			Application.Run(new Hauptfenster());
		}

		private void menuItem_ordner_Click(object sender, System.EventArgs e)
		{
			// On Cancel nothing changes, so the earlier folder and visibility stay as they were.
			DialogResult result = folderBrowserDialog1.ShowDialog();
			if (result == DialogResult.OK)
			{
				textBox_pfad.Text = folderBrowserDialog1.SelectedPath;
				pfad = folderBrowserDialog1.SelectedPath;
				label_visible(true);
			}			
		}

		/// <summary>
		/// Shows the prompt label exactly when the input groups are hidden, and hides it when they
		/// are shown.
		/// </summary>
		private void label_visible(bool status)
		{
			label_ordner.Visible = !status;
			groupBox_quelle.Visible = status;
			groupBox_dateiname.Visible = status;
			groupBox_counter.Visible = status;
			groupBox_sortierung.Visible = status;
			button_start.Visible = status;
		}

		private void button_start_Click(object sender, System.EventArgs e)
		{
			// Blocks further clicks while validation and confirmation run; each failed check below
			// turns it back on before returning.
			button_start.Enabled = false;
			// ENDUNG
			if (textBox_endung.Text == "")
			{
				// After a failed check, focus moves to the offending box so the user can correct
				// it directly.
				DialogResult dr = MessageBox.Show("Sie müssen eine gültige Dateiendung eingeben.\r\nBei *.* werden alle Dateien im Quellordner umbenannt.","Fehler",MessageBoxButtons.OK,MessageBoxIcon.Error);
				if (dr == DialogResult.OK)
				{
					textBox_endung.Select();
					button_start.Enabled = true;
				}
				return;
			}
			// ANFANG
			if (textBox_anfang.Text == "")
			{
				DialogResult dr = MessageBox.Show("Sie müssen einen gültigen Anfang des Dateinamens eingeben.\r\nAlle umbenannten Dateien beginnen mit diesem Text.","Fehler",MessageBoxButtons.OK,MessageBoxIcon.Error);
				if (dr == DialogResult.OK)
				{
					textBox_anfang.Select();
					button_start.Enabled = true;
				}
				return;
			}
			// STARTNUMMER
			try
			{
				// This is only a parse test and the value is discarded; text such as "abc", "", or
				// a number beyond Int32 throws and lands in the catch.
				Convert.ToInt32(textBox_start.Text);
			}
			catch
			{
				DialogResult dr = MessageBox.Show("Sie müssen eine gültigen Startwert des Counters angeben.\r\nDer Counter beginnt ab diesem Wert die Dateien zu nummerieren.","Fehler",MessageBoxButtons.OK,MessageBoxIcon.Error);
				if (dr == DialogResult.OK)
				{
					textBox_start.Select();
					button_start.Enabled = true;
				}
				return;
			}
			// STELLEN
			int stellen;
			try
			{
				// The box allows at most two characters, so valid values run up to 99; "-5" still
				// parses and is caught by the check below.
				stellen = Convert.ToInt32(textBox_stellen.Text);
			}
			catch
			{
				DialogResult dr = MessageBox.Show("Die Counterstelle muss eine gültige Zahl sein.\r\nDies ist die Stellenzahl, bis zu welcher mit führenden Nullen gefüllt wird.","Fehler",MessageBoxButtons.OK,MessageBoxIcon.Error);
				if (dr == DialogResult.OK)
				{
					textBox_stellen.Select();
					button_start.Enabled = true;
				}
				return;
			}
			// For example, "0" parses but is rejected here, because at least one digit is needed.
			if (stellen < 1)
			{
				DialogResult dr = MessageBox.Show("Die Counterstelle muss größer als 0 sein.","Fehler",MessageBoxButtons.OK,MessageBoxIcon.Error);
				if (dr == DialogResult.OK)
				{
					textBox_stellen.Select();
					button_start.Enabled = true;
				}
				return;
			}
			// ZÄHLSCHRITT
			try
			{
				// Only parsing is checked here; the step's sign and zero are not tested.
				Convert.ToInt32(textBox_counterstep.Text);
			}
			catch
			{
				DialogResult dr = MessageBox.Show("Der Zählschritt muss eine gültige Zahl sein.\r\nUm diesen Wert wird der Counter von Datei zu Datei erhöht.","Fehler",MessageBoxButtons.OK,MessageBoxIcon.Error);
				if (dr == DialogResult.OK)
				{
					textBox_counterstep.Select();
					button_start.Enabled = true;
				}
				return;
			}
			// ENDE
			if (textBox_ende.Text == "")
			{
				DialogResult dr = MessageBox.Show("Sie müssen ein gültiges Ende des Dateinamens eingeben.\r\nAlle umbenannten Dateien enden mit diesem Text.","Fehler",MessageBoxButtons.OK,MessageBoxIcon.Error);
				if (dr == DialogResult.OK)
				{
					textBox_ende.Select();
					button_start.Enabled = true;
				}
				return;
			}
			// The prompt names only the file filter, not the folder or the target pattern.
			DialogResult result = MessageBox.Show("Wollen Sie wirklich alle Dateien mit der Endung \r\n" + 
				"\"" + textBox_endung.Text + "\" unwiderruflich umbenennen?","MassRename - start MassRename",MessageBoxButtons.YesNo,MessageBoxIcon.Warning);
			if (result == DialogResult.Yes)
			{
				// Start is enabled again before the rename runs, not after it finishes.
				button_start.Enabled = true;
				Rename r = new Rename();
				r.pfad = pfad;
				r.endung     = textBox_endung.Text;
				r.anfang     = textBox_anfang.Text;
				// Start, digit count and step passed the checks above, so these conversions succeed.
				r.start      = Convert.ToInt32(textBox_start.Text);
				r.stellen    = Convert.ToInt32(textBox_stellen.Text);
				r.invers     = checkBox_invers.Checked;
				r.counterstep= Convert.ToInt32(textBox_counterstep.Text);
				r.ende       = textBox_ende.Text;
				r.unterordner = checkBox_unterordner.Checked;
				// Maps the radio buttons to a code: 0 sorts by file name, 1 by creation time.
				if (rb_filename.Checked)
					r.sortierung = 0;
				else
					r.sortierung = 1;
				// Visible is set before rename_files is called.
				r.Visible = true;
				r.rename_files();
			}
			else
				button_start.Enabled = true;
		}

		private void menuItem_spenden_Click(object sender, System.EventArgs e)
		{
           // Hands the fixed address to the shell to open.
           System.Diagnostics.Process.Start(spenden_url);
		}

		private void textBox_pfad_DoubleClick(object sender, System.EventArgs e)
		{
			// Routes through the menu handler, so the dialog, path update and visibility change
			// are shared.
			menuItem_ordner.PerformClick();
		}

		private void menuItem_version_Click(object sender, System.EventArgs e)
		{
			// The current version is set before start_check, which compares against it.
			VersionCheck vc = new VersionCheck();
			vc.version_akt = version_akt;
			vc.start_check();
		}

		private void rb_filename_CheckedChanged(object sender, System.EventArgs e)
		{
			// Clears the other option whenever one is checked, so exactly one sort mode stays
			// selected.
			if (rb_filename.Checked)
				rb_filedate.Checked = false;
		}

		private void rb_filedate_CheckedChanged(object sender, System.EventArgs e)
		{
			if (rb_filedate.Checked)
				rb_filename.Checked = false;
		}
	}
}
