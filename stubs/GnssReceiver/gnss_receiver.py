#!/usr/bin/env python3
# Stand-in GNSS receiver (stubs/GnssReceiver): a plain NMEA 0183 receiver for Penmap's driver
# (penmapcore.net's GPS_NMEA). Started by socat on a pseudo-terminal, it talks over stdin/stdout:
#   socat pty,link=/tmp/gnss0,raw,echo=0 EXEC:"python3 gnss_receiver.py receiver.txt"
# Each epoch it sends GGA, GSA, GSV, RMC and GST for the next point of the track in its settings
# file. It answers $PSTND,INFO (its own sentence: maker, name, firmware, serial, antenna, mount
# height). Every other byte it is sent is taken as corrections: they are counted and reported
# (stderr and the report file); while they come in, the fix is RTK (rtk_quality, rtk_sd).
# With a tilt reading in its settings (tilt = along, across) each epoch ends with
# $PSTND,TILT,along,across,state (state 5 levelled with the tilt sensor calibrated, 4 expired,
# 2 missing).
# Its other own sentences (answers in brackets):
#   $PSTND,BASE,lat,lon,h      base station at that position: it stays there, GGA quality 7
#                              [$PSTND,BASE,OK,lat,lon,h]
#   $PSTND,CALSTAT,TILT|MAG    calibration state [$PSTND,CALSTAT,TILT,s or MAG,s,s (magnetometer,
#                              alignment); s MISSING, OK or EXPIRED]
#   $PSTND,CAL,TILT|MAG|ALIGN,hours  calibrates, valid for hours [$PSTND,CALPROG,percent ...
#                              $PSTND,CALEND,OK]; $PSTND,CAL,STOP ends it [$PSTND,CALEND,ABORT]
#   $PSTND,TILTCFG,n           tilt response setting [$PSTND,TILTCFG,OK,n]
#   $PSTND,RTX                 RTX subscription [$PSTND,RTX,NONE: not subscribed]
import math
import os
import select
import sys
import time


def load(path):
    s = {"rate": "1", "quality": "1", "sd": "1.5", "rtk_quality": "4", "rtk_sd": "0.02",
         "sats": "9", "hdop": "0.9", "pdop": "1.6", "vdop": "1.3", "maker": "StandIn",
         "name": "NMEA stand-in", "firmware": "1.0", "serial": "0001", "antenna": "STANDIN_ANT",
         "mount": "0.1", "report": ""}
    track = []
    for line in open(path):
        line = line.split("#", 1)[0].strip()
        if "=" not in line:
            continue
        k, v = [x.strip() for x in line.split("=", 1)]
        if k == "point":
            track.append([float(x) for x in v.split(",")])
        else:
            s[k] = v
    if not track:
        track.append([52.0, 0.0, 50.0])
    return s, track


def sentence(body):
    cs = 0
    for c in body:
        cs ^= ord(c)
    return "$%s*%02X\r\n" % (body, cs)


def nmea_deg(v, digits, pos, neg):
    h = pos if v >= 0 else neg
    v = abs(v)
    d = int(v)
    return ("%0" + str(digits) + "d%09.6f") % (d, (v - d) * 60.0), h


def epoch(s, p, rtk, t):
    lat, lon, alt = p
    q = int(s["rtk_quality"] if rtk else s["quality"])
    sd = float(s["rtk_sd"] if rtk else s["sd"])
    nsats = int(s["sats"])
    hhmmss = time.strftime("%H%M%S", time.gmtime(t)) + ".00"
    la, ns = nmea_deg(lat, 2, "N", "S")
    lo, ew = nmea_deg(lon, 3, "E", "W")
    age = "1.0" if rtk else ""
    out = [sentence("GPGGA,%s,%s,%s,%s,%s,%d,%02d,%s,%.3f,M,0.0,M,%s," % (hhmmss, la, ns, lo, ew, q, nsats, s["hdop"], alt, age))]
    prns = list(range(1, nsats + 3))
    used = prns[:nsats] + [""] * (12 - min(12, nsats))
    out.insert(0, sentence("GPGSA,A,3,%s,%s,%s,%s" % (",".join(str(x) for x in used[:12]), s["pdop"], s["hdop"], s["vdop"])))
    groups = [prns[i:i + 4] for i in range(0, len(prns), 4)]
    for gi, g in enumerate(groups):
        f = ["GPGSV", str(len(groups)), str(gi + 1), "%02d" % len(prns)]
        for prn in g:
            f += ["%02d" % prn, "%d" % (15 + (prn * 37) % 70), "%03d" % ((prn * 41) % 360), "%d" % (30 + prn % 20)]
        out.insert(gi, sentence(",".join(f)))
    out.insert(0, sentence("GPRMC,%s,A,%s,%s,%s,%s,0.0,0.0,%s,,,A" % (hhmmss, la, ns, lo, ew, time.strftime("%d%m%y", time.gmtime(t)))))
    out.insert(0, sentence("GPGST,%s,%.3f,%.3f,%.3f,0.0,%.3f,%.3f,%.3f" % (hhmmss, sd, sd, sd, sd / math.sqrt(2), sd / math.sqrt(2), sd * 1.5)))
    return "".join(out)


def main():
    s, track = load(sys.argv[1])
    period = 1.0 / float(s["rate"])
    inbuf = b""
    corrbytes = 0
    lastcorr = 0.0
    i = 0
    nextt = time.time()
    base = None
    cal = {"TILT": 0.0, "MAG": 0.0, "ALIGN": 0.0}   # valid until (time), 0 never calibrated
    job = None                                        # [sensor, percent, hours, next time]
    fin = sys.stdin.buffer.raw if hasattr(sys.stdin.buffer, "raw") else sys.stdin.buffer
    fout = sys.stdout.buffer
    while True:
        now = time.time()
        if now >= nextt:
            rtk = corrbytes > 0 and now - lastcorr < 10
            if base:
                fout.write(epoch(dict(s, quality="7"), base, False, now).encode("ascii"))
            else:
                fout.write(epoch(s, track[i % len(track)], rtk, now).encode("ascii"))
            if s.get("tilt"):
                state = 2 if not cal["TILT"] else (5 if now < cal["TILT"] else 4)
                fout.write(sentence("PSTND,TILT,%s,%s,%d" % tuple([x.strip() for x in s["tilt"].split(",")] + [state])).encode("ascii"))
            fout.flush()
            i += 1
            nextt += period
        if job and now >= job[3]:
            job[1] += 25
            job[3] = now + 0.3
            fout.write(sentence("PSTND,CALPROG,%d" % min(job[1], 100)).encode("ascii"))
            if job[1] >= 100:
                cal[job[0]] = now + 3600 * job[2]
                fout.write(sentence("PSTND,CALEND,OK").encode("ascii"))
                job = None
            fout.flush()
        r, _, _ = select.select([fin], [], [], max(0.0, min(0.1, nextt - time.time())))
        if not r:
            continue
        data = os.read(fin.fileno(), 4096)
        if not data:
            return
        inbuf += data
        # Questions are NMEA lines; anything else is a correction stream.
        while True:
            start = inbuf.find(b"$PSTND,")
            if start < 0:
                n = max(0, len(inbuf) - (8 if b"$" in inbuf[-8:] else 0))
                corrbytes, inbuf = corrbytes + n, inbuf[n:]
                if n:
                    lastcorr = time.time()
                break
            end = inbuf.find(b"\n", start)
            if end < 0:
                corrbytes += start
                inbuf = inbuf[start:]
                break
            corrbytes += start
            if start:
                lastcorr = time.time()
            q = inbuf[start:end].decode("ascii", "replace").strip()
            inbuf = inbuf[end + 1:]
            if q.startswith("$PSTND,INFO"):
                fout.write(sentence("PSTND,INFO,%s,%s,%s,%s,%s,%s" % (s["maker"], s["name"], s["firmware"], s["serial"], s["antenna"], s["mount"])).encode("ascii"))
                fout.flush()
            f = q.split("*")[0].split(",")
            a = ""
            if f[1] == "BASE" and len(f) >= 5:
                base = [float(x) for x in f[2:5]]
                a = "PSTND,BASE,OK,%s,%s,%s" % tuple(f[2:5])
            elif f[1] == "CALSTAT" and len(f) >= 3:
                st = lambda k: "MISSING" if not cal[k] else ("OK" if time.time() < cal[k] else "EXPIRED")
                a = "PSTND,CALSTAT,TILT,%s" % st("TILT") if f[2] == "TILT" else "PSTND,CALSTAT,MAG,%s,%s" % (st("MAG"), st("ALIGN"))
            elif f[1] == "CAL" and len(f) >= 3 and f[2] == "STOP":
                if job:
                    a = "PSTND,CALEND,ABORT"
                job = None
            elif f[1] == "CAL" and len(f) >= 4 and f[2] in cal:
                job = [f[2], 0, float(f[3]), time.time() + 0.3]
            elif f[1] == "TILTCFG" and len(f) >= 3:
                a = "PSTND,TILTCFG,OK,%s" % f[2]
            elif f[1] == "RTX":
                a = "PSTND,RTX,NONE"
            if a:
                fout.write(sentence(a).encode("ascii"))
                fout.flush()
        if corrbytes:
            sys.stderr.write("corrections %d bytes\n" % corrbytes)
            sys.stderr.flush()
            if s["report"]:
                with open(s["report"], "w") as f:
                    f.write("corrections %d\n" % corrbytes)


if __name__ == "__main__":
    try:
        main()
    except (BrokenPipeError, KeyboardInterrupt):
        pass
