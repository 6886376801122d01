namespace Unity.IO.Compression
{
internal class DeflateInput
{
public byte[] Buffer;
public int StartIndex;
public int Count;

// Bytes taken by an encoder are no longer part of the input.
public void ConsumeBytes(int n)
{
StartIndex += n;
Count -= n;
}
}
}
