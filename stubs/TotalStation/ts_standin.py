#!/usr/bin/env python3
"""Stand-in total station, rangefinder and depth sensor for the program's plain serial drivers.

Run it behind a pseudo-terminal made by socat, e.g.
  socat pty,link=/tmp/ts,raw,echo=0 EXEC:"python3 ts_standin.py ts ts.json"
It reads command lines (CR LF) on stdin and answers on stdout. The kind (ts, rf, sensor) says
which instrument it is; the JSON settings file says where it stands and what it sees.

ts:     station [E,N,Z], instht, orientation (bearing of the circle's zero, degrees), prismht,
        prisms [[E,N,Z], ...] (each MEAS answers the next one in turn, from the first),
        tilt [sighting, cross] (degrees), info [maker, model, firmware, serial], battery.
        INFO, MEAS, ANGLES, SEARCH, TILT, LASER/TRACK/LOCK/COMP,1|0, TURN,hz,v, JOG,h,v|STOP
rf:     readings [[hd, sd, inclination, azimuth], ...] answered in turn to MEAS.
sensor: readings [metres, ...] answered in turn to READ.
Anything else is answered ERR,unknown.
"""
import json
import math
import sys


def fmt(x):
    return ("%.6f" % x).rstrip("0").rstrip(".")


def polar(s, p):
    st = s["station"]
    de, dn = p[0] - st[0], p[1] - st[1]
    dz = (p[2] + s.get("prismht", 0.0)) - (st[2] + s.get("instht", 0.0))
    hd = math.hypot(de, dn)
    sd = math.hypot(hd, dz)
    hz = (math.degrees(math.atan2(de, dn)) - s.get("orientation", 0.0)) % 360.0
    v = math.degrees(math.atan2(hd, dz))
    return hz, v, sd


def main():
    kind, settings = sys.argv[1], json.load(open(sys.argv[2]))
    state = {"next": 0, "comp": 1, "hz": 0.0}
    for raw in sys.stdin.buffer:
        cmd = raw.decode("ascii", "replace").strip().split(",")
        name = cmd[0].upper()
        if not name:
            continue
        out = "ERR,unknown"
        if kind == "ts":
            prisms = settings.get("prisms", [])
            if name == "INFO":
                out = "INFO," + ",".join(settings.get("info", ["Plain", "TS stand-in", "1.0", "0001"])) + "," + str(settings.get("battery", 80))
            elif name in ("MEAS", "ANGLES", "SEARCH"):
                if not prisms:
                    out = "ERR,no prism"
                else:
                    hz, v, sd = polar(settings, prisms[state["next"] % len(prisms)])
                    state["hz"] = hz
                    if name == "MEAS":
                        state["next"] += 1
                        out = "MEAS,%s,%s,%s" % (fmt(hz), fmt(v), fmt(sd))
                    else:
                        out = "%s,%s,%s" % (name, fmt(hz), fmt(v))
            elif name == "TILT":
                t = settings.get("tilt", [0.0, 0.0])
                out = "TILT,%s,%s,%d" % (fmt(t[0]), fmt(t[1]), state["comp"])
            elif name in ("LASER", "TRACK", "LOCK", "COMP", "JOG") and len(cmd) > 1:
                if name == "COMP":
                    state["comp"] = 1 if cmd[1] == "1" else 0
                out = "OK"
            elif name == "TURN" and len(cmd) > 2 and prisms:
                want = float(cmd[1])
                near = min(range(len(prisms)),
                           key=lambda i: abs((polar(settings, prisms[i])[0] - want + 180.0) % 360.0 - 180.0))
                state["next"] = near
                out = "OK"
        elif kind == "rf" and name == "MEAS":
            r = settings.get("readings", [])
            if r:
                out = "MEAS," + ",".join(fmt(x) for x in r[state["next"] % len(r)])
                state["next"] += 1
        elif kind == "sensor" and name == "READ":
            r = settings.get("readings", [])
            if r:
                out = "READ," + fmt(r[state["next"] % len(r)])
                state["next"] += 1
        sys.stdout.write(out + "\r\n")
        sys.stdout.flush()


if __name__ == "__main__":
    main()
