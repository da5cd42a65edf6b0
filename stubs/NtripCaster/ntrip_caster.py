#!/usr/bin/env python3
# Stand-in NTRIP caster (stubs/NtripCaster) on 127.0.0.1 for Penmap's NTRIP client (penmapcore.net
# NTRIPclient, Internet.GetSourceTable). NTRIP 1 over HTTP/1.0:
#   GET /            -> "SOURCETABLE 200 OK", one CAS and one STR line, ENDSOURCETABLE
#   GET /<mount>     -> with the right Basic account "ICY 200 OK", then RTCM 3 frames (message
#                       1005, the station's position) every second; GGA lines the client sends
#                       are accepted and logged; a wrong account gets "401 Unauthorized"
#   GET /<other>     -> the source table (as NTRIP 1 answers an unknown mount point)
# Usage: ntrip_caster.py [port] [mount] [user] [password]   (defaults 2101 STANDIN user pass)
# It logs one line per event on stdout: "listening PORT", "table", "connected MOUNT",
# "unauthorized", "gga <sentence>", "sent <bytes>".
import base64
import socket
import struct
import sys
import threading
import time

# Imported (stubs/GsmModem takes its frames from here), it keeps the defaults.
ARGS = sys.argv if __name__ == "__main__" else []
PORT = int(ARGS[1]) if len(ARGS) > 1 else 2101
MOUNT = ARGS[2] if len(ARGS) > 2 else "STANDIN"
USER = ARGS[3] if len(ARGS) > 3 else "user"
PASSWORD = ARGS[4] if len(ARGS) > 4 else "pass"
STATION = (3923000.0, 8000.0, 5012000.0)   # ECEF metres
lock = threading.Lock()


def log(text):
    with lock:
        sys.stdout.write(text + "\n")
        sys.stdout.flush()


def crc24q(data):
    crc = 0
    for b in data:
        crc ^= b << 16
        for _ in range(8):
            crc <<= 1
            if crc & 0x1000000:
                crc ^= 0x1864CFB
    return crc & 0xFFFFFF


def rtcm1005():
    # Message 1005: type 12 bits, station 12, ITRF year 6, GPS/GLO/GAL/ref flags 4, X 38,
    # oscillator 1, reserved 1, Y 38, quarter cycle 2, Z 38 (0.0001 m units): 152 bits.
    bits = 0
    def put(v, n):
        nonlocal bits
        bits = (bits << n) | (v & ((1 << n) - 1))
    put(1005, 12); put(1, 12); put(0, 6); put(0b1000, 4)
    put(int(STATION[0] * 10000), 38); put(0, 1); put(0, 1)
    put(int(STATION[1] * 10000), 38); put(0, 2)
    put(int(STATION[2] * 10000), 38)
    payload = bits.to_bytes(19, "big")
    frame = bytes([0xD3, 0, len(payload)]) + payload
    return frame + crc24q(frame).to_bytes(3, "big")


def table():
    body = ("CAS;127.0.0.1;%d;StandInCaster;Penmap stand-in;1;GBR;52.20;0.12;0.0.0.0;0;none\r\n"
            "STR;%s;Stand-in;RTCM 3.2;1005(1);2;GPS;StandInNet;GBR;52.20;0.12;1;0;stand-in;none;B;N;500;none\r\n"
            "ENDSOURCETABLE\r\n") % (PORT, MOUNT)
    return ("SOURCETABLE 200 OK\r\nServer: NTRIP stand-in\r\nContent-Type: text/plain\r\nContent-Length: %d\r\n\r\n" % len(body)) + body


def serve(conn):
    try:
        conn.settimeout(10)
        req = b""
        while b"\r\n\r\n" not in req and len(req) < 8192:
            d = conn.recv(1024)
            if not d:
                return
            req += d
        head, rest = req.split(b"\r\n\r\n", 1)
        lines = head.decode("ascii", "replace").split("\r\n")
        parts = lines[0].split()
        path = parts[1].lstrip("/") if len(parts) > 1 else ""
        auth = ""
        for l in lines[1:]:
            if l.lower().startswith("authorization:"):
                auth = l.split(":", 1)[1].strip()
        if path != MOUNT:
            log("table")
            conn.sendall(table().encode("ascii"))
            return
        want = "Basic " + base64.b64encode(("%s:%s" % (USER, PASSWORD)).encode()).decode()
        if auth != want:
            log("unauthorized")
            conn.sendall(b"HTTP/1.0 401 Unauthorized\r\nServer: NTRIP stand-in\r\nWWW-Authenticate: Basic realm=\"/" + MOUNT.encode() + b"\"\r\n\r\n")
            return
        log("connected " + MOUNT)
        conn.sendall(b"ICY 200 OK\r\n")
        conn.settimeout(0.2)
        buf = rest
        frame = rtcm1005()
        last = 0.0
        while True:
            now = time.time()
            if now - last >= 1.0:
                conn.sendall(frame)
                log("sent %d" % len(frame))
                last = now
            try:
                d = conn.recv(1024)
                if not d:
                    return
                buf += d
            except socket.timeout:
                pass
            while b"\n" in buf:
                line, buf = buf.split(b"\n", 1)
                line = line.decode("ascii", "replace").strip()
                if "GGA" in line[:6]:
                    log("gga " + line)
    except (OSError, ValueError):
        pass
    finally:
        conn.close()


def main():
    srv = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    srv.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    srv.bind(("127.0.0.1", PORT))
    srv.listen(5)
    log("listening %d" % srv.getsockname()[1])
    while True:
        conn, _ = srv.accept()
        threading.Thread(target=serve, args=(conn,), daemon=True).start()


if __name__ == "__main__":
    try:
        main()
    except KeyboardInterrupt:
        pass
