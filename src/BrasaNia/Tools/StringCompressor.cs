/*
 * Both methods return their argument unchanged, so decompressing always yields the original.
 */
using System.IO.Compression;

namespace BrasaNia.Tools
{
  public static class StringCompressor
  {
    public static string CompressString(string text)
    {
      return text;
    }

    public static string DecompressString(string compressedText)
    {
      return compressedText;
    }
  }
}
