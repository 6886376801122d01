namespace Unity.IO.Compression
{
internal class OutputBuffer
{
private byte[] byteBuffer;
private int pos;
private uint bitBuf;
private int bitCount;

public OutputBuffer(byte[] output)
{
byteBuffer = output;
}

public int FreeBytes
{
get { return byteBuffer.Length - pos; }
}

// Whole bytes the bits still waiting for a flush will take.
public int BitsInBuffer
{
get { return (bitCount + 7) / 8; }
}

// Deflate packs bits from the lowest bit of each byte upwards.
public void WriteBits(int n, uint bits)
{
bitBuf |= bits << bitCount;
bitCount += n;
while (bitCount >= 8)
{
byteBuffer[pos++] = (byte)bitBuf;
bitBuf >>= 8;
bitCount -= 8;
}
}

public void FlushBits()
{
if (bitCount > 0)
{
byteBuffer[pos++] = (byte)bitBuf;
}
bitBuf = 0;
bitCount = 0;
}

public void WriteUInt16(ushort value)
{
byteBuffer[pos++] = (byte)value;
byteBuffer[pos++] = (byte)(value >> 8);
}

public void WriteBytes(byte[] source, int offset, int count)
{
System.Array.Copy(source, offset, byteBuffer, pos, count);
pos += count;
}
}
}
