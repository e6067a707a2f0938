/*
 * Checks the version dialog against a local HTTP server run from a Python script in the temporary
 * folder, which hands out massrename/version.txt with the version on its first line and the
 * download link on its second. The same version shows no link, a newer one shows it, and once the
 * server is killed the dialog reports that no connection could be made.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace MassRename.Tests
{
	public class VersionCheckTests
	{
		[Fact]
		public void Versions_Check_ueber_den_Update_Server()
		{
			string ordner = Fenster.Ordner();
			Directory.CreateDirectory(Path.Combine(ordner, "massrename"));
			string versionsdatei = Path.Combine(ordner, "massrename", "version.txt");
			// Port 0 lets the system choose a free port, which is closed again so the server can
			// bind it; every web request is then sent to it as proxy.
			TcpListener frei = new TcpListener(IPAddress.Loopback, 0);
			frei.Start();
			int port = ((IPEndPoint)frei.LocalEndpoint).Port;
			frei.Stop();
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);

			ProcessStartInfo psi = new ProcessStartInfo("python3", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/update-server/server.py") + "\" " + port);
			psi.WorkingDirectory = ordner;
			psi.UseShellExecute = false;
			using (Hauptfenster hf = Fenster.Starten(ordner)) {
				Process server = Process.Start(psi);
				try {
					// Waits until the server accepts TCP connections before the first check.
					Assert.True(Fenster.Warten(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }));

					File.WriteAllText(versionsdatei, "1.03\nhttp://download.example/MassRename-1.03.zip\n");
					using (VersionCheck vc = Pruefen(hf)) {
						Assert.Equal("Sie nutzen momentan die aktuellste Version 1.03", vc.text_label.Text);
						Assert.False(vc.download_linkLabel.Visible);
					}

					File.WriteAllText(versionsdatei, "1.04\nhttp://download.example/MassRename-1.04.zip\n");
					using (VersionCheck vc = Pruefen(hf)) {
						Assert.Equal("Es ist eine neuere Version 1.04 verfügbar.", vc.text_label.Text);
						Assert.True(vc.download_linkLabel.Visible);
						Assert.Equal("http://download.example/MassRename-1.04.zip", vc.download_link);
					}
				}
				finally {
					server.Kill();
					server.WaitForExit();
				}
				using (VersionCheck vc = Pruefen(hf))
					Assert.StartsWith("Es konnte leider keine Verbindung zum Server aufgebaut werden.", vc.text_label.Text);
			}
		}

		static VersionCheck Pruefen(Hauptfenster hf)
		{
			Fenster.Feld<MenuItem>(hf, "menuItem_version").PerformClick();
			VersionCheck vc = Application.OpenForms.OfType<VersionCheck>().Single();
			// The dialog's title leaves its waiting text once the check has finished.
			Assert.True(Fenster.Warten(() => vc.Text != "Versionsprüfung - Einen moment bitte..."));
			return vc;
		}
	}
}
