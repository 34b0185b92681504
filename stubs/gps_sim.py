#!/usr/bin/env python3
"""Stand-in for a u-blox 5 GPS receiver on a serial port (answers ublox5Dialog).

Start: python3 stubs/gps_sim.py [--lat 47.2855] [--lon 8.5652] [--radius 200] [--period 120]
       [--rate 1] [--every 60] [--lost 10]
The first stdout line is the pseudo-terminal path to connect to (type "UBlox5").
It moves along a circle of --radius metres around --lat/--lon, once per --period seconds, and
sends GGA, GLL, RMC, VTG, GSA and GSV sentences ($GP talker, checksums, CR LF) --rate times a
second. Every --every seconds the fix is lost for --lost seconds: the position stays at the
last fix, GLL/RMC status 'V', GGA quality 0, GSA 1 (no fix). Input is read and ignored.
"""
import argparse, math, os, select, time
from datetime import datetime, timezone
from sparrow_sim import open_pty, pending


def nmea(body):
    cs = 0
    for c in body:
        cs ^= ord(c)
    return "$%s*%02X\r\n" % (body, cs)


def dm(deg, width):
    d = int(abs(deg))
    return "%0*d%08.5f" % (width, d, (abs(deg) - d) * 60)


def sentences(o, t, fix, pos):
    now = datetime.now(timezone.utc)
    hms, dmy = now.strftime("%H%M%S.") + "%02d" % (now.microsecond // 10000), now.strftime("%d%m%y")
    lat, lon, kn, course, alt = pos
    la, lo = dm(lat, 2) + (",N" if lat >= 0 else ",S"), dm(lon, 3) + (",E" if lon >= 0 else ",W")
    sv = [(n, (20 + 7 * n + int(t / 60)) % 80 + 5, (37 * n + int(t / 20)) % 360, 30 + (n * 3 + int(t)) % 15)
          for n in (2, 5, 9, 12, 15, 17, 21, 26, 29)]
    used = [s[0] for s in sv] if fix else []
    st, md = ("A", "A") if fix else ("V", "N")
    out = [nmea("GPGGA,%s,%s,%s,%d,%02d,%.2f,%.1f,M,48.0,M,," % (hms, la, lo, 1 if fix else 0, len(used),
                1.01 if fix else 99.99, alt)),
           nmea("GPGLL,%s,%s,%s,%s,%s" % (la, lo, hms, st, md)),
           nmea("GPRMC,%s,%s,%s,%s,%.3f,%.2f,%s,,,%s" % (hms, st, la, lo, kn, course, dmy, md)),
           nmea("GPVTG,%.2f,T,,M,%.3f,N,%.3f,K,%s" % (course, kn, kn * 1.852, md)),
           nmea("GPGSA,A,%d,%s,%s" % (3 if fix else 1, ",".join(["%02d" % u for u in used] + [""] * (12 - len(used))),
                "1.80,1.01,1.49" if fix else "99.99,99.99,99.99"))]
    for i in range(0, len(sv), 4):
        out.append(nmea("GPGSV,%d,%d,%02d," % ((len(sv) + 3) // 4, i // 4 + 1, len(sv)) +
                        ",".join("%02d,%02d,%03d,%s" % (n, e, a, c if fix else "") for n, e, a, c in sv[i:i + 4])))
    return "".join(out)


def main():
    p = argparse.ArgumentParser(description="u-blox 5 GPS stand-in on a pseudo-terminal")
    p.add_argument("--lat", type=float, default=47.2855, help="centre latitude (deg)")
    p.add_argument("--lon", type=float, default=8.5652, help="centre longitude (deg)")
    p.add_argument("--radius", type=float, default=200, help="circle radius (m)")
    p.add_argument("--period", type=float, default=120, help="seconds per circle")
    p.add_argument("--alt", type=float, default=500, help="altitude (m)")
    p.add_argument("--rate", type=float, default=1, help="sentence groups per second")
    p.add_argument("--every", type=float, default=60, help="the fix is lost every ... s")
    p.add_argument("--lost", type=float, default=10, help="for ... s")
    o = p.parse_args()
    m, s = open_pty()
    start, due, pos = time.time(), time.time(), None
    while True:
        if select.select([m], [], [], max(0, due - time.time()))[0]:
            try:
                os.read(m, 4096)
            except OSError:
                pass
        if time.time() < due:
            continue
        due += 1 / o.rate
        t = time.time() - start
        fix = t % o.every < o.every - o.lost
        if fix or pos is None:
            w = 2 * math.pi * t / o.period
            lat = o.lat + o.radius * math.sin(w) / 111320
            lon = o.lon + o.radius * math.cos(w) / (111320 * math.cos(math.radians(o.lat)))
            pos = (lat, lon, 2 * math.pi * o.radius / o.period * 1.94384, round(-math.degrees(w), 2) % 360, o.alt)
        if pending(s) < 2048:
            try:
                os.write(m, sentences(o, t, fix, pos).encode())
            except OSError:
                pass


if __name__ == "__main__":
    main()
