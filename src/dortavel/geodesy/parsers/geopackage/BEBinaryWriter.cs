/*
 * Writes multi-byte numbers most significant byte first, and otherwise acts as a standard
 * BinaryWriter. Each override gets the value's bytes from BitConverter in host order, reverses
 * them, and passes the array to the inherited Write(byte[]). That overload is not overridden, so
 * the calls do not recurse. Other overloads, such as those for strings and chars, keep the base
 * behaviour.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace dortavel.geodesy.parsers.geopackage
{
  internal class BEBinaryWriter : BinaryWriter
  {
    public BEBinaryWriter() : base() { }
    public BEBinaryWriter(Stream output) : base(output) { }
    public BEBinaryWriter(Stream output, Encoding encoding) : base(output, encoding) { }

    public override void Write(short value)
    {
      Byte[] b = BitConverter.GetBytes(value);
      Array.Reverse(b, 0, 2);
      Write(b);
    }

    public override void Write(ushort value)
    {
      Byte[] b = BitConverter.GetBytes(value);
      Array.Reverse(b, 0, 2);
      Write(b);
    }

    public override void Write(int value)
    {
      Byte[] b = BitConverter.GetBytes(value);
      Array.Reverse(b, 0, 4);
      Write(b);
    }

    public override void Write(uint value)
    {
      Byte[] b = BitConverter.GetBytes(value);
      Array.Reverse(b, 0, 4);
      Write(b);
    }

    public override void Write(long value)
    {
      Byte[] b = BitConverter.GetBytes(value);
      Array.Reverse(b, 0, 8);
      Write(b);
    }

    public override void Write(ulong value)
    {
      Byte[] b = BitConverter.GetBytes(value);
      Array.Reverse(b, 0, 8);
      Write(b);
    }

    /// <summary>
    /// Floats and doubles have their IEEE 754 bytes reversed in the same way, so on a little-endian
    /// host 1.0f comes out as 3F 80 00 00.
    /// </summary>
    public override void Write(float value)
    {
      Byte[] b = BitConverter.GetBytes(value);
      Array.Reverse(b, 0, 4);
      Write(b);
    }

    public override void Write(double value)
    {
      Byte[] b = BitConverter.GetBytes(value);
      Array.Reverse(b, 0, 8);
      Write(b);
    }
  }
}
