#!/usr/bin/env python3
"""Stand-in for a g! controller on the LAN (the device; not part of the project).

It answers the finder's UDP requests on port 444 (README, "Controller discovery request") for one
record of a data file of controllers: 01 00 00 00 gets the 40-byte reply, 04 00 00 00 the 100-byte
configuration record (the layouts TGateway decodes). A 104-byte set-configuration packet
07 00 00 00 carrying the record's MAC is applied to the record and written back to the file; with
--iface the namespace's interface also takes the new address, as the controller would on reboot.

    controller.py DATAFILE NAME [--iface IF]
"""
import socket, subprocess, sys

FIELDS = "name address mask gateway dns mac port type protocol baud version password description".split()
ADD_CLIENTQ, ADD_CLIENTA, PINGBRICKQ, SETBRICKCONFIGBCQ = 1, 2, 4, 7


def load(path):
    with open(path) as f:
        rows = [l.split(None, len(FIELDS) - 1) for l in f if l.strip() and not l.startswith("#")]
    return [dict(zip(FIELDS, r)) for r in rows]


def save(path, records):
    with open(path) as f:
        head = [l for l in f if l.startswith("#")]
    with open(path, "w") as f:
        f.writelines(head + [" ".join(r[k].strip() for k in FIELDS if k in r) + "\n" for r in records])


def quad(text, reverse=False):
    b = bytes(int(x) for x in text.split("."))
    return b[::-1] if reverse else b


def text(data):
    return data.split(b"\0")[0].decode("ascii")


def reply40(r):
    name = r["name"].encode("ascii")[:27]
    head = ADD_CLIENTA.to_bytes(4, "little") + quad(r["address"]) + int(r["port"]).to_bytes(2, "little")
    return (head + bytes([int(r["type"]), 0]) + name).ljust(40, b"\0")


def record100(r):
    d = bytearray(100)
    for i, k in enumerate(("address", "mask", "gateway", "dns")):
        d[4 * i:4 * i + 4] = quad(r[k], True)
    d[16:22] = bytes.fromhex(r["mac"].replace(":", ""))[::-1]
    name, version = r["name"].encode("ascii")[:27], r["version"].encode("ascii")[:35]
    d[22:22 + len(name)] = name
    d[50:54] = int(r["port"]).to_bytes(4, "little")
    d[54:54 + len(version)] = version
    d[90], d[92] = int(r["type"]), int(r["protocol"])
    d[94:96] = int(r["baud"]).to_bytes(2, "little")
    return bytes(d)


def apply(r, d):
    """d is a 100-byte record (the set packet without its header); it is the record's own when
    its MAC matches."""
    if d[16:22][::-1].hex(":") != r["mac"].lower():
        return False
    for i, k in enumerate(("address", "mask", "gateway", "dns")):
        r[k] = ".".join(str(b) for b in d[4 * i:4 * i + 4][::-1])
    r.update(name=text(d[22:50]), port=str(int.from_bytes(d[50:54], "little")), version=text(d[54:90]),
             type=str(d[90]), protocol=str(d[92]), baud=str(int.from_bytes(d[94:96], "little")))
    return True


def prefix(mask):
    return sum(bin(int(x)).count("1") for x in mask.split("."))


def main():
    path, name = sys.argv[1], sys.argv[2]
    iface = sys.argv[4] if len(sys.argv) > 4 and sys.argv[3] == "--iface" else None
    s = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    s.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    s.bind(("0.0.0.0", 444))
    while True:
        data, sender = s.recvfrom(2048)
        records = load(path)
        r = next((x for x in records if x["name"] == name), None)
        if r is None or len(data) < 4:
            continue
        kind = int.from_bytes(data[:4], "little")
        if kind == ADD_CLIENTQ:
            s.sendto(reply40(r), sender)
        elif kind == PINGBRICKQ:
            s.sendto(record100(r), sender)
        elif kind == SETBRICKCONFIGBCQ and len(data) == 104 and apply(r, data[4:]):
            save(path, records)
            name = r["name"]
            print("set", " ".join(r[k].strip() for k in FIELDS if k in r), flush=True)
            if iface and r["address"] != "0.0.0.0":
                subprocess.run(["ip", "addr", "flush", "dev", iface])
                subprocess.run(["ip", "addr", "add", "%s/%d" % (r["address"], prefix(r["mask"])), "dev", iface])


if __name__ == "__main__":
    main()
