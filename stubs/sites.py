#!/usr/bin/env python3
"""Stand-in for the two sites that src/OnlyTV.cs requests: the channel site (only-tv.org) and its
streaming server (cdnpotok.com). Not the real sites: it serves a small table of channels below.

Run as `python3 stubs/sites.py PORT`. It listens on 127.0.0.1:PORT as an HTTP proxy, so the program
reaches it through the http_proxy setting and no address in the code changes."""
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

SITE, STREAMS = "only-tv.org", "cdnpotok.com"

# page name on the site: (channel name, path of its player page on the streaming server or None
# when it has none, whether that page carries a file entry)
CHANNELS = {
    "tnt": ("ТНТ", "onlytv/tnt", True),
    "muz-tv": ("Муз-ТВ", "onlytv/muztv", True),
    "sts": ("СТС", "onlytv/sts", False),
    "zvezda": ("Звезда", None, False),
}


def root_page():
    cells = "".join('<td><a href="/%s.html"><img title="%s смотреть онлайн"></a></td>' % (page, name)
                    for page, (name, _, _) in CHANNELS.items())
    return '<html><body><div id="vkl"><table><tbody><tr>%s</tr></tbody></table></div></body></html>' % cells


def player_page(path, referer):
    for page, (_, player, has_file) in CHANNELS.items():
        if player == path and referer == "http://%s/%s.html" % (SITE, page):
            options = 'id:"player", '
            if has_file:
                options += 'file:"http://hls.%s/%s/index.m3u8", ' % (STREAMS, player)
            return '<html><body><script>new Playerjs({%sposter:"/poster/%s.jpg"});</script></body></html>' % (options, page)
    return None


class Proxy(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        body = None
        if url.hostname == SITE and url.path in ("", "/"):
            body = root_page()
        elif url.hostname == STREAMS and url.path.endswith(".php"):
            body = player_page(url.path[1:-4], self.headers.get("Referer"))
        if body is None:
            self.send_error(404)
            return
        data = body.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/html; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Proxy).serve_forever()
