#!/usr/bin/env python3
"""Writes blank placeholder content as MonoGame DesktopGL .xnb files into the folder given
(default Content/Generated): transparent textures, silent sounds and Effects/BrightEffect.
The fonts are not made here: Content/Fonts/*.xnb are committed, built once from the .spritefont
files beside them with the content builder (dotnet-mgcb 3.8.3, x64 only), in Content/Fonts:
  dotnet mgcb /platform:DesktopGL /outputDir:. /intermediateDir:/tmp/obj /compress
    /importer:FontDescriptionImporter /processor:FontDescriptionProcessor
    /processorParam:TextureFormat=Color /build:Fixedsys18.spritefont /build:Fixedsys24.spritefont
    /build:Fixedsys36.spritefont /build:Fixedsys72.spritefont   (all four in one run)
Usage: python3 make_placeholders.py [OUTDIR]"""
import fnmatch, os, struct, sys, zlib

# Texture sizes. A sheet must hold every cell, tile and source rectangle the code cuts from it.
SIZES = {
    "Players/Player*": (1200, 300),   # 150x150 cells, columns 0-7, rows 0-1 (AnimationBuilder)
    "Enemy/BasicZombie": (960, 120),  # 120x120 cells, columns 0-7, row 0
    "Enemy/LargeZombie": (1200, 150), # 150x150 cells
    "Enemy/SkeletonZombie": (1040, 130), "Enemy/FemaleSkeletonZombie": (1040, 130),  # 130x130
    "Enemy/BusinessZombie": (1040, 130), "Enemy/BusinessZombie2": (1040, 130),
    "Enemy/Punk": (960, 120), "Enemy/PunkYellow": (960, 120),
    "Enemy/FemalePunk": (960, 120), "Enemy/FemalePunkPink": (960, 120),
    "Enemy/Raver*": (960, 120),
    "Enemy/*Boss*": (1600, 200),      # bosses: 200x200 cells
    "Enemy/ZombieBlood": (192, 64),   # tiles 64x64 at x 0, 64, 128
    "Enemy/ZombieChunks": (120, 20),  # tiles 20x20 at x 0..100
    "Weapon/MuzzleBlast": (1220, 50),          # clip 20x50, cells 0, 20, 40, 60 (Gun)
    "Weapon/ChainMuzzleBlast": (1220, 50),     # same (ChainGun)
    "Weapon/ShotGunMuzzleBlast": (4840, 50),   # clip 40x50, cells 0, 40, 80, 120 (ShotGun)
    "Items/BathSaltAura": (30, 30),   # tile 30x30 (BathSalt)
    "Items/BathSalt": (30, 30),       # its size is the salt's hit box (ItemVending)
    "Items/MedPack": (32, 32), "Items/MachineGun": (32, 32), "Items/ShotGun": (32, 32),
    "Items/FireGun": (32, 32), "Items/ChainGun": (32, 32), "Items/ParticleGun": (32, 32),
    "Items/GrenadeLauncher": (32, 32),  # tile 32x32 (PlayerItem)
    "Projectile/Particle": (8, 8),    # tile 8x8 (Player)
    "Projectile/bullet": (7, 11),     # Gun.projectileDrawRect
    "Projectile/ShotgunBullet": (7, 7),  # ShotGun's draw rectangle
    "Light/ambientLight": (1280, 720),   # source rectangle = the 1280x720 screen
    "Light/darkness": (5, 3),         # drawn at scale 256 to cover the screen
    "UI/Line": (15, 1200),            # source rectangles 15x1200 and 15x725 (Leveler)
}
TEXTURES = """UI/Text/DemoExpired Light/darkness Light/light Light/Boss1Aura Light/SkeletonBossAura
Light/FootballBossAura1 Light/FootballBossAura2 Light/EvilBossAura Light/medPackAura
Players/PlayerOne Players/PlayerTwo Players/PlayerThree Players/PlayerFour
Enemy/BasicZombie Enemy/LargeZombie Enemy/SkeletonZombie Enemy/FemaleSkeletonZombie Enemy/Punk
Enemy/PunkYellow Enemy/FemalePunk Enemy/FemalePunkPink Enemy/Raver1 Enemy/Raver2 Enemy/Raver3
Enemy/Raver4 Enemy/BusinessZombie Enemy/BusinessZombie2 Enemy/Boss1 Enemy/SkeletonBoss
Enemy/RaveBoss Enemy/FootballBoss Enemy/EvilBoss Enemy/ZombieBlood Enemy/ZombieChunks
Light/Env/SharpLaserLight Light/Env/Skull Light/Env/Diamond Light/Env/Bio Light/Env/Box
Light/Env/Ring Light/Env/Flower Light/Env/Star Light/Env/Triangle Light/Env/ZigZagLaserLight
Items/BathSalt Items/BathSaltAura Items/MedPack Items/MachineGun Items/ShotGun Items/FireGun
Items/ChainGun Items/ParticleGun Items/GrenadeLauncher Projectile/bullet Projectile/ShotgunBullet
Projectile/chainBullet Projectile/Fire Projectile/Particle Projectile/Grenade Weapon/MuzzleBlast
Weapon/ShotGunMuzzleBlast Weapon/ChainMuzzleBlast UI/Life Level/slateTiles Level/blueBlockTile
Level/checker Level/grass Level/redStone Light/ambientLight UI/Line
UI/Menu/BTZLogo UI/Buttons/XButton UI/Buttons/YButton UI/Buttons/AButton UI/Buttons/BButton
UI/Text/PressStartWhenReady UI/Text/HowToPlay UI/Text/Quit UI/Text/QuitConfirm UI/Text/Resume
UI/Text/GameOver UI/Menu/pressStart UI/Menu/HighScores UI/Menu/Credits UI/Menu/MenuBG
DWLogo/Logo DWLogo/Clouds DWLogo/Sky DWLogo/Black""".split()
SOUNDS = """Music/DeltaTunes-StriketheStars Music/DeltaTunes-Remembrance Music/DeltaTunes-T2DLOOP
Music/DeltaTunes-PlagueLoop SoundEffects/Guns/BasicGunShot SoundEffects/Guns/Particle
SoundEffects/Guns/Fire SoundEffects/Guns/ChainShot SoundEffects/Guns/Grenade
SoundEffects/Guns/Explosion SoundEffects/Guns/Shotgun
SoundEffects/ItemAquired SoundEffects/MenuMove SoundEffects/Aquired""".split() + [
    "SoundEffects/Zombie/%s%d" % (n, i) for n, c in (("Ether", 4), ("Grunt", 10)) for i in range(c)] + [
    "SoundEffects/Zombie/AquiredSalt%d" % i for i in range(1, 5)]

# Pixel shader for SpriteBatch: SpriteBatch's vertex shader supplies vFrontColor and vTexCoord0.
GLSL = b"""#ifdef GL_ES
precision mediump float;
#endif
uniform vec4 ps_uniforms_vec4[1];
uniform sampler2D ps_s0;
varying vec4 vFrontColor;
varying vec4 vTexCoord0;
void main()
{
    gl_FragColor = texture2D(ps_s0, vTexCoord0.xy) * vFrontColor * ps_uniforms_vec4[0].x;
}
"""

def v7(n):  # .NET 7-bit encoded int
    out = b""
    while n >= 0x80:
        out += bytes([n & 0x7F | 0x80]); n >>= 7
    return out + bytes([n])

def s(text):
    b = text.encode(); return v7(len(b)) + b

def i32(*v): return struct.pack("<%di" % len(v), *v)

def xnb(reader, payload):
    body = v7(1) + s("Microsoft.Xna.Framework.Content." + reader) + i32(0) + v7(0) + v7(1) + payload
    return b"XNBd\x05\x00" + i32(10 + len(body)) + body

def texture(w, h):
    return xnb("Texture2DReader", i32(0, w, h, 1, w * h * 4) + bytes(w * h * 4))

def sound(ms=200, rate=44100):
    n = rate * ms // 1000
    fmt = struct.pack("<HHIIHHH", 1, 1, rate, rate * 2, 2, 16, 0)
    return xnb("SoundEffectReader", i32(18) + fmt + i32(n * 2) + bytes(n * 2) + i32(0, n, ms))

def effect():
    key = zlib.crc32(GLSL) - (1 << 31)
    blob = b"MGFX" + bytes([10, 0]) + i32(key)
    blob += i32(1) + s("ps_uniforms_vec4") + struct.pack("<h", 16) + i32(1) + i32(0) + struct.pack("<H", 0)
    blob += i32(1) + b"\x00" + i32(len(GLSL)) + GLSL           # one pixel shader
    blob += b"\x01" + bytes([0, 0, 0, 0]) + s("ps_s0") + b"\x01"  # sampler 2D, slot 0, parameter 1
    blob += b"\x01\x00" + b"\x00"                               # constant buffer 0; no attributes
    blob += i32(2)                                              # parameters
    blob += bytes([0, 3]) + s("Intensity") + s("") + i32(0) + bytes([1, 1]) + i32(0, 0) + struct.pack("<f", 1.0)
    blob += bytes([3, 7]) + s("Texture") + s("") + i32(0) + bytes([0, 0]) + i32(0, 0)
    blob += i32(1) + s("Bright") + i32(0) + i32(1) + s("P0") + i32(0) + i32(-1, 0) + bytes(3)
    blob += b"MGFX"
    return xnb("EffectReader", i32(len(blob)) + blob)

def size(name):
    return next((wh for pat, wh in SIZES.items() if fnmatch.fnmatchcase(name, pat)), (1, 1))

def write(out, name, data):
    path = os.path.join(out, name + ".xnb")
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, "wb") as f:
        f.write(data)

if __name__ == "__main__":
    out = sys.argv[1] if len(sys.argv) > 1 else os.path.join(os.path.dirname(__file__), "Generated")
    for name in TEXTURES:
        write(out, name, texture(*size(name)))
    for name in SOUNDS:
        write(out, name, sound())
    write(out, "Effects/BrightEffect", effect())
    print("placeholders: %d textures, %d sounds, 1 effect -> %s" % (len(TEXTURES), len(SOUNDS), out))
