/*
 * Extension helpers convert between strings, Base64 text and GZip data, and two file routines
 * write a .gz copy of each file in a folder or expand one .gz file beside itself. String
 * conversions go through Encoding.Default, which is UTF-8 on .NET Core and the system code page on
 * .NET Framework, so the same bytes can give different text per platform.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace ServiceMonitor.Helpers
{
    public static class CompressionMethods
    {

        /// <summary>
        /// Decodes the Base64, decompresses the result through the private Decompress and reads the
        /// bytes as text; null or empty input gives an empty string, and invalid Base64 throws
        /// FormatException.
        /// </summary>
        public static string FromBase64Compressed(this string base64Compressed)
        {
            if (string.IsNullOrEmpty(base64Compressed))
                return string.Empty;
            else
            {
                return Encoding.Default.GetString( Decompress( Convert.FromBase64String(base64Compressed) ) );
            }
        }

        /// <summary>
        /// Encodes the string's bytes to Base64: 'AB' gives bytes 65 and 66, and then 'QUI='.
        /// </summary>
        public static string FromBase64(this string base64)
        {
            if (string.IsNullOrEmpty(base64))
                return string.Empty;
            else
            {
                return  Convert.ToBase64String( System.Text.Encoding.Default.GetBytes(base64));
            }
        }

        private static byte[] Decompress(this byte[] compressedData)
        {
            using (MemoryStream memoryStream = new MemoryStream(compressedData))
            {
                using (GZipStream zipStream = new GZipStream(memoryStream, CompressionMode.Decompress))
                {
                    using (MemoryStream resultStream = new MemoryStream())
                    {
                        zipStream.CopyTo(resultStream);

                        return resultStream.ToArray();
                    }

                }
            }
        }

        /// <summary>
        /// The decompressed bytes pass through an Encoding.Default string before re-encoding, so
        /// the output matches their raw Base64 only when they survive that decode and encode
        /// unchanged; unlike the helpers above, null input throws.
        /// </summary>
        public static string Base64CompressedToBase64(this string base64Compressed) 
        {
            byte[] mybyte = Encoding.Default.GetBytes(Encoding.Default.GetString(Decompress(Convert.FromBase64String(base64Compressed))));
            return  Convert.ToBase64String(mybyte);
        }

        /// <summary>
        /// Only top-level files are processed; hidden files and files already ending in .gz are
        /// skipped, and File.Create overwrites any existing name.gz.
        /// </summary>
        public static void Compress(DirectoryInfo directorySelected, string directoryPath)
        {
            foreach (FileInfo fileToCompress in directorySelected.GetFiles())
            {
                using (FileStream originalFileStream = fileToCompress.OpenRead())
                {
                    if ((File.GetAttributes(fileToCompress.FullName) & FileAttributes.Hidden) != FileAttributes.Hidden & fileToCompress.Extension != ".gz")
                    {
                        using (FileStream compressedFileStream = File.Create(fileToCompress.FullName + ".gz"))
                        {
                            using (GZipStream compressionStream = new GZipStream(compressedFileStream, CompressionMode.Compress))
                            {
                                originalFileStream.CopyTo(compressionStream);
                            }
                        }

                        // The size is read from directoryPath rather than from the file's own
                        // folder, so directoryPath must name the same directory as
                        // directorySelected.
                        FileInfo info = new FileInfo(directoryPath + Path.DirectorySeparatorChar + fileToCompress.Name + ".gz");
                        Console.WriteLine($"Compressed {fileToCompress.Name} from {fileToCompress.Length.ToString()} to {info.Length.ToString()} bytes.");
                    }
                }
            }
        }

        public static void Decompress(FileInfo fileToDecompress)
        {
            using (FileStream originalFileStream = fileToDecompress.OpenRead())
            {
                string currentFileName = fileToDecompress.FullName;
                // Strips the last extension from the full path, so 'report.txt.gz' becomes
                // 'report.txt', and File.Create overwrites any file already at that path.
                string newFileName = currentFileName.Remove(currentFileName.Length - fileToDecompress.Extension.Length);

                using (FileStream decompressedFileStream = File.Create(newFileName))
                {
                    using (GZipStream decompressionStream = new GZipStream(originalFileStream, CompressionMode.Decompress))
                    {
                        decompressionStream.CopyTo(decompressedFileStream);
                        Console.WriteLine("Decompressed: " + fileToDecompress.Name);
                    }
                }
            }
        }
    }
}
