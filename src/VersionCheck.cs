/*
 * Checks online whether a newer release exists: start_check shows the form and starts
 * LoadInOwnThread, which reads the first two lines of the text file at URL as the latest version
 * and its download link. SetText then runs on the UI thread and compares that version with
 * version_akt, which the caller must set before starting, showing a match, a connection error, or
 * an offer with the download link.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;
using System.IO;
using System.Threading;

namespace MassRename
{
	public class VersionCheck : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label titel_label;
		private System.Windows.Forms.Button ok_button;
		public System.Windows.Forms.Label text_label;
		public string URL = "http://www.updates.example/massrename/version.txt";
		public string version = "";
		public string download_link = "";
		public string version_akt = "";
		/// <summary>
		/// Set by the worker when reading fails; read by SetText.
		/// </summary>
		private bool error = false;
		public System.Windows.Forms.LinkLabel download_linkLabel;
		private Thread thread;

		public VersionCheck()
		{
			InitializeComponent();
		}
		
		protected override void Dispose( bool disposing ) 
		{
			base.Dispose( disposing );
		}


		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VersionCheck));
			this.text_label = new System.Windows.Forms.Label();
			this.titel_label = new System.Windows.Forms.Label();
			this.ok_button = new System.Windows.Forms.Button();
			this.download_linkLabel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// text_label
			// 
			this.text_label.BackColor = System.Drawing.Color.Transparent;
			this.text_label.Location = new System.Drawing.Point(8, 32);
			this.text_label.Name = "text_label";
			this.text_label.Size = new System.Drawing.Size(312, 40);
			this.text_label.TabIndex = 0;
			this.text_label.Text = "[text_label]";
			this.text_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// titel_label
			// 
			this.titel_label.BackColor = System.Drawing.Color.Transparent;
			this.titel_label.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.titel_label.Location = new System.Drawing.Point(8, 8);
			this.titel_label.Name = "titel_label";
			this.titel_label.Size = new System.Drawing.Size(312, 24);
			this.titel_label.TabIndex = 1;
			this.titel_label.Text = "Versionsprüfung";
			this.titel_label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ok_button
			// 
			this.ok_button.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ok_button.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ok_button.Location = new System.Drawing.Point(120, 96);
			this.ok_button.Name = "ok_button";
			this.ok_button.Size = new System.Drawing.Size(80, 24);
			this.ok_button.TabIndex = 0;
			this.ok_button.Text = "OK";
			this.ok_button.Click += new System.EventHandler(this.ok_button_Click);
			// 
			// download_linkLabel
			// 
			this.download_linkLabel.Location = new System.Drawing.Point(8, 72);
			this.download_linkLabel.Name = "download_linkLabel";
			this.download_linkLabel.Size = new System.Drawing.Size(312, 16);
			this.download_linkLabel.TabIndex = 2;
			this.download_linkLabel.TabStop = true;
			this.download_linkLabel.Text = "Download starten";
			this.download_linkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.download_linkLabel.Visible = false;
			this.download_linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.download_linkLabel_LinkClicked);
			// 
			// VersionCheck
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(328, 125);
			this.ControlBox = false;
			this.Controls.Add(this.download_linkLabel);
			this.Controls.Add(this.ok_button);
			this.Controls.Add(this.titel_label);
			this.Controls.Add(this.text_label);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "VersionCheck";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Versionsprüfung";
			this.TopMost = true;
			this.ResumeLayout(false);
		}


		
		private void download_linkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			this.Visible = false;
			if (this.download_link != null && (this.download_link.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || this.download_link.StartsWith("https://", StringComparison.OrdinalIgnoreCase))) {
				Process.Start(this.download_link);
			}
		}

		/// <summary>
		/// Serves as cancel while loading: a running worker is aborted before the form is disposed.
		/// </summary>
		private void ok_button_Click(object sender, System.EventArgs e)
		{
			if (thread != null) {
				if (thread.IsAlive) {
					thread.Abort();
				}
			}
			this.Dispose(true);
		}

		public void start_check()
		{
			this.ok_button.Text = "Abbrechen";
			this.Visible = true;
			this.Text = "Versionsprüfung - Einen moment bitte...";
			this.text_label.Text = "Die Verbindung zum Server wird soeben hergestellt.\r\n\r\nEinen moment bitte...";
			thread = new Thread(new ThreadStart(LoadInOwnThread));
			thread.Start();
		}

		protected void LoadInOwnThread()
		{
			WebClient client = new WebClient();
			try {
				// Line one is the version, line two the link; a missing line yields null.
				using (StreamReader reader = new StreamReader(client.OpenRead(URL))) {
					this.version = reader.ReadLine();
					this.download_link = reader.ReadLine();
				}
			}
			catch (WebException) {
				this.error = true;
			}
			catch (IOException) {
				this.error = true;
			}
			// Hands the result display to the UI thread that owns the labels.
			this.text_label.BeginInvoke(new TextDelegate(this.SetText));
		}

		private void SetText()
		{
			this.ok_button.Text = "OK";
			// The match check runs first, so the error text appears only when version_akt differs
			// from whatever version holds after the attempt.
			if (this.version_akt == this.version) {
				this.Text = "Versionsprüfung";
				this.text_label.ForeColor = Color.Green;
				this.text_label.Text = "Sie nutzen momentan die aktuellste Version " + this.version;
			}
			else {
				if (this.error) {
					this.Text = "Versionsprüfung - Fehler!";
					this.text_label.ForeColor = Color.Black;
					this.text_label.Text = "Es konnte leider keine Verbindung zum Server aufgebaut werden. Bitte überprüfen Sie Ihre Internetverbindung und Firewalleinstellungen.";
				}
				else {
					this.Text = "Versionsprüfung";
					this.text_label.ForeColor = Color.Red;
					this.text_label.Text = "Es ist eine neuere Version " + this.version + " verfügbar.";
					this.download_linkLabel.Visible = true;
				}
			}
		}
		private delegate void TextDelegate();
	}
}
