#!/usr/bin/env python3
"""Writes the game's placeholder content into src/Content: flat-coloured PNG textures and
XACT files (settings, one wave bank of silence, four sound banks) laid out as MonoGame's
XACT readers read them. Run from the repository root; the output is committed."""
import os, struct, zlib

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'src', 'Content')

def png(path, w, h, rgb):
    row = b'\0' + bytes(rgb + (255,)) * w
    chunk = lambda t, d: struct.pack('>I', len(d)) + t + d + struct.pack('>I', zlib.crc32(t + d))
    data = (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', w, h, 8, 6, 0, 0, 0))
            + chunk(b'IDAT', zlib.compress(row * h, 9)) + chunk(b'IEND', b''))
    write(path, data)

def write(path, data):
    path = os.path.join(ROOT, path)
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as f:
        f.write(data)

# Team folders by index, coloured after TeamSelect.getTeamColor; sprite sheets a darker shade.
TEAMS = [('Cranks', (255, 0, 0)), ('EDubs', (255, 255, 0)), ('Filters', (220, 220, 220)),
         ('Pounders', (238, 130, 238)), ('Spiders', (50, 205, 50)), ('Weevils', (103, 107, 205)),
         ('Wiggies', (173, 216, 230)), ('Binkies', (255, 165, 0))]
for name, colour in TEAMS:
    dark = tuple(c * 11 // 20 for c in colour)
    png('Teams/%s/Skater.png' % name, 182, 188, dark)
    png('Teams/%s/Goalie.png' % name, 182, 188, tuple(c * 2 // 5 for c in colour))
    png('Teams/%s/Logo.png' % name, 300, 300, colour)
for path, w, h, rgb in [('Teams/Reff', 182, 188, (30, 30, 30)), ('Rink/Rink', 1500, 600, (225, 240, 250)),
                        ('Rink/Boards', 1500, 289, (120, 80, 40)), ('Rink/Goal', 100, 300, (200, 30, 30)),
                        ('Rink/Puck', 40, 40, (10, 10, 10)), ('Rink/Indicator', 80, 20, (255, 220, 0)),
                        ('Rink/blackSquare', 200, 200, (255, 255, 255)), ('buttons', 356, 70, (90, 90, 90)),
                        ('Title', 500, 136, (20, 40, 110)), ('theBear', 746, 290, (110, 70, 30)),
                        ('buyscreen', 1280, 720, (30, 50, 90)), ('controls', 800, 400, (70, 70, 70))]:
    png(path + '.png', w, h, rgb)

# XACT global settings: categories Global, Default and Music, unlimited instances at 0 dB.
CATEGORIES = ['Global', 'Default', 'Music']
cats = b''.join(struct.pack('<BHHBHBB', 0xFF, 0, 0, 0, 0, 0xB4, 0) for _ in CATEGORIES)
names = b''.join(c.encode() + b'\0' for c in CATEGORIES)
head = 77
end = head + len(cats) + len(names)
write('Audio/BlockeySounds.xgs', b'XGSF' + struct.pack('<HHHIIB', 46, 42, 0, 0, 0, 1)
      + struct.pack('<7H', len(CATEGORIES), 0, 0, 0, 0, 0, 0)
      + struct.pack('<11I', head, end, 0, 0, 0, 0, head + len(cats), end, 0, 0, 0) + cats + names)

# Wave bank "Game Bank": one 16-bit mono PCM wave of 0.1 s silence at 22050 Hz.
RATE, SAMPLES = 22050, 2205
wave = bytes(SAMPLES * 2)
fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)
bank = struct.pack('<II', 0, 1) + b'Game Bank'.ljust(64, b'\0') + struct.pack('<III', 24, 0, 4) + bytes(12)
meta = struct.pack('<6I', SAMPLES << 4, fmt, 0, len(wave), 0, 0)
offsets = [52, 52 + len(bank), 52 + len(bank) + len(meta)]
segments = [(offsets[0], len(bank)), (offsets[1], len(meta)), (offsets[2], 0), (0, 0), (offsets[2], len(wave))]
write('Audio/Game Bank.xwb', b'WBND' + struct.pack('<ii', 46, 44)
      + b''.join(struct.pack('<ii', o, n) for o, n in segments) + bank + meta + wave)

# Sound banks: simple cues, each with its own sound that plays wave 0 of wave bank 0.
def sound_bank(file, cues, category):
    names = b''.join(c.encode() + b'\0' for c in cues)
    wavebanks, cue_names = 138, 138 + 64
    simple = cue_names + len(names)
    sounds = simple + 5 * len(cues)
    body = (struct.pack('<HHHHBHHH', len(cues), 0, 0, len(cues), 1, len(cues), len(names), 0)
            + struct.pack('<10I', simple, 0, cue_names, 0, 0, 0, wavebanks, 0, 0, sounds)
            + bytes(64) + b'Game Bank'.ljust(64, b'\0') + names
            + b''.join(struct.pack('<BI', 0, sounds + 12 * i) for i in range(len(cues)))
            + struct.pack('<BHBhBHHB', 0, category, 0xB4, 0, 0, 0, 0, 0) * len(cues))
    write('Audio/%s.xsb' % file, b'SDBK' + struct.pack('<HHHIIB', 46, 43, 0, 0, 0, 1) + body)

sound_bank('Music Bank', ['Intro', 'RockonChicagoMain', 'Intermission', 'Outro', 'RockOnChicagoEnd', 'MaltShopBop'], 2)
sound_bank('Blockey Bank', ['whoosh', 'sideboards', 'endboards', 'thump', 'shot', 'pass'], 1)
sound_bank('Game Bank', ['tune', 'clap', 'whistle', 'horn', 'cheer1', 'cheer2', 'cheer3'], 1)
sound_bank('Menu Bank', ['click', 'menuDec', 'menuInc', 'menuSel', 'squeek', 'whoosh'], 1)
