#!/usr/bin/env python3
# Stand-in for the maker's help desk, the error-reporting server (appSetting HelpDeskErrorReportingURL)
# that the error page's report button (ErrorPage.btnReport_Click) and the feedback page (SendFeedback.aspx)
# post their form to: an outside server that can't be had here. It takes each posted form (Description,
# Version, UILang, CName, LDate, MDate, UName ...) and keeps it, appended to a text file a reader can open
# (one "Name: value" line a field, a line of dashes after each report), then thanks the sender.
# Usage: helpdesk.py HOST PORT FILE
import sys
from datetime import datetime
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qsl


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length') or 0)).decode('utf-8', 'replace')
        lines = ['Received: %s' % datetime.now().strftime('%Y-%m-%d %H:%M:%S')]
        for name, value in parse_qsl(body, keep_blank_values=True):
            lines.append('%s: %s' % (name, value))
        with open(FILE, 'a', encoding='utf-8') as f:
            f.write('\n'.join(lines) + '\n' + '-' * 40 + '\n')
        data = '<html><body><p>Thank you, the report is received.</p></body></html>'.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/html; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    FILE = sys.argv[3]
    HTTPServer((sys.argv[1], int(sys.argv[2])), Handler).serve_forever()
