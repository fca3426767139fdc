#!/usr/bin/env python3
# Stand-in for SQL Server, for tests and the example: speaks TDS 7.4 (plain text, no TLS) to the
# System.Data.SqlClient of Mono and hands each statement to one SQLite database in memory, shared by
# all connections for the server's life. The SQL it takes is SQLite's.
# Usage: python3 tds_server.py [port]   (listens on 127.0.0.1, default port 1433)
import socketserver, sqlite3, struct, sys, threading

db = sqlite3.connect(":memory:", check_same_thread=False, isolation_level=None)
lock = threading.Lock()


def us(text):  # US_VARCHAR: USHORT count of UTF-16 characters
    return struct.pack("<H", len(text)) + text.encode("utf-16-le")


def b_var(text):  # B_VARCHAR: BYTE count of UTF-16 characters
    return bytes([len(text)]) + text.encode("utf-16-le")


def done(status, count=0, cmd=0):
    return struct.pack("<BHHQ", 0xFD, status, cmd, count)


def plp(data):  # PLP: total length, one chunk, then the terminator
    return struct.pack("<Q", len(data)) + (struct.pack("<I", len(data)) + data if data else b"") + b"\0\0\0\0"


COLLATION = b"\x09\x04\xd0\x00\x34"
TYPES = {  # python type: (TYPE_INFO, value writer)
    int: (b"\x26\x08", lambda v: b"\x08" + struct.pack("<q", v)),
    float: (b"\x6d\x08", lambda v: b"\x08" + struct.pack("<d", v)),
    str: (b"\xe7\xff\xff" + COLLATION, lambda v: plp(str(v).encode("utf-16-le"))),
    bytes: (b"\xa5\xff\xff", plp),
}
NULLS = {int: b"\0", float: b"\0", str: b"\xff" * 8, bytes: b"\xff" * 8}


def column_type(values):
    kinds = {type(v) for v in values if v is not None}
    for kind in (bytes, str, float, int):
        if kind in kinds:
            return kind
    return str


def run(sql, params):
    try:
        with lock:
            cur = db.execute(sql, params)
            rows = cur.fetchall()
    except sqlite3.Error as e:
        body = struct.pack("<iBB", 50000, 1, 16) + us(str(e)) + b_var("sqlite") + b_var("") + struct.pack("<i", 1)
        return b"\xaa" + struct.pack("<H", len(body)) + body + done(0x02)
    if cur.description is None:
        return done(0x10, cur.rowcount) if cur.rowcount >= 0 else done(0)
    kinds = [column_type([r[i] for r in rows]) for i in range(len(cur.description))]
    out = b"\x81" + struct.pack("<H", len(kinds))
    for kind, col in zip(kinds, cur.description):
        out += struct.pack("<IH", 0, 0x01) + TYPES[kind][0] + b_var(col[0])
    for row in rows:
        out += b"\xd1"
        for kind, v in zip(kinds, row):
            if v is None:
                out += NULLS[kind]
            else:
                out += TYPES[kind][1](v)
    return out + done(0x10, len(rows), 0xC1)


class Reader:
    def __init__(self, data, pos=0):
        self.data, self.pos = data, pos

    def take(self, n):
        self.pos += n
        return self.data[self.pos - n:self.pos]

    def num(self, fmt):
        return struct.unpack("<" + fmt, self.take(struct.calcsize(fmt)))[0]

    def value(self):  # TYPE_INFO then value; NVARCHAR and BIGVARBINARY, plain or PLP
        kind = self.num("B")
        if kind not in (0xE7, 0xA5):
            raise ValueError("parameter type 0x%02X is not supported" % kind)
        maxlen = self.num("H")
        if kind == 0xE7:
            self.take(5)
        if maxlen == 0xFFFF:
            total = self.num("Q")
            if total == 0xFFFFFFFFFFFFFFFF:
                return None
            data = b""
            while True:
                n = self.num("I")
                if n == 0:
                    break
                data += self.take(n)
        else:
            n = self.num("H")
            if n == 0xFFFF:
                return None
            data = self.take(n)
        return data.decode("utf-16-le") if kind == 0xE7 else data


def rpc(payload):  # sp_executesql: the statement, its declarations, then the named parameters
    r = Reader(payload, struct.unpack_from("<I", payload)[0])
    n = r.num("H")
    r.take((2 if n == 0xFFFF else n * 2) + 2)  # procedure id or name, then option flags
    values = []
    while r.pos < len(payload):
        name = r.take(r.num("B") * 2).decode("utf-16-le")
        r.take(1)  # status flags
        values.append((name.lstrip("@"), r.value()))
    return values[0][1], dict(values[2:])


class Handler(socketserver.BaseRequestHandler):
    def recv(self, n):
        data = b""
        while len(data) < n:
            part = self.request.recv(n - len(data))
            if not part:
                raise EOFError
            data += part
        return data

    def send(self, kind, payload):
        for i in range(0, max(len(payload), 1), 4088):
            part = payload[i:i + 4088]
            last = 1 if i + 4088 >= len(payload) else 0
            self.request.sendall(struct.pack(">BBHHBB", kind, last, len(part) + 8, 0, 1, 0) + part)

    def handle(self):
        try:
            while True:
                payload, status = b"", 0
                while not status & 1:
                    kind, status, length = struct.unpack(">BBH", self.recv(4))
                    self.recv(4)
                    payload += self.recv(length - 8)
                if kind == 0x12:  # PRELOGIN: VERSION, then ENCRYPTION NOT_SUP
                    self.send(4, b"\x00\x00\x0b\x00\x06\x01\x00\x11\x00\x01\xff" + b"\x0f\x00\x07\xd0\x00\x00" + b"\x02")
                elif kind == 0x10:  # LOGIN7: LOGINACK for TDS 7.4
                    ack = b"\x01\x74\x00\x00\x04" + b_var("sqlite") + b"\x0f\x00\x07\xd0"
                    env = b"\x07\x05" + COLLATION + b"\x00"  # ENVCHANGE: the default collation
                    self.send(4, b"\xe3" + struct.pack("<H", len(env)) + env + b"\xad" + struct.pack("<H", len(ack)) + ack + done(0))
                elif kind == 0x01:  # SQLBatch: skip ALL_HEADERS
                    self.send(4, run(payload[struct.unpack_from("<I", payload)[0]:].decode("utf-16-le"), {}))
                elif kind == 0x03:
                    self.send(4, run(*rpc(payload)))
        except (EOFError, ConnectionError):
            pass


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == "__main__":
    Server(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 1433), Handler).serve_forever()
