#!/usr/bin/env python3
# Stand-in radio modem (stubs/RadioModem) for Penmap's radio corrections (penmapcore.net's GPS_NMEA, the
# settings of Form_GNSS_Radio). Started by socat on a pseudo-terminal, it talks over stdin/stdout:
#   socat pty,link=/tmp/radio0,raw,echo=0 EXEC:"python3 radio_modem.py [channel]"
# The base station transmits on its channel (default 3): an RTCM 3 frame (message 1005, as
# stubs/GsmModem) each second. "CHANNEL n" tunes the radio to channel n (answered "OK n"); tuned
# to the base's channel it passes the frames on. It logs "channel N" and "sent BYTES" on stderr.
import os
import sys

sys.path.insert(0, os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "GsmModem"))
from gsm_modem import log, run  # noqa: E402


def main():
    base = sys.argv[1] if len(sys.argv) > 1 else "3"

    def answer(line):
        f = line.split()
        if len(f) == 2 and f[0].upper() == "CHANNEL":
            log("channel " + f[1])
            return "OK " + f[1], f[1] == base
        return None, None

    run(answer)


if __name__ == "__main__":
    try:
        main()
    except (BrokenPipeError, KeyboardInterrupt):
        pass
