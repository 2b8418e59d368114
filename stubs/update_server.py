#!/usr/bin/env python3
"""Stand-in for the update feed: serves /version.txt on 127.0.0.1.

Usage: python3 stubs/update_server.py PORT VERSION
then start the program with FLIGHTDECK_UPDATE_URL=http://127.0.0.1:PORT/version.txt
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer

port, version = int(sys.argv[1]), sys.argv[2]


class VersionHandler(BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path != "/version.txt":
            self.send_error(404)
            return
        body = version.encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


HTTPServer(("127.0.0.1", port), VersionHandler).serve_forever()
