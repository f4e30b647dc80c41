#!/usr/bin/env python3
# Stand-in for the public company register that the subjects register client (Talteria.SubjectsRegisterClient) asks over HTTP:
# an outside server that can't be had here. It answers from the companies of its own data file
# (companies.tsv beside it: registration number, name, founding date, street, city, district,
# postcode, tax number) in the forms the two clients read:
#   GET /res?ico=N   the subject data as XML whose elements carry the literal prefix D: (D:OF name,
#                    D:DV founding date yyyy-MM-dd, D:N city, D:NCO district, D:NU street, D:PSC
#                    postcode; each parent's first child is an id, which MfcrResClient reads
#                    and leaves aside); an unknown number gives an error report (D:E)
#   GET /list?ico=N  a page linking the subject's VAT entry (&dic=<tax number without its
#                    country prefix>"); an unknown number gives a page without it
# Usage: register.py HOST PORT
import csv, os, sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import urlparse, parse_qs
from xml.sax.saxutils import escape

DATA = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'companies.tsv')


def companies():
    with open(DATA, encoding='utf-8') as f:
        return {row['ico']: row for row in csv.DictReader(f, delimiter='\t')}


def element(name, value):
    return '<D:%s>%s</D:%s>' % (name, escape(value), name)


def subject_xml(ico, company):
    if company is None:
        body = element('Id', '1') + '<D:E>' + element('EK', '1') + element('ET', 'Subject %s not found' % ico) + '</D:E>'
    else:
        address = element('Id', '1') + element('N', company['city']) + element('NCO', company['district']) \
            + element('NU', company['street']) + element('PSC', company['postcode'])
        body = element('Id', '1') + '<D:Subject>' + element('ICO', ico) + element('OF', company['name']) \
            + element('DV', company['founded']) + '<D:Address>' + address + '</D:Address></D:Subject>'
    return '<?xml version="1.0" encoding="UTF-8"?><D:Response xmlns:D="urn:company-register:data">' + body + '</D:Response>'


def list_page(ico, company):
    if company is None or not company['dic']:
        return '<html><body><p>No subject %s.</p></body></html>' % escape(ico)
    dic = company['dic'][2:] if company['dic'][:2].isalpha() else company['dic']
    return '<html><body><a href="/vat?ico=%s&dic=%s">%s</a></body></html>' % (escape(ico), escape(dic), escape(company['name']))


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        ico = (parse_qs(url.query).get('ico') or [''])[0]
        company = companies().get(ico)
        if url.path == '/res':
            self.answer(subject_xml(ico, company), 'text/xml; charset=utf-8')
        elif url.path == '/list':
            self.answer(list_page(ico, company), 'text/html; charset=utf-8')
        else:
            self.send_error(404)

    def answer(self, text, content_type):
        data = text.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    HTTPServer((sys.argv[1], int(sys.argv[2])), Handler).serve_forever()
