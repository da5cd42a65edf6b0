#!/usr/bin/env python3
# Stand-in GSM modem (stubs/GsmModem) for Penmap's GSM corrections (penmapcore.net's GPS_NMEA, the settings of
# Form_GNSS_GSM). Started by socat on a pseudo-terminal, it talks over stdin/stdout:
#   socat pty,link=/tmp/gsm0,raw,echo=0 EXEC:"python3 gsm_modem.py [number]"
# Every AT line (the init strings, AT+CPIN=...) is answered OK. A dial line (ATD...) is answered
# CONNECT 9600 when it calls the number (any number without one), else NO CARRIER; once connected
# the base at the far end sends an RTCM 3 frame (message 1005) each second until ATH or +++
# (answered OK). It logs one line per event on stderr: "at LINE", "connect NUMBER", "sent BYTES",
# "hangup".
import os
import select
import sys
import time

sys.path.insert(0, os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "NtripCaster"))
from ntrip_caster import rtcm1005  # noqa: E402


def log(text):
    sys.stderr.write(text + "\n")
    sys.stderr.flush()


def run(answer, period=1.0):
    """Reads command lines; answer(line) returns (reply or None, streaming True/False/None)."""
    fin, fout = sys.stdin.buffer.raw, sys.stdout.buffer
    buf, streaming, last, frame = b"", False, 0.0, rtcm1005()
    while True:
        if streaming and time.time() - last >= period:
            fout.write(frame)
            fout.flush()
            log("sent %d" % len(frame))
            last = time.time()
        r, _, _ = select.select([fin], [], [], 0.1)
        if not r:
            continue
        data = os.read(fin.fileno(), 1024)
        if not data:
            return
        buf += data
        while b"\n" in buf or b"+++" in buf:
            if b"+++" in buf and (b"\n" not in buf or buf.index(b"+++") < buf.index(b"\n")):
                line, buf = "+++", buf.split(b"+++", 1)[1]
            else:
                raw, buf = buf.split(b"\n", 1)
                line = raw.decode("ascii", "replace").strip()
            if not line:
                continue
            reply, stream = answer(line)
            if stream is not None:
                streaming = stream
            if reply:
                fout.write((reply + "\r\n").encode("ascii"))
                fout.flush()


def main():
    number = sys.argv[1] if len(sys.argv) > 1 else ""

    def answer(line):
        up = line.upper()
        if up.startswith("ATD"):
            called = "".join(c for c in line[3:] if c.isdigit() or c == "+")
            if number and called != number:
                log("no carrier " + called)
                return "NO CARRIER", False
            log("connect " + called)
            return "CONNECT 9600", True
        if up.startswith("ATH") or up == "+++":
            log("hangup")
            return "OK", False
        if up.startswith("AT"):
            log("at " + line)
            return "OK", None
        return None, None

    run(answer)


if __name__ == "__main__":
    try:
        main()
    except (BrokenPipeError, KeyboardInterrupt):
        pass
