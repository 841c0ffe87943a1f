#!/usr/bin/env python3
"""Writes the .resx files of the desktop app with blank placeholder art (the original art is not in the
code base): one transparent 1x1 bitmap for each image that Properties/Resources.Designer.cs names, and a
blank 16x16 icon (plus the images and strings they read) for each form that asks its
ComponentResourceManager for resources. Run from the part's folder: python3 tools/generar_resx.py"""
import base64, glob, os, re, struct, zlib

HEADER = '''<?xml version="1.0" encoding="utf-8"?>
<root>
  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>
  <resheader name="version"><value>2.0</value></resheader>
  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
'''


def png():
    def chunk(tipo, datos):
        return struct.pack('>I', len(datos)) + tipo + datos + struct.pack('>I', zlib.crc32(tipo + datos) & 0xffffffff)
    return (b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', 1, 1, 8, 6, 0, 0, 0))
            + chunk(b'IDAT', zlib.compress(b'\x00\x00\x00\x00\x00')) + chunk(b'IEND', b''))


def ico():
    lado = 16
    xor = b'\x00' * (lado * lado * 4)
    mascara = b'\x00' * (lado * 4)
    bmp = struct.pack('<IiiHHIIiiII', 40, lado, lado * 2, 1, 32, 0, len(xor) + len(mascara), 0, 0, 0, 0) + xor + mascara
    return struct.pack('<HHH', 0, 1, 1) + struct.pack('<BBBBHHII', lado, lado, 0, 0, 1, 32, len(bmp), 22) + bmp


def dato(nombre, tipo, contenido):
    return ('  <data name="%s" type="%s" mimetype="application/x-microsoft.net.object.bytearray.base64">\n'
            '    <value>%s</value>\n  </data>\n' % (nombre, tipo, base64.b64encode(contenido).decode()))


def escribir(ruta, datos):
    with open(ruta, 'w', encoding='utf-8') as f:
        f.write(HEADER + '  <assembly alias="System.Drawing" name="System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" />\n')
        f.write(''.join(datos) + '</root>\n')


BITMAP = 'System.Drawing.Bitmap, System.Drawing'
ICON = 'System.Drawing.Icon, System.Drawing'

designer = open('src/TalleVex/Properties/Resources.Designer.cs', encoding='utf-8-sig').read()
nombres = sorted(set(re.findall(r'GetObject\("([^"]+)"', designer)))
escribir('src/TalleVex/Properties/Resources.resx', [dato(n, BITMAP, png()) for n in nombres])

for cs in sorted(glob.glob('src/**/*.cs', recursive=True)):
    texto = open(cs, encoding='utf-8-sig').read()
    if 'ComponentResourceManager' not in texto:
        continue
    datos = []
    for clave in sorted(set(re.findall(r'resources\.GetObject\("([^"]+)"\)', texto))):
        datos.append(dato(clave, ICON, ico()) if clave.endswith('.Icon') else dato(clave, BITMAP, png()))
    for clave in sorted(set(re.findall(r'resources\.GetString\("([^"]+)"\)', texto))):
        datos.append('  <data name="%s" xml:space="preserve">\n    <value />\n  </data>\n' % clave)
    base = re.sub(r'(\.Designer)?\.cs$', '', cs)
    escribir(base + '.resx', datos)
