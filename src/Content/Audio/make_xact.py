#!/usr/bin/env python3
# Writes the plainest working XACT files that Sound.Initialize opens: bunnySounds.xgs (one
# category), Wave Bank.xwb (an in-memory bank of one short silent 16-bit PCM wave) and
# Sound Bank.xsb (every cue the game plays, each on that wave; Loop_95 loops).
# Run from this folder: python3 make_xact.py
import struct

CUES = ["Techno", "implosion", "battle029 2", "CARDSBU", "Loop_95", "HappySoHappy", "QUICKCL", "TICK", "errorBeep2"]
LOOPED = {"Loop_95"}
BANK = b"Wave Bank"
RATE = 22050
VOLUME = 180  # 0 dB in XACT's volume byte

# Global settings: header, then the category table and its names; no variables, curves or DSP.
category = struct.pack("<BHHBHBB", 255, 0, 0, 0, 0, VOLUME, 0)
names = b"Default\0"
offsets = [77, 0, 0, 0, 0, 0, 77 + len(category), 0, 0, 0, 0]
xgs = struct.pack("<IHHHIIB", 0x46534758, 0, 0, 0, 0, 0, 1)
xgs += struct.pack("<7H", 1, 0, 0, 0, 0, 0, 0) + struct.pack("<11I", *offsets)
open("bunnySounds.xgs", "wb").write(xgs + category + names)

# Wave bank, version 46: five segments (bank data, entry metadata, seek tables, names, waves).
wave = bytes(RATE // 10 * 2)
fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)  # PCM, mono, 22050 Hz, 2-byte blocks, 16 bits
bank = struct.pack("<ii64siii", 0, 1, BANK, 24, 64, 4)
entry = struct.pack("<iIiiii", 0, fmt, 0, len(wave), 0, 0)
segments = [(52, len(bank)), (52 + len(bank), len(entry)), (0, 0), (0, 0), (52 + len(bank) + len(entry), len(wave))]
xwb = b"WBND" + struct.pack("<ii", 46, 44) + b"".join(struct.pack("<ii", *s) for s in segments)
open("Wave Bank.xwb", "wb").write(xwb + bank + entry + wave)

# Sound bank: simple cues, each pointing to a sound on track 0 of wave bank 0. A simple sound
# never loops, so a looped cue gets a complex sound whose one clip plays the wave with loop
# count 255 (for ever).
names = b"".join(c.encode() + b"\0" for c in CUES)
HEADER = 74
bank_names = HEADER
cue_names = bank_names + 64
cues = cue_names + len(names)
sounds = cues + 5 * len(CUES)
body = b""
table = b""
for c in CUES:
    where = sounds + len(body)
    table += struct.pack("<BI", 0, where)
    if c in LOOPED:
        events = where + 9 + 1 + 9
        body += struct.pack("<BHBhBHB", 1, 0, VOLUME, 0, 0, 0, 1)
        body += struct.pack("<BIHH", VOLUME, events, 0, 0)
        body += struct.pack("<BIHBBHBBHH", 1, 1, 0, 0, 0, 0, 0, 255, 0, 0)
    else:
        body += struct.pack("<BHBhBHHB", 0, 0, VOLUME, 0, 0, 0, 0, 0)
xsb = struct.pack("<IHHHIIB", 0x4B424453, 0, 0, 0, 0, 0, 1)
xsb += struct.pack("<HHHHBHHH", len(CUES), 0, 0, 0, 1, len(CUES), len(names), 0)
xsb += struct.pack("<10I", cues, 0, cue_names, 0, 0, 0, bank_names, 0, 0, 0)
assert len(xsb) == HEADER
open("Sound Bank.xsb", "wb").write(xsb + struct.pack("<64s", BANK) + names + table + body)
