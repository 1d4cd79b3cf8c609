#!/usr/bin/env python3
"""Stand-in for a serial (RS-232) target device, for the serial test terminal and its tests.

It talks on stdin/stdout, which serial-setup.sh joins to a pseudo-terminal (the COM port).
A command ends at CR or LF, or after 0.3 s without bytes. The device keeps named settings:
  "NAME VALUE"  stores VALUE under NAME and answers "NAME=VALUE"
  "NAME?"       answers "NAME=VALUE", or "NAME=?" when nothing is stored
  anything else answers "ERR <command>"
Every answer ends with CR. Names are not case sensitive.
"""
import os, select

settings = {}

def answer(command):
    text = command.decode("latin-1").strip()
    if not text:
        return None
    if text.endswith("?"):
        name = text[:-1].strip().upper()
        return "%s=%s" % (name, settings.get(name, "?"))
    parts = text.split(None, 1)
    if len(parts) == 2:
        settings[parts[0].upper()] = parts[1]
        return "%s=%s" % (parts[0].upper(), parts[1])
    return "ERR " + text

def main():
    pending = b""
    while True:
        if select.select([0], [], [], 0.3)[0]:
            chunk = os.read(0, 256)
            if not chunk:
                return
            lines = (pending + chunk).replace(b"\n", b"\r").split(b"\r")
            pending = lines.pop()
        else:
            lines, pending = [pending], b""
        for line in lines:
            reply = answer(line)
            if reply is not None:
                os.write(1, reply.encode("latin-1") + b"\r")

if __name__ == "__main__":
    main()
