#!/usr/bin/env python3
"""Stand-in for a Sparrow altimeter on a serial port (answers sparrowDialog).

Start: python3 stubs/sparrow_sim.py [--apogee 1500,900] [--main 500] [--pad 700] [--rate 5]
       [--test-apogee 800]
The first stdout line is the pseudo-terminal path to connect to (type "Sparrow").
Banks 1.. start with one flight recorded per --apogee height, simulated from simple physics.
Each received character is a command:
  w  wait mode: a $FWPRE reading --rate times a second
  q  quiet: no readings
  t  test flight: live $FWTST readings every 0.1 s; on landing the flight is recorded in the
     first empty bank and its #F line sent, then wait mode
  ?  "$FWVER ..." line, the five bank lines and the #Pad line
  0  "#Pad <ft ASL>";  1-5  select the bank and send its line
     "#F<n> <addr> <counter> <apogee ft>", or "#F<n> FFFFFFFF" when empty
  E  erase the selected bank, answer "#E<n> FFFFFFFF"
  d  dump the selected bank: the line "#Begin", its $FWFLT readings, then "#End"; a second 'd' is
     ignored until a bank is selected again
  U  firmware upload: every byte that follows is taken until 1 s passes without one, then
     "#Upload <n> bytes"
Readings: $FWxxx,time,bank,velocity ft/s,altitude ft AGL,battery mV,events,temperature F x10,
pressure atm x25000,main mV,apogee mV (events: 1 launch, 2 burnout, 4 apogee, 8 main, 16 landed).
Lines end in CR LF.
"""
import argparse, fcntl, math, os, select, struct, sys, termios, time, tty

G = 32.174


def open_pty():
    """Opens a raw pseudo-terminal, prints the slave path; returns (master, slave)."""
    master, slave = os.openpty()
    tty.setraw(slave)
    os.set_blocking(master, False)
    print(os.ttyname(slave), flush=True)
    return master, slave


def pending(slave):
    """Bytes written but not yet read by the other side."""
    return struct.unpack("i", fcntl.ioctl(slave, termios.FIONREAD, b"\0\0\0\0"))[0]


def atm(ft):
    """Standard atmosphere pressure (atm) at ft above sea level."""
    return (1 - 6.8756e-6 * ft) ** 5.2559


def temp_f(ft):
    return 59.0 - 0.003566 * ft


def fly(apogee, main=500, dt=0.1, burn=1.6):
    """Samples (t, alt ft AGL, velocity ft/s, events) of a flight to the given apogee:
    1 s on the pad, thrust, coast, apogee, drogue descent (70 ft/s), main (18 ft/s), 1 s landed."""
    a = (math.sqrt(burn ** 4 / 4 + 2 * burn * burn / G * apogee) - burn * burn / 2) / (burn * burn / G)
    h, v, ev, out, k, land = 0.0, 0.0, 0, [], 0, 0
    while not land or k < land + 1 / dt:
        t = round((k - 1 / dt) * dt, 3)
        out.append((t, h, v, ev))
        k += 1
        if t < 0 or land:
            continue
        ev |= 1
        if t < burn - dt / 2:
            v += a * dt
        elif v > 0 and not ev & 4:
            ev |= 2
            v -= G * dt
        else:
            ev |= 4 | (8 if h < main else 0)
            v += ((-18 if ev & 8 else -70) - v) * min(1, dt / 0.8)
        h = max(0.0, h + v * dt)
        if h == 0 and ev & 4:
            ev, v, land = ev | 16, 0.0, k
    return out


class Sparrow:
    def __init__(self, o):
        self.o, self.m, self.s = o, *open_pty()
        self.banks = [None] * 6
        self.counter = 0
        for i, ap in enumerate(o.apogee.split(",")[:5]):
            self.record(i + 1, float(ap))
        self.mode, self.bank, self.out, self.armed = "w", 0, bytearray(), True
        self.start, self.test, self.upload, self.last = time.time(), None, 0, 0.0

    def record(self, n, apogee):
        self.counter += 1
        self.banks[n] = (self.counter, fly(apogee, self.o.main))

    def send(self, line):
        self.out += (line + "\r\n").encode()

    def batt(self):
        return 9100 - int((time.time() - self.start) / 10)

    def reading(self, tag, t, h, v, ev):
        b = self.batt()
        main = 0 if ev & 8 else b - 150
        apo = 0 if ev & 4 else b - 140
        asl = self.o.pad + h
        self.send("%s,%.3f,%d,%d,%d,%d,%d,%d,%d,%d,%d" % (tag, t, self.bank, round(v), round(h), b, ev,
                  round(temp_f(asl) * 10), round(atm(asl) * 25000), main, apo))

    def bank_line(self, n):
        f = self.banks[n]
        if f:
            self.send("#F%d %08X %d %d" % (n, 0x1000 * n, f[0], round(max(s[1] for s in f[1]))))
        else:
            self.send("#F%d FFFFFFFF" % n)

    def command(self, c):
        if c in "wq":
            self.mode, self.test = c, None
            if c == "q":
                self.send("#Quiet")
        elif c == "t":
            self.mode, self.test = "t", iter(fly(self.o.test_apogee, self.o.main))
        elif c == "?":
            self.send("$FWVER 1.00 stand-in")
            for n in range(1, 6):
                self.bank_line(n)
            self.send("#Pad %d" % self.o.pad)
        elif c == "0":
            self.bank = 0
            self.send("#Pad %d" % self.o.pad)
        elif c in "12345":
            self.bank, self.armed = int(c), True
            self.bank_line(self.bank)
        elif c == "E" and self.bank:
            self.banks[self.bank] = None
            self.send("#E%d FFFFFFFF" % self.bank)
        elif c == "d" and self.armed:
            self.armed = False
            self.send("#Begin")
            if self.bank and self.banks[self.bank]:
                for s in self.banks[self.bank][1]:
                    self.reading("$FWFLT", *s)
            self.send("#End")
        elif c == "U":
            self.mode, self.upload, self.last = "U", 0, time.time()

    def tick(self, n):
        if self.mode == "U" and time.time() - self.last > 1.0:
            self.send("#Upload %d bytes" % self.upload)
            self.mode = "w"
        elif self.mode == "t":
            s = next(self.test, None)
            if s:
                self.reading("$FWTST", *s)
            else:
                free = [i for i in range(1, 6) if not self.banks[i]]
                if free:
                    self.record(free[0], self.o.test_apogee)
                    self.bank_line(free[0])
                else:
                    self.send("#Full")
                self.mode, self.test = "w", None
        elif self.mode == "w" and n % max(1, int(10 / self.o.rate)) == 0 and not self.out \
                and pending(self.s) < 256:
            self.reading("$FWPRE", time.time() - self.start, 0, 0, 0)

    def run(self):
        n, due = 0, time.time()
        while True:
            r, w, _ = select.select([self.m], [self.m] if self.out else [], [], max(0, due - time.time()))
            if r:
                try:
                    data = os.read(self.m, 4096).decode("latin-1")
                except OSError:
                    data = ""
                for i, c in enumerate(data):
                    if self.mode == "U":
                        self.upload += len(data) - i
                        self.last = time.time()
                        break
                    self.command(c)
            if w:
                try:
                    del self.out[:os.write(self.m, self.out[:4096])]
                except BlockingIOError:
                    pass
            if time.time() >= due:
                due += 0.1
                n += 1
                self.tick(n)


if __name__ == "__main__":
    p = argparse.ArgumentParser(description="Sparrow altimeter stand-in on a pseudo-terminal")
    p.add_argument("--apogee", default="1500,900", help="apogee (ft) of the flights in banks 1..")
    p.add_argument("--test-apogee", type=float, default=800, help="apogee (ft) of a 't' flight")
    p.add_argument("--main", type=float, default=500, help="main deployment height (ft AGL)")
    p.add_argument("--pad", type=float, default=700, help="pad height (ft ASL)")
    p.add_argument("--rate", type=float, default=5, help="wait-mode readings per second (10 or less)")
    Sparrow(p.parse_args()).run()
