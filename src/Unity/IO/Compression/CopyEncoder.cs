/*
 * Writes a stored, uncompressed deflate block: a three-bit header, byte alignment, the length and
 * its complement, then raw input bytes.
 */
namespace Unity.IO.Compression
{
internal class CopyEncoder
{
private const int PaddingSize = 5;
private const int MaxUncompressedBlockSize = 65536;
public CopyEncoder() { }

public void GetBlock(DeflateInput input, OutputBuffer output, bool isFinal)
{
int count = 0;
if (input != null)
{
// The count is capped by the output space left after padding and at 65536 - 5 = 65531, so it fits
// the 16-bit length.
count = System.Math.Min(input.Count, output.FreeBytes - PaddingSize - output.BitsInBuffer);
if (count > (MaxUncompressedBlockSize - PaddingSize))
{
count = (MaxUncompressedBlockSize - PaddingSize);
}
}
if (isFinal)
{
// Value 1 sets the final-block bit, with block type 00 for stored.
output.WriteBits(3, 1);
}
else
{
output.WriteBits(3, 0);
}
output.FlushBits();
WriteLenNLen((ushort)count, output);
if (input != null && count > 0)
{
output.WriteBytes(input.Buffer, input.StartIndex, count);
input.ConsumeBytes(count);
}
}

private void WriteLenNLen(ushort len, OutputBuffer output)
{
output.WriteUInt16(len);
ushort NLen = (ushort)(~len);
output.WriteUInt16(NLen);
}
}
}
