"""Stand-in for the registration web service that CallWS asks (GET RegisterInfo?regRefNo=X).

Not the real service: it answers from stubs/registrations.json, a list of registration records
with at least REG_REF_NO. Python 3 standard library only; binds 127.0.0.1.

    python3 stubs/register_service.py [PORT]     (PORT defaults to 8765, as in src/config.xml)
"""
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

RECORDS = os.path.join(os.path.dirname(os.path.abspath(__file__)), "registrations.json")


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        if url.path != "/RegisterInfo":
            return self.answer(404, {"message": "Unknown path " + url.path})
        reg_ref_no = parse_qs(url.query).get("regRefNo", [""])[0].strip()
        if not reg_ref_no:
            return self.answer(400, {"message": "regRefNo is required"})
        with open(RECORDS, encoding="utf-8") as f:
            found = [r for r in json.load(f) if r["REG_REF_NO"] == reg_ref_no]
        if not found:
            return self.answer(404, {"message": "No registration for regRefNo " + reg_ref_no})
        self.answer(200, found[0])

    def answer(self, status, body):
        data = json.dumps(body, ensure_ascii=False).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
