# Stand-in for the update server updates.example, which can't be had here: serves the files of
# the folder it is started in, on 127.0.0.1, at each request's URL path; a proxied request line
# carries the whole URL, so only its path part is used. Start: python3 stubs/update_server.py PORT
import sys
from http.server import HTTPServer, SimpleHTTPRequestHandler
from urllib.parse import urlsplit


class Handler(SimpleHTTPRequestHandler):
    def translate_path(self, path):
        return super().translate_path(urlsplit(path).path)


HTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
