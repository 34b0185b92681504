#!/usr/bin/env python3
"""Stands in for a Raven altimeter on a serial port. It opens a pseudo-terminal, prints
its path as the first stdout line and answers from its own state: on connect "#R", "#D", "#Axis"
lines, then 18-field live lines (time, axial, lateral, current, 4 output mV, 0, 0, battery mV,
pressure atm x25000, temperature x100, 0, filtered axial, filtered lateral, altitude ft, bank) five
times a second. One character per command: digits select a bank, w waits, d answers the bank's
status "O" + 29 values (firmware < 2.0: after 704 "b <v>" lines; bank 0: the configuration
listing), D sends "#Begin", the bank's flight as live lines (time from launch; bank 0: the "O"
status lines of banks 0-5), "#End" and the battery report "b <mV>" that ends the download, E
erases the bank, P + 68 hex digits (17 words) programs the configuration. F arms the flight test:
altitude lines (ft AGL) ten times a second; I starts and O stops its motor, b leaves it; on
landing the flight is recorded in a free (or the oldest) bank. C starts calibrating (raw
axial/lateral counts), U takes the arrow-up reading (the unit is then held arrow down), N takes
that one and stores the calibration (the "Cal" row of the listing), w drops it.
Usage: python3 raven_sim.py [--apogee FT [FT ...]] [--firmware 2.3]"""
import argparse, random
from parrot_sim import DT, G, MAIN_FT, MAIN_RATE, PAD_FT, Parrot, atm, serve, temp_f

SERIAL, THRUST_G, DESCENT = 12345, 3.0, 150.0


class Raven(Parrot):
    period, payload_len = 0.2, 68
    WORDS = [0x76ED, 0x72ED, 0x76DF, 0xE6EF, 6, 25, 188, 188, 48, 0, 0, 0, 2, 0, 0, 0, 0]

    def __init__(self, apogees, firmware):
        super().__init__(apogees)
        self.firmware, self.counters = firmware, {b: 10 + b for b in self.flights}
        self.test, self.cal, self.calib = None, 0, [2000, 480, 2000, 480]

    def connect(self, now):
        super().connect(now)
        self.bank, self.t0, self.test, self.cal = 1, now, None, 0
        for s in ("#R %g" % self.firmware, "#D Mar 12 2012 10:15:00", "#Axis 2"):
            self.send(s)

    def command(self, c, now):
        if c == "D":
            data = [self.status(b) for b in range(6)] if self.bank == 0 else self.data(self.flights.get(self.bank, []))
            self.dump = iter(["#Begin"] + data + ["#End", "b\t9000"])
        elif c == "F":
            self.test, self.motor, self.h, self.v, self.ev, self.rec, self.tf, self.next = "armed", False, 0.0, 0.0, 0, [], 0.0, now
        elif self.test and c in "IOb":
            if c == "b":
                self.test, self.next = None, now
            elif c == "I" and self.test == "armed":
                self.test, self.motor = "flying", True
            elif c == "O":
                self.motor = False
        elif c in "CUN" and (c == "C" or self.cal):
            if c == "U":
                self.up = self.raw()
            if c == "N":
                down = self.raw()
                self.calib = [(self.up[0] + down[0]) // 2, (self.up[0] - down[0]) // 2, (self.up[1] + down[1]) // 2, self.calib[3]]
            self.cal = {"C": 1, "U": -1, "N": 0}[c]
        else:
            self.cal = 0 if c == "w" else self.cal
            super().command(c, now)

    def program(self, now):
        s = self.payload.decode("latin-1")
        self.payload = bytearray(bytes.fromhex(s[:len(s) // 4 * 4]))
        super().program(now)

    def raw(self):
        return [2048 + self.cal * 500 + random.randint(-2, 2), 2048 + random.randint(-2, 2)]

    def line(self, t, h, g, ev, bank):
        ax, lat = round(g * 100) + random.randint(-2, 2), random.randint(-2, 2)
        if self.cal:
            ax, lat = self.raw()
        out = [0 if ev & 1 else 8950, 0 if ev & 2 else 8950, 8950, 8950]
        v = [ax, lat, 42] + out + [0, 0, 9000 + random.randint(-20, 20), round(atm(PAD_FT + h) * 25000),
                                   round(temp_f(PAD_FT + h) * 100), 0, ax, lat, round(PAD_FT + h), bank]
        return "%.2f\t" % t + "\t".join(map(str, v))

    def wait_line(self, now):
        return self.line(now - self.t0, 0.0, 1.0, 0, self.bank)

    def tick(self, now):
        if not self.test:
            return super().tick(now)
        if now < self.next:
            return
        self.next = now + 0.1
        if self.test == "landed":
            free = [b for b in range(1, 6) if b not in self.flights]
            self.bank = free[0] if free else min(self.counters, key=self.counters.get)
            self.counters[self.bank] = max(self.counters.values(), default=10) + 1
            self.flights[self.bank], self.test = self.rec, None
            return
        if self.test == "flying":
            a = (THRUST_G - 1) * G if self.motor else -G
            self.v = max(self.v + a * 0.1, -DESCENT)
            self.h = max(self.h + self.v * 0.1, 0.0)
            self.ev |= (1 if self.v < 0 else 0) | (2 if self.ev and self.h <= MAIN_FT else 0)
            self.rec.append((round(self.tf, 3), self.h, self.v, THRUST_G if self.motor else 0.0 if self.v > -DESCENT else 1.0, self.ev))
            self.tf += 0.1
            if not self.h:
                self.test, self.next = "landed", now + 1.0
        self.send("%d" % round(self.h))

    def values(self, bank):
        if bank == 0:
            flown = [self.counters[b] if b in self.flights else 0 for b in range(1, 6)]
            return self.words + [PAD_P, PAD_T, 9000, 2, 23, SERIAL] + flown + [len(self.flights)]
        f = self.flights.get(bank)
        if not f:
            return [-1] * 29
        apo = max(f, key=lambda r: r[1])
        return [len(f), round(apo[1]), self.counters[bank], round(apo[0] * 1000), round(max(r[2] for r in f)),
                round(max(r[3] for r in f) * 100), round(f[-1][0] * 10)] + self.words + [PAD_P, PAD_T, 9000, round(DT * 1000), MAIN_RATE]

    def status(self, bank):
        return "O\t" + "\t".join("%d" % v for v in self.values(bank))

    def data(self, f):
        return [self.line(t, h, g, ev, self.bank) for t, h, v, g, ev in f]

    def dump_lines(self):
        if self.bank:
            old = ["b\t%d" % (9000 if self.bank in self.flights else -1)] * (704 if self.firmware < 2.0 else 0)
            return old + [self.status(self.bank)]
        w = self.words if self.firmware >= 2.0 else self.words[:7] + self.words[8:13] + (self.words[13:] if self.firmware >= 1.5 else [])
        return ["Unit\t%d\t%g" % (SERIAL, self.firmware), "Counters\t" + "\t".join("%d" % v for v in self.values(0)[23:28]),
                "Cal\t" + "\t".join(map(str, self.calib)), "\t".join(map(str, w)), "Pad\t%d\t%d" % (PAD_P, PAD_T)]


PAD_P, PAD_T = round(atm(PAD_FT) * 25000), round(temp_f(PAD_FT) * 100)

if __name__ == "__main__":
    p = argparse.ArgumentParser()
    p.add_argument("--apogee", type=float, nargs="+", default=[1500, 900], help="apogee (ft) of the flight in bank 1, 2, ...")
    p.add_argument("--firmware", type=float, default=2.3, help="firmware version it reports")
    a = p.parse_args()
    serve(Raven(a.apogee, a.firmware))
