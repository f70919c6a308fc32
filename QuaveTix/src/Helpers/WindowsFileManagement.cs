using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace QuaveTix.Helpers
{
  public static class WindowsFileManagement
  {
    /// <summary>
    /// Returns the input unchanged when no file exists there. Otherwise returns the first free name
    /// in the same folder, e.g. "report.txt" gives "report (1).txt" and "report(3).txt" gives
    /// "report(4).txt".
    /// </summary>
    public static string RenameDiskFileToMSUnique(string sourceFileName)
    {
      var destinationName = string.Empty;
      var p2 = 1L;

      if (!System.IO.File.Exists(sourceFileName))
        return sourceFileName;

      if (!Path.IsPathRooted(sourceFileName))
        sourceFileName = Path.GetFullPath(sourceFileName);

      var directoryName = Path.GetDirectoryName(sourceFileName);
      var str1 = Path.GetFileNameWithoutExtension(sourceFileName);
      var end = string.Empty;
      var extension = Path.GetExtension(sourceFileName);
      // Only the first "(digits)" group counts. Text after it is kept, so "a(2)b.txt" gives
      // "a(3)b.txt". A name with no group gets a space before the counter, and a name with a group
      // does not.
      var regex = new Regex("\\(\\d+\\)");
      var match = regex.Match(str1);
      if (match.Success)
      {
        if (str1.Length > match.Index + match.Length)
        {
          end = str1.Substring(match.Index + match.Length, str1.Length - (match.Index + match.Length));
          str1 = str1.Substring(0, match.Index);
        }
        else
          str1 = str1.Substring(0, str1.Length - match.Length);

        // Digits beyond the Int64 range make Convert throw here.
        p2 = Convert.ToInt64(match.Value.Substring(1, match.Length - 2)) + 1L;
      }
      // Runs at least once, so the existing source name is never returned.
      do
      {
        if (match.Success)
        {
          if (end.Length > 0)
            destinationName = Path.Combine(directoryName, $"{str1}({p2++}){end}{extension}");
          else
            destinationName = Path.Combine(directoryName, $"{str1}({p2++}){extension}");
        }
        else
          destinationName = Path.Combine(directoryName, $"{str1} ({p2++}){extension}");
      }
      while (System.IO.File.Exists(destinationName));
      return destinationName;
    }
    public static Bitmap GetUserProvidedLogo()
    {
      // Looks in the current working directory for files named "Logo" with any extension. Returns
      // the first one that loads as a bitmap, or null.
      return Directory.GetFiles(".")
        .Select(Path.GetFileName)
        .Where(filename => filename != null && Path.GetFileNameWithoutExtension(filename).Equals("Logo", StringComparison.OrdinalIgnoreCase))
        .Select(filename =>
        {
          try
          {
            return new Bitmap(filename);
          }
          catch (Exception e)
          {
            Serilog.Log.Warning(e, "Error reading user-provided logo image file");
          }

          return null;
        })
        .FirstOrDefault(bitmap => bitmap != null);
    }

    /// <summary>
    /// Seekable streams are read from the start whatever their current position, and the position
    /// is restored afterwards.
    /// </summary>
    public static byte[] ReadToEnd(this Stream stream)
    {
      var position = 0L;
      if (stream.CanSeek)
      {
        // Guard against weird streams which don't support PositionGet
        position = stream.Position;
        stream.Position = 0;
      }

      try
      {
        byte[] readBuffer = new byte[4096];

        int totalBytesRead = 0;
        int bytesRead;

        while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
        {
          totalBytesRead += bytesRead;

          if (totalBytesRead != readBuffer.Length)
            continue;

          // A full buffer needs a one-byte probe to tell end of stream from more data. A stream of
          // exactly 4096 bytes then returns the buffer without doubling or copying.
          int nextByte = stream.ReadByte();
          if (nextByte == -1)
            continue;

          // prepare to double the buffer
          var temp = new byte[readBuffer.Length * 2];
          Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
          Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
          readBuffer = temp;
          totalBytesRead++;
        }

        var result = readBuffer;
        if (readBuffer.Length == totalBytesRead) 
          return result;

        // Developer's note: resize the array
        result = new byte[totalBytesRead];
        Buffer.BlockCopy(readBuffer, 0, result, 0, totalBytesRead);
        return result;
      }
      finally
      {
        if (stream.CanSeek)
        {
          stream.Position = position;
        }
      }
    }

    public static bool ContainsIgnoreCase(this string source, string toCheck)
    {
      // A null source gives false, and a null toCheck makes IndexOf throw.
      return source?.IndexOf(toCheck, StringComparison.OrdinalIgnoreCase) >= 0;
    }
  }
}
