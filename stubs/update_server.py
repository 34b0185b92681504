#!/usr/bin/env python3
"""Stand-in for the update web server that the program's start-up update check reads.

Start: python3 stubs/update_server.py [--port 8080] [--dir FOLDER] [--publish "2030-01-01 12:00:00"]
then run the program with http_proxy=http://127.0.0.1:8080 (Mono's WebClient honours it).
It answers GET/HEAD for ordinary paths and for proxy requests (absolute URI in the request
line) alike, with the file of its folder named like the URL path's last part (404 if none).
Its first stdout line is the folder it serves. In it:
  wFIP2-ProductionBuild.txt  written by --publish, or with the current time when missing:
      PublishDate=<yyyy-MM-dd HH:mm:ss>
      SetupFile=http://www.updates.example/RenriTra/wFIP2-Setup.exe
  wFIP2-Setup.exe            a small .NET program built with mcs when missing; run, it leaves
                             wFIP2-Setup.exe.ran beside itself.
"""
import argparse, http.server, os, posixpath, subprocess, sys, tempfile, time, urllib.parse

HOST = "http://www.updates.example/RenriTra/"


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self, body=True):
        name = posixpath.basename(urllib.parse.urlsplit(self.path).path)
        f = os.path.join(self.server.folder, name)
        if not name or not os.path.isfile(f):
            self.send_error(404)
            return
        data = open(f, "rb").read()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain" if name.endswith(".txt") else "application/octet-stream")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        if body:
            self.wfile.write(data)

    def do_HEAD(self):
        self.do_GET(False)


def main():
    p = argparse.ArgumentParser(description="update server stand-in")
    p.add_argument("--port", type=int, default=8080)
    p.add_argument("--dir", help="folder to serve (default: a new temporary folder)")
    p.add_argument("--publish", help='publish date written to the build file, "yyyy-MM-dd HH:mm:ss"')
    o = p.parse_args()
    folder = o.dir or tempfile.mkdtemp(prefix="updates-")
    os.makedirs(folder, exist_ok=True)
    build = os.path.join(folder, "wFIP2-ProductionBuild.txt")
    if o.publish or not os.path.exists(build):
        with open(build, "w") as f:
            f.write("PublishDate=%s\nSetupFile=%swFIP2-Setup.exe\n" % (o.publish or time.strftime("%Y-%m-%d %H:%M:%S"), HOST))
    setup = os.path.join(folder, "wFIP2-Setup.exe")
    if not os.path.exists(setup):
        # a .NET program, which Mono starts like the program itself: it only leaves "<setup>.ran" beside it
        src = os.path.join(folder, "setup.cs")
        with open(src, "w") as f:
            f.write('class Setup { static void Main() { System.IO.File.WriteAllText('
                    'System.Reflection.Assembly.GetEntryAssembly().Location + ".ran", "setup stand-in ran\\n"); } }\n')
        subprocess.run(["mcs", "-out:" + setup, src], check=True, stdout=subprocess.DEVNULL)
    print(folder, flush=True)
    server = http.server.ThreadingHTTPServer(("127.0.0.1", o.port), Handler)
    server.folder = folder
    server.serve_forever()


if __name__ == "__main__":
    main()
