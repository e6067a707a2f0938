# Stand-in for the update server that VersionCheck asks (http://www.updates.example/massrename/version.txt).
# It serves the files under the current folder over HTTP on 127.0.0.1; a request a proxy gets
# (GET http://host/path) is answered by its path, so the program reaches it through http_proxy.
# Start: python3 server.py [port]   (default port 8765)
import sys
import urllib.parse
from http.server import HTTPServer, SimpleHTTPRequestHandler


class Handler(SimpleHTTPRequestHandler):
	def do_GET(self):
		self.path = urllib.parse.urlsplit(self.path).path
		super().do_GET()


port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
HTTPServer(("127.0.0.1", port), Handler).serve_forever()
