#!/usr/bin/env python3
"""Stand-in for the temperature modules on one RS485 bus (part of stubs/device).

Opens a pseudo-terminal, links it as the given port name and answers as the modules on one bus do:
  simulator.py /dev/ttyUSB0 1:4 2:8     (modules as address:channels)
A command arrives as "[Axx ]?CC[ args]\\r" (read) or "[Axx ]:CC args\\r" (write). A read is answered
"[Axx ]#CC payload\\r*00\\r", a write "*00\\r", an unknown command "*FF\\r". With one module on the
bus it also answers unaddressed commands; with several, only its own address. Each module keeps its
state: what a write sets, the next read returns. Temperatures follow the time and the channel,
plus the channel's offset.
"""
import math
import os
import re
import signal
import sys
import time
import tty

COMMAND = re.compile(r'^(?:A([0-9A-Fa-f]{2}) )?([?:])([0-9A-Fa-f]{2})(?: (.*))?$')


def hexbytes(text):
    return ' '.join('%02X' % b for b in text.encode('ascii'))


def hex16(value):
    return '%04X' % (value & 0xFFFF)


def signed16(text):
    value = int(text, 16)
    return value - 0x10000 if value & 0x8000 else value


class Module:
    def __init__(self, address, channels):
        self.address = address
        self.channels = channels
        self.name = 'TM-%d' % channels
        self.serial = 'SIM%02X%d' % (address, channels)
        self.firmware = 'FW_2.105'
        self.mask = (1 << channels) - 1
        self.analog = {n: (0, 100) for n in range(1, channels + 1)}
        self.relais = {n: (20, 30) for n in range(1, channels + 1)}
        self.offset = {n: 0 for n in range(1, channels + 1)}      # tenths of a degree
        self.averaging = {n: 4 for n in range(1, channels + 1)}
        self.calibration = {n: 0 for n in range(1, channels + 1)}
        self.limits = (150, -40)                                   # operating max, min

    def active(self, n):
        return bool(self.mask & (1 << (n - 1)))

    def tenths(self, n, at):
        degrees = 20.0 + 0.7 * n + 0.3 * self.address + 3.0 * math.sin(at / 20.0 + n)
        return int(round(degrees * 10)) + self.offset[n]

    def temperatures(self, averaged):
        now = time.time()
        values = []
        for n in range(1, self.channels + 1):
            if not self.active(n):
                values.append('---')
                continue
            samples = range(max(1, self.averaging[n])) if averaged else range(1)
            values.append(str(int(round(sum(self.tenths(n, now - s) for s in samples) / len(samples)))))
        return ' '.join(values)

    def channel(self, text):
        n = int(text, 16)
        if not 1 <= n <= self.channels:
            raise ValueError(text)
        return n

    def read(self, cmd, args):
        """The payload of a read, or None for an unknown command."""
        if cmd == '40':
            return hexbytes(self.name)
        if cmd == '41':
            return hexbytes(self.serial)
        if cmd == '42':
            return hexbytes(self.firmware)
        if cmd == '0F':
            return str(self.channels)
        if cmd == '02':
            return self.temperatures(True)
        if cmd == '04':
            return self.temperatures(False)
        if cmd == '01' and args:
            n = self.channel(args[0])
            return '1 %d' % self.tenths(n, time.time()) if self.active(n) else '0 ---'
        if cmd == '10':
            return '%02X' % self.mask
        if cmd == '80':
            return '%s %s' % (hex16(self.limits[0]), hex16(self.limits[1]))
        if cmd in ('81', '82'):
            ranges = self.analog if cmd == '81' else self.relais
            n = self.channel(args[0]) if args else 1
            low, high = ranges[n]
            return ('%d ' % n if args else '') + '%s %s' % (hex16(low), hex16(high))
        if cmd == '75' and args:
            return hex16(self.offset[self.channel(args[0])])
        if cmd == '53':
            n = self.channel(args[0]) if args else 1
            return '%d %d' % (n, self.averaging[n])
        if cmd == '76':
            # The calibration of the lowest active channel: the program switches a single channel
            # on before it reads this.
            n = next((c for c in range(1, self.channels + 1) if self.active(c)), 1)
            return '%d %d' % (n, self.calibration[n])
        return None

    def write(self, cmd, args):
        """True when the write was taken."""
        if cmd == '10' and len(args) == 1:
            self.mask = int(args[0], 16) & ((1 << self.channels) - 1)
        elif cmd in ('81', '82') and len(args) in (2, 3):
            ranges = self.analog if cmd == '81' else self.relais
            low, high = signed16(args[-2]), signed16(args[-1])
            for n in ([self.channel(args[0])] if len(args) == 3 else ranges):
                ranges[n] = (low, high)
        elif cmd == '75' and len(args) == 2:
            self.offset[self.channel(args[0])] += signed16(args[1])
        elif cmd in ('53', '76') and len(args) in (1, 2):
            values = self.averaging if cmd == '53' else self.calibration
            for n in ([self.channel(args[0])] if len(args) == 2 else values):
                values[n] = int(args[-1])
        else:
            return False
        return True


class Bus:
    def __init__(self, modules):
        self.modules = {m.address: m for m in modules}

    def answer(self, line):
        match = COMMAND.match(line.strip())
        if not match:
            return '*FF\r' if line.strip() else ''
        address, kind, cmd, rest = match.groups()
        cmd = cmd.upper()
        if address is None:
            if len(self.modules) != 1:
                return ''
            module, prefix = next(iter(self.modules.values())), ''
        else:
            module = self.modules.get(int(address, 16))
            if module is None:
                return ''
            prefix = 'A%02X ' % module.address
        args = rest.split() if rest else []
        try:
            if kind == '?':
                payload = module.read(cmd, args)
                return '*FF\r' if payload is None else '%s#%s %s\r*00\r' % (prefix, cmd, payload)
            return '*00\r' if module.write(cmd, args) else '*FF\r'
        except (ValueError, KeyError, IndexError):
            return '*FF\r'


def main():
    if len(sys.argv) < 3:
        sys.exit('usage: simulator.py PORT ADDRESS:CHANNELS [ADDRESS:CHANNELS ...]')
    port = sys.argv[1]
    modules = [Module(int(a), int(c)) for a, c in (spec.split(':') for spec in sys.argv[2:])]
    bus = Bus(modules)

    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(port):
        os.remove(port)
    os.symlink(os.ttyname(slave), port)

    def stop(*_):
        if os.path.islink(port):
            os.remove(port)
        sys.exit(0)
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    print('simulator on %s (%s)' % (port, os.ttyname(slave)), flush=True)

    pending = b''
    try:
        while True:
            pending += os.read(master, 1024)
            while b'\r' in pending:
                line, pending = pending.split(b'\r', 1)
                reply = bus.answer(line.decode('ascii', 'replace'))
                if reply:
                    os.write(master, reply.encode('ascii'))
    finally:
        stop()


if __name__ == '__main__':
    main()
