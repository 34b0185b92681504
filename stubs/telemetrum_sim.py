#!/usr/bin/env python3
"""Stand-in for a Telemetrum-type flight computer on a serial port (for telemetrumDialog).

Start: python3 stubs/telemetrum_sim.py [--apogee 1000] [--main 500] [--pad-time 10] [--rate 1]
The first stdout line is the pseudo-terminal path to connect to (type "Telemetrum").
It flies one simulated flight after another (pad, boost, coast, drogue, main, landed, then pad
again) and sends a status line --rate times a second, for example
  "state boost time 0.8 alt 64 ft speed 143 ft/s batt 3.98 V flight 1"
(time counts from launch, negative on the pad). Each received character is a command:
  s  one status line now;  v  "version 1.0 serial 1001";  ?  "commands: s v ?"
Lines end in CR LF.
"""
import argparse, os, select, time
from sparrow_sim import fly, open_pty, pending


def main():
    p = argparse.ArgumentParser(description="Telemetrum-type flight computer stand-in on a pseudo-terminal")
    p.add_argument("--apogee", type=float, default=1000, help="apogee of each flight (ft)")
    p.add_argument("--main", type=float, default=500, help="main deployment height (ft AGL)")
    p.add_argument("--pad-time", type=float, default=10, help="seconds on the pad and landed")
    p.add_argument("--rate", type=float, default=1, help="status lines per second")
    o = p.parse_args()
    m, s = open_pty()
    path = fly(o.apogee, o.main)
    cycle = o.pad_time + path[-1][0] + o.pad_time
    start, due = time.time(), time.time()

    def status():
        t = (time.time() - start) % cycle - o.pad_time
        n = int((time.time() - start) // cycle) + 1
        if t < 0:
            h, v, ev = 0.0, 0.0, 0
        else:
            _, h, v, ev = path[min(len(path) - 1, 10 + int(t * 10))]
        state = ("landed" if ev & 16 else "main" if ev & 8 else "drogue" if ev & 4 else
                 "coast" if ev & 2 else "boost" if ev & 1 else "pad")
        batt = 4.1 - (time.time() - start) / 36000 - (0.12 if state == "boost" else 0)
        return "state %s time %.1f alt %d ft speed %d ft/s batt %.2f V flight %d" % (state, t, h, v, batt, n)

    while True:
        out = ""
        if select.select([m], [], [], max(0, due - time.time()))[0]:
            try:
                data = os.read(m, 4096).decode("latin-1")
            except OSError:
                data = ""
            for c in data:
                out += {"s": status(), "v": "version 1.0 serial 1001", "?": "commands: s v ?"}.get(c, "")
                out += "\r\n" if c in "sv?" else ""
        if time.time() >= due:
            due += 1 / o.rate
            out += status() + "\r\n"
        if out and pending(s) < 2048:
            try:
                os.write(m, out.encode())
            except OSError:
                pass


if __name__ == "__main__":
    main()
