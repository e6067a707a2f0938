/*
 * Renames a set of files to a numbered pattern on a background thread and logs each step in the
 * form. The caller fills the public fields (folder, search pattern, prefix, suffix, digit count,
 * start value, step, order flags) and then calls rename_files, which locks the OK button and
 * starts RenameInOwnThread. That worker collects the files from one folder, or through
 * GetFilesOfSubfolders from a whole tree, sorts them, and moves each to its new name inside its
 * own folder. It pushes log lines and the final UI state back to the form thread through the small
 * Set methods, while the cancel button aborts the worker and restores the UI itself.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Security;

namespace MassRename
{
	public class Rename : System.Windows.Forms.Form
	{
		private  System.ComponentModel.Container components =  null;
		private System.Windows.Forms.TextBox textBox_log;
		private System.Windows.Forms.Button button_abbrechen;
		private System.Windows.Forms.Button button_ok;
		/// <summary>
		/// Worker started by rename_files; the cancel handler aborts it while it is still alive.
		/// </summary>
		Thread thread;
		public string pfad;
		public string endung;
		public string anfang;
		public int stellen;
		public int start;
		public int counterstep;
		public bool invers;
		public bool unterordner;
		/// <summary>
		/// 0 sorts by file name; any other value sorts by last write time.
		/// </summary>
		public int sortierung;
		public string ende;
		/// <summary>
		/// Offset added to start for the number being written; it moves by counterstep, downwards
		/// when invers is set.
		/// </summary>
		private int for_i;
		private int for_step;
		/// <summary>
		/// Files to rename in their final order; GetFilesOfSubfolders also uses it as its running
		/// result.
		/// </summary>
		public string[] dateien;
		/// <summary>
		/// One-based count of files handled so far; the worker indexes dateien with durchlauf - 1
		/// and SetText reads it for the log line.
		/// </summary>
		public int durchlauf;
		private System.Windows.Forms.Label label_titel;
		/// <summary>
		/// New file name without folder for the file currently being moved, read by SetText.
		/// </summary>
		public string datei_neu;

		public Rename()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor bearbeitet werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Rename));
			this.textBox_log = new System.Windows.Forms.TextBox();
			this.button_abbrechen = new System.Windows.Forms.Button();
			this.button_ok = new System.Windows.Forms.Button();
			this.label_titel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// textBox_log
			// 
			this.textBox_log.Location = new System.Drawing.Point(0, 40);
			this.textBox_log.Multiline = true;
			this.textBox_log.Name = "textBox_log";
			this.textBox_log.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox_log.Size = new System.Drawing.Size(392, 184);
			this.textBox_log.TabIndex = 0;
			this.textBox_log.Text = "";
			// 
			// button_abbrechen
			// 
			this.button_abbrechen.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button_abbrechen.Location = new System.Drawing.Point(208, 232);
			this.button_abbrechen.Name = "button_abbrechen";
			this.button_abbrechen.TabIndex = 1;
			this.button_abbrechen.Text = "Abbrechen";
			this.button_abbrechen.Click += new System.EventHandler(this.button_abbrechen_Click);
			// 
			// button_ok
			// 
			this.button_ok.Cursor = System.Windows.Forms.Cursors.Hand;
			this.button_ok.Location = new System.Drawing.Point(104, 232);
			this.button_ok.Name = "button_ok";
			this.button_ok.TabIndex = 2;
			this.button_ok.Text = "OK";
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
			// 
			// label_titel
			// 
			this.label_titel.Font = new System.Drawing.Font("Arial", 11.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label_titel.Location = new System.Drawing.Point(80, 8);
			this.label_titel.Name = "label_titel";
			this.label_titel.Size = new System.Drawing.Size(232, 23);
			this.label_titel.TabIndex = 9;
			this.label_titel.Text = "Umbenennungsvorgang läuft";
			this.label_titel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Rename
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 263);
			this.Controls.Add(this.label_titel);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.button_abbrechen);
			this.Controls.Add(this.textBox_log);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Rename";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MassRename - in action";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Call only after the public fields are set; it switches the UI to busy and returns at
		/// once while the worker runs.
		/// </summary>
		public void rename_files()
		{
			this.textBox_log.Text = "Umbenennen gestartet...";
			this.button_ok.Enabled = false;
			this.button_abbrechen.Enabled = true;
			this.Cursor = Cursors.WaitCursor;
			this.textBox_log.Cursor = Cursors.WaitCursor;
			thread = new Thread(new ThreadStart(RenameInOwnThread));
			thread.Start();
		}

		/// <summary>
		/// Recurses into every subfolder first, then appends this folder's matches after what
		/// this.dateien already holds. The local dateien shadows the field, so this.dateien is the
		/// result, and it must already be an array because ResizeArray takes the element type from
		/// it.
		/// </summary>
		protected void GetFilesOfSubfolders(string pfad, string endung)
		{
			string[] dateien;
			string[] unterordner;
			int i;
			int offset;
			dateien = Directory.GetFiles(pfad, endung);
			unterordner = Directory.GetDirectories(pfad);
			for (i = 0; i < unterordner.Length; i++) {
				GetFilesOfSubfolders(unterordner[i], endung);
			}
			if (this.dateien == null) {
				offset = 0;
			}
			else {
				offset = this.dateien.Length;
			}
			// With 4 names collected and 3 matches here, the array grows to 7 and the new names
			// land at indexes 4 to 6.
			int new_length = offset + dateien.Length;
			this.dateien = (string[]) ResizeArray(this.dateien, new_length);
			for (int nr = 0; nr < dateien.Length; nr++) {
				this.dateien[nr + offset] = dateien[nr];
			}
		}


		/// <summary>
		/// Builds a new array of the same element type with newSize slots and copies the first
		/// min(old, new) items; 3 items resized to 5 keep all 3 plus two null slots.
		/// </summary>
		public static System.Array ResizeArray(System.Array oldArray, int newSize)
		{
			int oldSize = 0;
			if (oldArray != null) {
				oldSize = oldArray.Length;
			}

			System.Type elementType = oldArray.GetType().GetElementType();
			System.Array newArray = System.Array.CreateInstance(elementType, newSize);
			int preserveLength = System.Math.Min(oldSize, newSize);
			if (preserveLength > 0) {
				System.Array.Copy(oldArray, newArray, preserveLength);
			}
			return newArray;
		}

		/// <summary>
		/// Runs off the UI thread, so every control change goes through Invoke or BeginInvoke.
		/// </summary>
		protected void RenameInOwnThread()
		{
			bool sortiert;
			int i;
			string help;
			try {
				if(!this.unterordner) {
					this.dateien = Directory.GetFiles(pfad, endung);
				}
				else {
					// An empty array gives ResizeArray an element type to start from.
					this.dateien = new string[0];
					GetFilesOfSubfolders(pfad, endung);
				}
				// Bubble sort: passes swap neighbours until one pass makes no swap.
				do
				{
					sortiert = true;
					for (i = 0; i < dateien.Length - 1; i++) {
						if (this.sortierung == 0) {
							// Compares only the text after the last directory separator, so files
							// from different subfolders are ordered by name alone.
							if (String.Compare(dateien[i].Substring(dateien[i].LastIndexOf(Path.DirectorySeparatorChar) + 1),dateien[i + 1].Substring(dateien[i + 1].LastIndexOf(Path.DirectorySeparatorChar)+1)) > 0) {
								help = dateien[i];
								dateien[i] = dateien[i + 1];
								dateien[i + 1] = help;
								sortiert = false;
							}
						}
						else {
							if (Directory.GetLastWriteTime(dateien[i]) > Directory.GetLastWriteTime(dateien[i + 1])) {
								help = dateien[i];
								dateien[i] = dateien[i + 1];
								dateien[i + 1] = help;
								sortiert = false;
							}
						}
					}
				} while (sortiert == false);
			} catch {
				// After this message is confirmed, the UI is restored and the worker returns
				// without renaming anything.
				if (MessageBox.Show("Es wurde keine Datei mit der Endung \"" + endung + "\" im Quellordner gefunden.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK) {
					this.BeginInvoke(new TextDelegate(SetMouse));
					this.textBox_log.BeginInvoke(new TextDelegate(SetTextBoxMouse));
					this.textBox_log.BeginInvoke(new TextDelegate(SetTextEnde));
					this.button_ok.BeginInvoke(new TextDelegate(SetOk));
					this.button_abbrechen.BeginInvoke(new TextDelegate(SetAbbrechen));
					return;
				}
			}
			// One # followed by stellen zeros, so stellen 3 gives #000 and 7 prints as 007, while
			// 1234 still prints in full.
			string nullen = "#";
			for (int number = 0; number < this.stellen; number++) {
				nullen +=  0;
			}
			// Reverse mode counts for_i down from (count - 1) * counterstep; 3 files with start 1
			// and step 2 give 5, 3, 1 to the sorted files, forward mode gives 1, 3, 5.
			if (invers) {
				for_step = -counterstep;
				for (for_i = (dateien.Length - 1) * counterstep; for_i >= 0; for_i += for_step) {
					datei_neu = this.anfang + (this.start + for_i).ToString(nullen) + this.ende;
					this.durchlauf++;
					// Invoke waits until the log line is written, so SetText sees this iteration's
					// durchlauf and datei_neu before they change.
					this.textBox_log.Invoke(new TextDelegate(SetText));
					try {
						// The target keeps the source file's folder and replaces only the name.
						File.Move(dateien[durchlauf - 1], dateien[durchlauf - 1].Substring(0, dateien[durchlauf - 1].LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar + datei_neu);
					}
					catch (FileNotFoundException) {
						// Once the error message is confirmed, break stops the remaining renames;
						// files already moved keep their new names.
						if (MessageBox.Show ("Source file does not exist.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK) {
							break;
						}
					}
					catch (IOException) {
						if (MessageBox.Show ("Destination not acceptable.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK) {
							break;
						}
					}
					catch (SecurityException) {
						if (MessageBox.Show ("You do not have permission for this operation.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK) {
							break;
						}
					}
					catch (Exception e) {
						if (MessageBox.Show("File rename failed, reason: \r\n" + e.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK) {
							break;
						}
					}
				}
			}
			else {
				for_step = counterstep;
				for (for_i = 0; for_i < dateien.Length * counterstep;  for_i += for_step) {
					datei_neu = this.anfang + (this.start + for_i).ToString(nullen) + this.ende;
					this.durchlauf++;
					this.textBox_log.Invoke(new TextDelegate(SetText));
					try {
						File.Move(dateien[durchlauf - 1], dateien[durchlauf - 1].Substring(0, dateien[durchlauf - 1].LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar + datei_neu);
					}
					catch (FileNotFoundException) {
						if (MessageBox.Show ("Source file does not exist.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK) {
							break;
						}
					}
					catch (IOException) {
						if (MessageBox.Show ("Destination not acceptable.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK) {
							break;
						}
					}
					catch (SecurityException) {
						if (MessageBox.Show ("You do not have permission for this operation.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK) {
							break;
						}
					}
					catch (Exception e) {
						if (MessageBox.Show("File rename failed, reason: \r\n" + e.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error) == DialogResult.OK) {
							break;
						}
					}
				}
			}
			// BeginInvoke queues the cursor, button and end-marker updates on the UI thread
			// without waiting.
			this.BeginInvoke(new TextDelegate(SetMouse));
			this.textBox_log.BeginInvoke(new TextDelegate(SetTextBoxMouse));
			this.textBox_log.BeginInvoke(new TextDelegate(SetTextEnde));
			this.button_ok.BeginInvoke(new TextDelegate(SetOk));
			this.button_abbrechen.BeginInvoke(new TextDelegate(SetAbbrechen));
		}
		private void SetText()
		{
			// The range check keeps the index inside dateien.
			if (this.durchlauf >= 1 && this.durchlauf <= this.dateien.Length) {
				this.textBox_log.Text = this.textBox_log.Text + "\r\n" + this.durchlauf + ": " + dateien[this.durchlauf - 1].Substring(dateien[this.durchlauf - 1].LastIndexOf(Path.DirectorySeparatorChar) + 1) + " --> " + this.datei_neu;
			}
		}
		private void SetTextEnde()
		{
			this.textBox_log.Text += "\r\n------------------------------------\r\nUmbenennen beendet!";
		}
		private void SetMouse()
		{
			this.Cursor = Cursors.Default;
		}
		private void SetTextBoxMouse()
		{
			this.textBox_log.Cursor = Cursors.Default;
		}
		private void SetOk()
		{
			this.button_ok.Enabled = true;
		}
		private void SetAbbrechen()
		{
			this.button_abbrechen.Enabled = false;
		}
		/// <summary>
		/// Parameterless signature shared by all Set methods passed to Invoke and BeginInvoke.
		/// </summary>
		private delegate void TextDelegate();

		private void button_ok_Click(object sender, System.EventArgs e)
		{
			this.Dispose(true);
		}

		/// <summary>
		/// Already on the UI thread, so after aborting a live worker it resets the controls
		/// directly.
		/// </summary>
		private void button_abbrechen_Click(object sender, System.EventArgs e)
		{
			if (this.thread != null) {
				if (this.thread.IsAlive) {
					this.thread.Abort();
				}
			}
			this.textBox_log.Text += "\r\n------------------------------------\r\nUmbenennen abgebrochen!";
			SetMouse();
			SetTextBoxMouse();
			SetOk();
			SetAbbrechen();
		}
	}
}
