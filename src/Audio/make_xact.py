#!/usr/bin/env python3
"""Writes the three XACT files that Sound.Initialize opens: almeren.xgs (settings with the
Music and Sfx categories), wavbank.xwb (one short silent PCM wave) and soundbank.xsb (a cue for
every name in Sound.cueNames, playing that wave in the Music category for "music*" names and
in Sfx for the rest). XACT's own tool is Windows-only; the layouts follow MonoGame's readers
(MonoGame.Framework/Audio/Xact). Run from this folder: python3 make_xact.py"""
import re
import struct

CATEGORIES = ["Music", "Sfx"]
WAVE_BANK = b"wavbank"
RATE, SECONDS = 22050, 0.1
UNITY_DB = 0xB4       # XACT's byte for 0 dB
NO_LIMIT = 0xFF       # no instance limit on a category

source = open("../Sound.cs").read()
cue_table = re.search(r"cueNames\s*=\s*\{(.*?)\}", source, re.S).group(1)
cues = re.findall(r'"([^"]+)"', cue_table)

# Settings: header, then the categories and their null-terminated names.
header_size = 77
cats_offset = header_size
names_offset = cats_offset + 10 * len(CATEGORIES)
xgs = struct.pack("<4sHHHIIB", b"XGSF", 46, 42, 0, 0, 0, 3)
xgs += struct.pack("<7H", len(CATEGORIES), 0, 0x16, 0x16, 0, 0, 0)
xgs += struct.pack("<11I", cats_offset, 0, 0, 0, 0, 0, names_offset, names_offset, 0, 0, 0)
assert len(xgs) == header_size
for _ in CATEGORIES:
    xgs += struct.pack("<BHHBHBB", NO_LIMIT, 0, 0, 0, 0, UNITY_DB, 0x2)
xgs += b"".join(name.encode() + b"\0" for name in CATEGORIES)
open("almeren.xgs", "wb").write(xgs)

# Wave bank (version 43): five segments, bank data, one 24-byte entry, then the samples.
samples = bytes(int(RATE * SECONDS) * 2)
fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)   # PCM, mono, rate, align 2, 16 bit
data_offset, data_size = 52, 96
meta_offset, meta_size = data_offset + data_size, 24
play_offset = meta_offset + meta_size
xwb = struct.pack("<4sII", b"WBND", 43, 43)
xwb += struct.pack("<10I", data_offset, data_size, meta_offset, meta_size, 0, 0, 0, 0, play_offset, len(samples))
bank = struct.pack("<II64sIII", 0, 1, WAVE_BANK, meta_size, 64, 2048)
xwb += bank + bytes(data_size - len(bank))
xwb += struct.pack("<IIIIII", 0, fmt, 0, len(samples), 0, 0)
xwb += samples
open("wavbank.xwb", "wb").write(xwb)

# Sound bank (version 43): header, names, simple cues, then one sound per category.
names = b"".join(c.encode() + b"\0" for c in cues)
bank_names_offset = 74 + 64
cue_names_offset = bank_names_offset + 64
simple_offset = cue_names_offset + len(names)
sounds_offset = simple_offset + 5 * len(cues)
xsb = struct.pack("<4sHHHIIB", b"SDBK", 46, 43, 0, 0, 0, 1)
xsb += struct.pack("<HHHHBHHH", len(cues), 0, 0, len(cues), 1, len(CATEGORIES), len(names), 0)
xsb += struct.pack("<10I", simple_offset, 0, cue_names_offset, 0, 0, 0, bank_names_offset, 0, 0, sounds_offset)
xsb += b"soundbank".ljust(64, b"\0") + WAVE_BANK.ljust(64, b"\0") + names
for cue in cues:
    category = 0 if cue.startswith("music") else 1
    xsb += struct.pack("<BI", 0, sounds_offset + 12 * category)
for category in range(len(CATEGORIES)):
    xsb += struct.pack("<BHBhBHHB", 0, category, UNITY_DB, 0, 0, 0, 0, 0)
open("soundbank.xsb", "wb").write(xsb)
