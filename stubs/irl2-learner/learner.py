#!/usr/bin/env python3
"""Stand-in for the IRL2 IR learner/blaster on a serial port, for the IR page's capture and
Transmit IR (CHLSerialPort's ASCII protocol; README "IR learner stand-in").

    learner.py PULSES [SENT] [--version AA.BB.CC.DD]

It talks on stdin/stdout, which stubs/serial-device/serial-setup.sh joins to a pseudo-terminal
(the COM port). Commands end with CR (or LF); answers end with CR. Times on the line are learner
ticks of 1/230400 s, the carrier is 1843200 / frequency, all in hex. It answers only where the
program reads an answer: a real port drops what comes while it is closed, a pty keeps it for the
next open, where it would spoil the next version reply.
  &IRL2,VER      -> &IRL2,VER,AA,BB,CC,DD (the firmware version, default 01.02.01.02)
  &IRL2,SPD,H    -> &IRL2,ACK, high speed; a second later (the remote's button) it reports the
                    code of PULSES, read then, one line a pulse: &IRL2,LRN,<carrier>,<on>,<off>
  &IRL2,SPD,L    -> low speed (a report not yet made is dropped)
  &IRL2,DLD,<carrier & FF>,<pulses>,<preamble>,<repeats>,<on>,<off>,...
                 -> &IRL2,ACK and keeps the code when the pulse count matches, else &IRL2,NAK
  &IRL2,XMT      -> sends the kept code: appends it to SENT in PULSES' format
  anything else  -> &IRL2,NAK
PULSES: a "carrier <Hz>" line and one "<on> <off>" line a pulse, in microseconds; '#' comments.
"""
import argparse, os, select, time

TICK = 1e6 / 230400

def load(path):
    carrier, pulses = 38000, []
    for line in open(path):
        words = line.split("#")[0].split()
        if len(words) == 2 and words[0] == "carrier":
            carrier = int(words[1])
        elif len(words) == 2:
            pulses.append((int(words[0]), int(words[1])))
    return carrier, pulses

def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("pulses"), parser.add_argument("sent", nargs="?")
    parser.add_argument("--version", default="01.02.01.02")
    args = parser.parse_args()
    sent, version = args.sent, args.version
    state = {"code": None, "capture": None}

    def write(text):
        os.write(1, text.encode("ascii") + b"\r")

    def answer(line):
        f = line.strip().split(",")
        if f[0] != "&IRL2" or len(f) < 2:
            return write("&IRL2,NAK")
        if f[1] == "VER":
            return write("&IRL2,VER," + ",".join(version.split(".")))
        if f[1] == "SPD" and len(f) == 3 and f[2] in ("H", "L"):
            state["capture"] = time.time() + 1.0 if f[2] == "H" else None
            return write("&IRL2,ACK") if f[2] == "H" else None
        if f[1] == "DLD":
            try:
                head, times = [int(x, 16) for x in f[2:6]], [int(x, 16) for x in f[6:]]
            except ValueError:
                return write("&IRL2,NAK")
            if len(head) < 4 or len(times) != 2 * head[1]:
                return write("&IRL2,NAK")
            state["code"] = (head, times)
            return write("&IRL2,ACK")
        if f[1] == "XMT":
            if state["code"] and sent:
                (freq, count, preamble, repeats), times = state["code"]
                with open(sent, "a") as out:
                    out.write("# sent: %d pulses, preamble %d, repeats %d\ncarrier %d\n" %
                              (count, preamble, repeats, round(1843200 / freq) if freq else 0))
                    for i in range(0, len(times), 2):
                        out.write("%d %d\n" % (round(times[i] * TICK), round(times[i + 1] * TICK)))
            return None
        write("&IRL2,NAK")

    pending = b""
    while True:
        if state["capture"] and time.time() >= state["capture"]:
            state["capture"] = None
            carrier, pulses = load(args.pulses)
            for on, off in pulses:
                write("&IRL2,LRN,%X,%X,%X" % (round(1843200 / carrier), round(on / TICK), round(off / TICK)))
        if not select.select([0], [], [], 0.1)[0]:
            continue
        chunk = os.read(0, 1024)
        if not chunk:
            return
        lines = (pending + chunk).replace(b"\n", b"\r").split(b"\r")
        pending = lines.pop()
        for line in lines:
            if line.strip():
                answer(line.decode("ascii", "replace"))

if __name__ == "__main__":
    main()
