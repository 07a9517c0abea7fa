#!/usr/bin/env python3
"""Stand-in for the search engines SmartMove reads (Google, Bing, Yahoo, Ask) and for the web sites
their results lead to. It is an HTTP proxy on 127.0.0.1: the program reaches it through http_proxy.
For an engine's host it searches the pages under web/ for the query's words and answers a results
page, ten results a page, in the shape Spider's reader of that engine expects. Every other host is
served from web/<host>/, 404 where no file is.
Usage: python3 searchengines.py [port]
"""
import html, os, re, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, urlsplit

WEB = os.path.join(os.path.dirname(os.path.abspath(__file__)), "web")
ENGINES = {"www.google.com": ("q", "start"), "www.bing.com": ("q", "first"),
           "search.yahoo.com": ("p", "b"), "www.ask.com": ("q", "page")}


def search(words):
    hits = []
    for host in sorted(os.listdir(WEB)):
        for folder, _, files in sorted(os.walk(os.path.join(WEB, host))):
            for name in sorted(files):
                path = os.path.join(folder, name)
                text = re.sub(r"<[^>]*>", " ", open(path, encoding="utf-8").read()).lower()
                if words and all(w in text for w in words):
                    rel = os.path.relpath(path, os.path.join(WEB, host)).replace(os.sep, "/")
                    hits.append("http://%s/%s" % (host, "" if rel == "index.html" else rel))
    return hits


def results_page(host, query):
    qname, pname = ENGINES[host]
    words = " ".join(query.get(qname, [""])).lower().split()
    hits = search(words)
    pos = int(query.get(pname, ["0"])[0] or 0)
    first = {"www.google.com": pos, "www.bing.com": pos - 1, "search.yahoo.com": pos - 1,
             "www.ask.com": (pos - 1) * 10}[host]
    first = max(first, 0)
    shown = hits[first:first + 10]
    q = quote(" ".join(words)).replace("%20", "+")
    nxt = {"www.google.com": "http://www.google.com/search?hl=en&q=%s&start=%d" % (q, first + 10),
           "www.bing.com": "/search?q=%s&amp;first=%d" % (q, first + 11),
           "search.yahoo.com": "http://search.yahoo.com/search?p=%s&b=%d" % (q, first + 11),
           "www.ask.com": "http://www.ask.com/web?q=%s&page=%d" % (q, first // 10 + 2)}[host]
    span = "%d - %d" % (first + 1, first + 10)
    head = {"www.google.com": "<p>Results <b>%s</b> of about <b>%d</b></p>" % (span, len(hits)),
            "www.bing.com": "<h1>ALL RESULTS</h1><span>%s of %d results</span>" % (span, len(hits)),
            "search.yahoo.com": "<p>%s of %d results</p>" % (span, len(hits)),
            "www.ask.com": "<p>Showing %d-%d of %d for %s</p>" % (first + 1, first + 10, len(hits), html.escape(" ".join(words)))}[host]
    rows = []
    for link in shown:
        href = link
        if host in ("search.yahoo.com", "www.ask.com"):
            href = "http://%s/r/**%s" % (host, re.sub("%[0-9A-F]{2}", lambda m: m.group().lower(), quote(link, safe="/")))
        rows.append('<li><a href="%s">%s</a></li>' % (href, html.escape(link)))
    return "<html><head><title>%s</title></head><body>%s<ol>%s</ol><a href=\"%s\">Next</a></body></html>" % (
        html.escape(" ".join(words)), head, "".join(rows), nxt)


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        host = (url.hostname or self.headers.get("Host", "").split(":")[0]).lower()
        if host in ENGINES:
            self.answer(200, results_page(host, parse_qs(url.query)).encode())
            return
        path = os.path.normpath(os.path.join(WEB, host, url.path.lstrip("/") or "index.html"))
        if path.startswith(os.path.join(WEB, host)) and os.path.isfile(path):
            self.answer(200, open(path, "rb").read())
        else:
            self.answer(404, b"<html><body>Not found</body></html>")

    def answer(self, status, body):
        self.send_response(status)
        self.send_header("Content-Type", "text/html")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8088), Handler).serve_forever()
