#!/usr/bin/env python3
"""Stands in for a Raven altimeter (firmware 2.3) on a serial port (spec B.2). It opens a
pseudo-terminal, prints its path as the first stdout line and answers from its own state: on connect
"#R", "#D", "#Axis" lines, then 18-field wait lines (time, ..., bank last) five times a second.
Digits select a bank, w waits, d answers the bank's status "O" + 29 values (bank 0: the
configuration listing), D sends "#Begin", the bank's data (bank 0: the "O" status lines of banks 0-5)
and "#End", E erases the bank, P + 34 bytes (17 words, high byte first) programs the configuration.
Usage: python3 raven_sim.py [--apogee FT [FT ...]]   (one simulated flight per bank, from bank 1)"""
import random
from parrot_sim import DT, MAIN_RATE, PAD_FT, Parrot, args, atm, serve, temp_f

SERIAL = 12345
PAD_P, PAD_T = round(atm(PAD_FT) * 25000), round(temp_f(PAD_FT) * 100)


class Raven(Parrot):
    period, payload_len = 0.2, 34
    WORDS = [30313, 29259, 29274, 29274, 16976, 16464, 32336, 32336, 24646, 22624, 17004, 16492, 16508, 0, 0, 0, 0]

    def __init__(self, apogees):
        super().__init__(apogees)
        self.counters = {b: 10 + b for b in self.flights}

    def connect(self, now):
        super().connect(now)
        self.bank, self.t0 = 1, now
        for s in ("#R 2.3", "#D Mar 12 2012 10:15:00", "#Axis 2"):
            self.send(s)

    def command(self, c, now):
        if c == "D":
            data = [self.status(b) for b in range(6)] if self.bank == 0 else self.data(self.flights.get(self.bank, []))
            self.dump = iter(["#Begin"] + data + ["#End"])
        else:
            super().command(c, now)

    def wait_line(self, now):
        ax, lat = 100 + random.randint(-2, 2), random.randint(-2, 2)
        v = [ax, lat, 42, 8950, 8950, 8950, 8950, 0, 0, 9000 + random.randint(-20, 20), PAD_P, PAD_T, 0, 100, 0, round(PAD_FT), self.bank]
        return "%.2f\t" % (now - self.t0) + "\t".join(map(str, v))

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
        return ["%.3f\t%d\t%d\t%d\t%d\t%d\t%d\t%d" % (t, round(g * 100) + random.randint(-2, 2), random.randint(-2, 2),
                round(atm(PAD_FT + h) * 25000), round(temp_f(PAD_FT + h) * 100), round(h), round(v), ev) for t, h, v, g, ev in f]

    def dump_lines(self):
        if self.bank:
            return [self.status(self.bank)]
        return ["Unit\t%d\t2.3" % SERIAL, "Counters\t" + "\t".join("%d" % v for v in self.values(0)[23:28]),
                "Cal\t12\t2000\t-20\t5000", "\t".join(map(str, self.words)), "Pad\t%d\t%d" % (PAD_P, PAD_T)]


if __name__ == "__main__":
    serve(Raven(args().apogee))
