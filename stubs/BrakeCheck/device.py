#!/usr/bin/env python3
"""Stand-in for the BrakeCheck brake tester (a device is not rebuilt here).

It answers BCPrint's serial protocol on a pseudo-terminal, linked at the path it is given, so
that BCPrint can open that path as its port (Mono needs LD_PRELOAD=stubs/BrakeCheck/ptyshim.so).
Each command is one line ending CRLF and is answered with one line ending CRLF; blank lines are
ignored. It keeps its own clock, which cW sets only after a correct pC on the same connection,
reads its stored tests from a file (one test a line, the report's 22 fields joined by '|') and
prints each exchange.

    python3 stubs/BrakeCheck/device.py /tmp/ttyBC0 --tests tests.txt --clock "01-02-2020 10:00:00"
"""
import argparse
import datetime
import os
import pty
import select
import signal
import struct
import sys
import time
import tty

CLOCK_FORMAT = "%d-%m-%Y %H:%M:%S"
MASK = 0xFFFFFFFF
DELTA = 0x9E3779B9
# BCPrint's BrakeCheck key (clsTEA), as 32 hex digits.
BRAKECHECK_KEY = "42436B317E2A9D055C13F4680B9E27D4"


def tea_encrypt(block, key):
    """TEA, 32 rounds, on 8 bytes read as two little-endian words."""
    v0, v1 = struct.unpack("<II", block)
    total = 0
    for _ in range(32):
        total = (total + DELTA) & MASK
        v0 = (v0 + ((((v1 << 4) + key[0]) ^ (v1 + total) ^ ((v1 >> 5) + key[1])) & MASK)) & MASK
        v1 = (v1 + ((((v0 << 4) + key[2]) ^ (v0 + total) ^ ((v0 >> 5) + key[3])) & MASK)) & MASK
    return struct.pack("<II", v0, v1)


class Unit:
    def __init__(self, model, tests, clock, key):
        self.model = model
        self.tests = tests
        self.offset = clock - datetime.datetime.now() if clock else datetime.timedelta()
        self.key = key
        self.connect()

    def connect(self):
        """A new connection: no challenge and not authorised."""
        self.challenge = None
        self.authorised = False

    def clock(self):
        return datetime.datetime.now() + self.offset

    def answer(self, command):
        if command == "pv":
            return self.model
        if command == "cR":
            return self.clock().strftime(CLOCK_FORMAT)
        if command.startswith("cW"):
            if not self.authorised:
                return "ERR"
            try:
                self.offset = datetime.datetime.strptime(command[2:], CLOCK_FORMAT) - datetime.datetime.now()
            except ValueError:
                return "ERR"
            return "OK"
        if command == "pz":
            self.connect()
            return "OK"
        if command == "pc":
            self.challenge = os.urandom(8)
            return "pc|" + self.challenge.hex().upper() + "|"
        if command.startswith("pC"):
            try:
                sent = bytes(int(part) for part in command[2:].split("-"))
            except ValueError:
                sent = b""
            self.authorised = self.challenge is not None and sent == tea_encrypt(self.challenge, self.key)
            return "pCOk1" if self.authorised else "pCOk0"
        if command == "tc":
            return str(len(self.tests))
        if command.startswith("tr") and command[2:].isdigit() and 1 <= int(command[2:]) <= len(self.tests):
            return self.tests[int(command[2:]) - 1]
        return "ERR"


def main():
    parser = argparse.ArgumentParser(description=__doc__, formatter_class=argparse.RawDescriptionHelpFormatter)
    parser.add_argument("link", help="path at which the pseudo-terminal is linked, the port that BCPrint opens")
    parser.add_argument("--tests", help="file of stored tests, one a line")
    parser.add_argument("--clock", help="starting clock, dd-MM-yyyy HH:mm:ss (default: now)")
    parser.add_argument("--key", default=BRAKECHECK_KEY, help="TEA key, 32 hex digits")
    parser.add_argument("--model", default="BrakeCheck 4.12", help="what pv answers")
    parser.add_argument("--slow-clock-write", type=int, default=0, help="ms between cW's reply and its CRLF")
    args = parser.parse_args()

    tests = []
    if args.tests:
        with open(args.tests, encoding="utf-8") as lines:
            tests = [line.rstrip("\r\n") for line in lines if line.strip()]
    clock = datetime.datetime.strptime(args.clock, CLOCK_FORMAT) if args.clock else None
    key = struct.unpack(">IIII", bytes.fromhex(args.key))
    unit = Unit(args.model, tests, clock, key)

    master, slave = pty.openpty()
    tty.setraw(slave)
    name = os.ttyname(slave)
    os.close(slave)
    if os.path.lexists(args.link):
        os.remove(args.link)
    os.symlink(name, args.link)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print("BrakeCheck stand-in on %s (%s), %d tests, clock %s" % (args.link, name, len(tests),
          unit.clock().strftime(CLOCK_FORMAT)), flush=True)

    connected = False
    received = b""
    poller = select.poll()
    poller.register(master, select.POLLIN)
    try:
        while True:
            events = poller.poll(1000)
            if not events:
                continue
            try:
                data = os.read(master, 1024)
            except OSError:
                # No end of the pty is open: the connection has closed.
                if connected:
                    print("-- connection closed", flush=True)
                    connected = False
                    received = b""
                    unit.connect()
                select.select([], [], [], 0.05)
                continue
            connected = True
            received += data
            while b"\n" in received:
                line, received = received.split(b"\n", 1)
                command = line.decode("ascii", "replace").strip()
                if not command:
                    continue
                reply = unit.answer(command)
                print("<- %s\n-> %s" % (command, reply), flush=True)
                os.write(master, reply.encode("ascii"))
                if command.startswith("cW"):
                    time.sleep(args.slow_clock_write / 1000)
                os.write(master, b"\r\n")
    finally:
        if os.path.islink(args.link):
            os.remove(args.link)


if __name__ == "__main__":
    main()
