#!/usr/bin/env python3
"""Stand-in for the data logger on the far end of the serial line (there is no logger here).

Opens a pseudo-terminal, links its slave at PATH (default /tmp/ttyDEVICE) for the user to type
into 串口, and answers the AT commands the program sends until it is stopped. The parameter
values come from src/BaseParam.xml (inline Node entries, and linked files with their Chn applied),
keyed by command and channel; EXCCLK is its own running clock.

    python3 stubs/device.py [PATH]
"""
import datetime
import os
import pty
import re
import signal
import sys
import tty
import xml.etree.ElementTree as ET

SRC = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'src')
OK = b'\r\nOK\r\n'
ERROR = b'\r\nERROR\r\n'

values = {}     # (cmd, chn) -> {subid: value}
chntypes = {}   # cmd -> 0: channel after the name, 1: channel as the first value
buttons = set() # commands that only run
clock = datetime.timedelta()  # device time less machine time


def load(name, chn=None):
    for node in ET.parse(os.path.join(SRC, name)).getroot():
        if node.get('File'):
            load(node.get('File'), int(node.get('Chn')) if node.get('Chn') else chn)
            continue
        cmd = node.findtext('cmd')
        if 'EXCCLK' == cmd:
            continue
        if 'BUTTON' == node.findtext('show'):
            buttons.add(cmd)
            continue
        key = (cmd, chn if chn is not None else int(node.findtext('chn', '0')))
        chntypes[cmd] = int(node.findtext('chntype', '0'))
        values.setdefault(key, {})[int(node.findtext('subid', '0'))] = node.findtext('default') or ''


def quote(value):
    return '"%s"' % value if re.search('[,:+]', value) else value


def split(text):
    fields, field, quoted = [], '', False
    for ch in text:
        if '"' == ch:
            quoted = not quoted
        elif ',' == ch and not quoted:
            fields, field = fields + [field], ''
        else:
            field += ch
    return fields + [field]


def line(cmd, chn):
    subs = values[(cmd, chn)]
    first = 1 if 1 == chntypes[cmd] else 0
    fields = ','.join(quote(subs.get(i, '')) for i in range(first, max(subs) + 1))
    if 0 == chn:
        return '+%s:%s\r\n' % (cmd, fields)
    if 1 == chntypes[cmd]:
        return '+%s:%d,%s\r\n' % (cmd, chn, fields)
    return '+%s%d:%s\r\n' % (cmd, chn, fields)


def now():
    return datetime.datetime.now() + clock


def clock_line():
    return '+EXCCLK:"%s","%s"\r\n' % (now().strftime('%Y/%m/%d'), now().strftime('%H:%M:%S'))


def set_clock(fields):
    global clock
    day, time = (fields + ['', ''])[:2]
    day = day or now().strftime('%Y/%m/%d')
    time = time or now().strftime('%H:%M:%S')
    clock = datetime.datetime.strptime(day + ' ' + time, '%Y/%m/%d %H:%M:%S') - datetime.datetime.now()


DIGITS = {'0': '111101101101111', '1': '010110010010111', '2': '111001111100111',
          '3': '111001111001111', '4': '101101111001001', '5': '111100111001111',
          '6': '111100111101111', '7': '111001001001001', '8': '111101111101111',
          '9': '111101111001111'}


def test_card(n):
    """A 64x48 24-bit BMP: n in white on blue."""
    w, h, scale = 64, 48, 6
    text = str(n)
    left = (w - (4 * len(text) - 1) * scale) // 2
    top = (h - 5 * scale) // 2
    rows = []
    for y in range(h - 1, -1, -1):
        row = bytearray()
        for x in range(w):
            col, cy = (x - left) // scale, (y - top) // scale
            lit = (0 <= col < 4 * len(text) and col % 4 < 3 and 0 <= cy < 5 and
                   '1' == DIGITS[text[col // 4]][cy * 3 + col % 4])
            row += b'\xff\xff\xff' if lit else b'\xa0\x40\x20'
        rows.append(bytes(row))
    data = b''.join(rows)
    head = b'BM' + (54 + len(data)).to_bytes(4, 'little') + bytes(4) + (54).to_bytes(4, 'little')
    info = (40).to_bytes(4, 'little') + w.to_bytes(4, 'little') + h.to_bytes(4, 'little') + \
        (1).to_bytes(2, 'little') + (24).to_bytes(2, 'little') + bytes(24)
    return head + info + data


def frame(size, num, length, data=b''):
    payload = size.to_bytes(4, 'big') + num.to_bytes(2, 'big') + length.to_bytes(2, 'big') + data
    out = b'Uz\0' + len(payload).to_bytes(2, 'big') + b'\0' + payload
    xor = 0
    for b in out:
        xor ^= b
    return out + bytes([xor])


def photo(n):
    picture, size = test_card(n), 1024
    out = frame(len(picture), 0, size)
    packets = [picture[i:i + size] for i in range(0, len(picture), size)]
    for num, part in enumerate(packets, 1):
        out += frame(len(picture), num, len(part), part)
    return out + frame(0, len(packets) + 1, 0)


def answer(text):
    if 'AT' == text:
        return OK
    m = re.fullmatch(r'AT\+([A-Za-z]+)(\d*)(\?|=(.*))?', text)
    if not m:
        return ERROR
    cmd, digits, op, args = m.groups()
    chn = int(digits or '0')
    if 'SHOW' == cmd and op is None:
        return (clock_line() + ''.join(line(*key) for key in values)).encode('gb2312') + OK
    if 'EXCCLK' == cmd and op:
        if '?' == op:
            return clock_line().encode('gb2312') + OK
        set_clock(split(args))
        return OK
    if 'PHOTO' == cmd and op and '?' != op:
        return OK + photo(int(args))
    if op is None:
        return OK if cmd in buttons else ERROR
    if cmd not in chntypes:
        return ERROR
    if '?' == op:
        return line(cmd, chn).encode('gb2312') + OK if (cmd, chn) in values else ERROR
    fields = split(args)
    first = 0
    if 1 == chntypes[cmd] and not digits:
        chn, fields, first = int(fields[0]), fields[1:], 1
    if (cmd, chn) not in values:
        return ERROR
    for i, value in enumerate(fields, first):
        if '' != value:
            values[(cmd, chn)][i] = value
    return OK


def main():
    path = sys.argv[1] if 1 < len(sys.argv) else '/tmp/ttyDEVICE'
    load('BaseParam.xml')
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(path):
        os.remove(path)
    os.symlink(os.ttyname(slave), path)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    print('device stand-in on %s' % path, flush=True)
    pending = b''
    try:
        while True:
            pending += os.read(master, 1024)
            while b'\r' in pending:
                text, pending = pending.split(b'\r', 1)
                text = text.replace(b'\n', b'').decode('gb2312', 'replace').strip()
                if text:
                    os.write(master, answer(text))
    except KeyboardInterrupt:
        pass
    finally:
        os.remove(path)


if __name__ == '__main__':
    main()
