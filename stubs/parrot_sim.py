#!/usr/bin/env python3
"""Stands in for a Parrot altimeter on a serial port. It opens a pseudo-terminal, prints
its path as the first stdout line and answers the Parrot protocol from its own state: wait lines
(a counter that steps by 1 per line, bank last), digits select a bank, w waits, d dumps the selected
bank (flights it simulated, ending with the -1 marker line; bank 0 = configuration and calibration
memory), E erases the bank, P + 12 bytes programs the six configuration words.
Usage: python3 parrot_sim.py [--apogee FT [FT ...]] [--config 12CHARS] [--period S]
(one simulated flight per bank from bank 1; the program string it holds; seconds between wait lines)"""
import argparse, os, random, select, time, tty

G, PAD_FT, DT, MAIN_FT, MAIN_RATE = 32.174, 1000.0, 0.05, 500.0, 18.0


def atm(ft):
    return (1 - 6.8756e-6 * ft) ** 5.2559


def temp_f(ft):
    return 72.0 - 0.00357 * ft


def flight(apogee, thrust_g=8.0, drogue=60.0):
    """Samples (t, height AGL ft, velocity ft/s, axial g, status bits) every DT s from ignition to
    1 s after landing: a constant-thrust burn sized to reach the apogee, a coast, then descent under
    drogue and main. Status bits, once set, stay set: 1 liftoff, 2 burnout, 4 apogee detected,
    8 apogee fired, 16 main fired, 32 3rd fired (barometric apogee, 0.5 s later)."""
    an = (thrust_g - 1) * G
    burn = (apogee / (an / 2 + an * an / (2 * G))) ** 0.5
    vb, hb = an * burn, an * burn * burn / 2
    top = burn + vb / G
    out, t, h, st, landed = [], 0.0, 0.0, 0, None
    while landed is None or t < landed + 1:
        if t < burn:
            h, v, g = an * t * t / 2, an * t, thrust_g
        elif t < top:
            c = t - burn
            h, v, g = hb + vb * c - G * c * c / 2, vb - G * c, 0.0
        else:
            h = max(h - (drogue if h > MAIN_FT else MAIN_RATE) * DT, 0.0)
            v, g = -(drogue if h > MAIN_FT else MAIN_RATE) if h else 0.0, 1.0
            st |= 16 if h <= MAIN_FT else 0
            if not h and landed is None:
                landed = t
        st |= (1 if t >= 0.1 else 0) | (2 if t >= burn else 0) | (12 if t >= top else 0) | (32 if t >= top + 0.5 else 0)
        out.append((round(t, 3), h, v, g, st))
        t += DT
    return out


def words(b):
    return [b[i] << 8 | b[i + 1] for i in range(0, len(b) - 1, 2)]


CAL = [("D10 E10 C11 D11 F11", (12, 2000, 0, 98, 164)), ("C12 D12 G12 C13 D13", (-20, 5000, 0, 1, 410)),
       ("H13 C14 D14 E14 C15", (0, 1200, 0, 0, 98)), ("D15 F15 C16 D16 G16", (2048, 4096, 0, 0, 0)),
       ("C17 D17 H17 C18 D18", (-300, 900, 0, 0, 35)), ("E18 C19 D19 F19 C20", (-4915, 10000, 0, 0, 82))]


class Parrot:
    payload_len = 12
    WORDS = words(b"vhrJvZ@L@rNT")

    def __init__(self, apogees, config=None, period=1.0):
        self.flights = {i + 1: flight(a) for i, a in enumerate(apogees[:5])}
        self.words = words(config.encode("latin-1")) if config else list(self.WORDS)
        self.out, self.payload, self.count, self.period = bytearray(), None, 0, period

    def send(self, s):
        self.out += s.encode("latin-1") + b"\n\r"

    def connect(self, now):
        self.bank, self.dump, self.next = 0, None, now

    def feed(self, data, now):
        for c in data:
            if self.payload is None:
                self.command(chr(c), now)
            else:
                self.payload.append(c)
                if len(self.payload) == self.payload_len:
                    self.program(now)

    def command(self, c, now):
        if c.isdigit() or c == "w":
            b = int(c) if c.isdigit() else self.bank
            if self.dump or b != self.bank:
                self.next = now
            self.bank, self.dump = b, None
        elif c == "d":
            self.dump = iter(self.dump_lines())
        elif c == "E":
            self.flights.pop(self.bank, None)
            self.send("STATUS:ERASE COMPLETE")
        elif c == "P":
            self.payload, self.payload_t = bytearray(), now

    def program(self, now):
        w = words(self.payload)
        self.words[:len(w)], self.payload = w, None
        self.send("STATUS:PROGRAM COMPLETE")
        self.bank, self.dump, self.next = 0, None, now

    def tick(self, now):
        if self.payload is not None and now - self.payload_t > 0.2:
            self.program(now)
        while self.dump and len(self.out) < 4096:
            s = next(self.dump, None)
            if s is None:
                self.dump, self.next = None, now
            else:
                self.send(s)
        if not self.dump and now >= self.next:
            self.send(self.wait_line(now))
            self.next = now + self.period

    def row(self, t, h, g, st, bank):
        """Fields: time, axial and lateral g*100, battery V*100, status bits, degF*10, atm*10000, bank."""
        return "%.3f\t%d\t%d\t850\t%d\t%d\t%d\t%d" % (t, round(g * 100) + random.randint(-2, 2), random.randint(-2, 2), st,
                                                      round(temp_f(PAD_FT + h) * 10), round(atm(PAD_FT + h) * 10000), bank)

    def wait_line(self, now):
        self.count = (self.count + 1) % 65536
        return self.row(self.count, 0.0, 1.0, 0, self.bank)

    def memory(self):
        m = [0] * 2807

        def put(cell, v):
            m[(int(cell[1:]) - 10) * 7 + ord(cell[0]) - 67] = v
        for k, (cells, vals) in enumerate(CAL):
            for cell, v in zip(cells.split(), vals):
                put(cell, v)
            for r, mid in ((98 + k, vals[0]), (186 + k, vals[1])):
                for col, d in zip("CD" + "EFGHEF"[k], (-100, 0, 100)):
                    put(col + str(r), mid + d)
        for cell, v in zip("C274 D274 E274 C275 D275 F275".split(), self.words):
            put(cell, v)
        return m

    def dump_lines(self):
        if self.bank == 0:
            m = self.memory()
            return ["%.3f\t" % (i * 0.005) + "\t".join(map(str, m[i * 7:i * 7 + 7])) for i in range(401)]
        f = self.flights.get(self.bank, [])
        end = f[-1][0] + DT if f else 0.0
        return [self.row(t, h, g, st, self.bank) for t, h, v, g, st in f] + ["%.3f\t-1\t-1\t-1\t-1\t-1\t-1\t%d" % (end, self.bank)]


def serve(dev):
    """Runs the device on a new pseudo-terminal; it talks only while a program has the port open."""
    m, s = os.openpty()
    tty.setraw(s)
    print(os.ttyname(s), flush=True)
    os.close(s)
    os.set_blocking(m, False)
    po, up = select.poll(), False
    po.register(m, select.POLLIN)
    while True:
        po.modify(m, select.POLLIN | (select.POLLOUT if dev.out else 0))
        ev = po.poll(20)
        if ev and ev[0][1] & select.POLLHUP:
            up = False
            dev.out.clear()
            time.sleep(0.1)
            continue
        now = time.monotonic()
        if not up:
            up = True
            dev.connect(now)
        try:
            if ev and ev[0][1] & select.POLLIN:
                dev.feed(os.read(m, 4096), now)
            dev.tick(now)
            if dev.out:
                del dev.out[:os.write(m, dev.out)]
        except OSError:
            pass


def args():
    p = argparse.ArgumentParser()
    p.add_argument("--apogee", type=float, nargs="+", default=[1500, 900], help="apogee (ft) of the flight in bank 1, 2, ...")
    p.add_argument("--config", help="12-character program string held at start (default: the factory one)")
    p.add_argument("--period", type=float, default=1.0, help="seconds between wait lines")
    return p.parse_args()


if __name__ == "__main__":
    a = args()
    serve(Parrot(a.apogee, a.config, a.period))
