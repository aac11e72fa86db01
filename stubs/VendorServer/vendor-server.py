#!/usr/bin/env python3
"""Stand-in for the vendor's HTTP servers: the update server with its licence check, the
telemetry (call-home) receiver and the latest-builds list, on localhost.

    vendor-server.py <run-folder> <port>

It serves the folder <run-folder>/vendor, laid by setup/setup.sh. As an HTTP proxy (the
registry's updates proxy) it takes a request for any address by its path:

POST /license    The auto-update's LicenseUrl. The form's "path" names a file under
                 vendor/updates. Version information (.txt, .xml) is handed on with 303 See Other,
                 so the client reads it in the answer; anything else (archives, xdelta diffs) with
                 307, which keeps the POST, and a POST to a file's address is answered with no
                 content: the client fetches the file by GET from the address it was handed on to.
                 The online licence check reads the answer for an archive: it is always empty, so
                 the licence is always refused. This server holds no licences and reads no key.
GET /<path>      A file of vendor/, with Range (206, Content-Range) for resumed downloads, e.g.
                 /updates/wg/WebGrade_current_revision.txt or /Buildscheck/latestbuilds.dat.
POST /<other>    A call-home or telemetry request (e.g. /telemetry): each body is stored as
                 vendor/telemetry/<n>.txt, in the order received; the answer is empty.
"""
import os
import re
import sys
import threading
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

root = os.path.join(os.path.abspath(sys.argv[1]), "vendor")
lock = threading.Lock()


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def body(self):
        return self.rfile.read(int(self.headers.get("Content-Length") or 0))

    def answer(self, code, headers=(), content=b""):
        self.send_response(code)
        for name, value in headers:
            self.send_header(name, value)
        self.send_header("Content-Length", str(len(content)))
        self.end_headers()
        self.wfile.write(content)

    def file(self):
        path = os.path.normpath(urllib.parse.unquote(urllib.parse.urlsplit(self.path).path)).lstrip("/")
        full = os.path.join(root, path)
        return full if not path.startswith("..") and os.path.isfile(full) else None

    def do_GET(self):
        full = self.file()
        if full is None:
            return self.answer(404)
        with open(full, "rb") as f:
            content = f.read()
        match = re.match(r"bytes=(\d+)-$", self.headers.get("Range") or "")
        if match and int(match.group(1)) < len(content):
            start = int(match.group(1))
            return self.answer(206, [("Content-Range", "bytes %d-%d/%d" % (start, len(content) - 1, len(content)))], content[start:])
        self.answer(200, [], content)

    def do_POST(self):
        content = self.body()
        route = urllib.parse.urlsplit(self.path).path.rstrip("/")
        if route == "/license":
            form = urllib.parse.parse_qs(content.decode("latin-1"))
            path = form.get("path", [""])[0].replace("\\", "/").lstrip("/")
            location = "/updates/" + urllib.parse.quote(path)
            code = 303 if os.path.splitext(path)[1].lower() in (".txt", ".xml") else 307
            return self.answer(code, [("Location", location)])
        if route.startswith("/updates/"):
            # A POST to a file's address: files are given by GET only.
            return self.answer(200)
        folder = os.path.join(root, "telemetry")
        with lock:
            os.makedirs(folder, exist_ok=True)
            name = os.path.join(folder, "%d.txt" % (len(os.listdir(folder)) + 1))
            with open(name, "wb") as f:
                f.write(content)
        self.answer(200)

    def log_message(self, format, *args):
        sys.stderr.write("%s %s\n" % (self.log_date_time_string(), format % args))
        sys.stderr.flush()


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[2])), Handler).serve_forever()
