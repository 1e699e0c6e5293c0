/*
 * Turns strings into byte arrays and back with GZIP, Base64 or raw Deflate, and builds or extracts
 * zip archives on disk through the Ionic.Zip library, with an optional password. Compress and
 * Decompress are the public entry points for the string codecs. Each checks its input, then
 * switches on EnumCompressionType to one private pair that works on UTF-8 text, so a value must be
 * decoded with the same type it was encoded with. The zip methods keep no state between calls;
 * each opens, uses and disposes its own ZipFile. A nested MSTest class exercises every method,
 * including the private ones, against fixed file names in the working directory.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System;
namespace VelneRex.Compression
{
    /// <summary>
    /// Selects the codec used by Compress and Decompress. Numbering starts at 1, so 0 is not a
    /// member, yet it is the default value of any unset variable of this type. It falls to the
    /// default branch of both switches: null from Compress, an empty string from Decompress.
    /// </summary>
    public enum EnumCompressionType
    {
        /// <summary>
        /// Uses the GZip framing from System.IO.Compression in both directions.
        /// </summary>
        GZIP = 1,
        /// <summary>
        /// Does not shrink anything: the UTF-8 text is only re-encoded as Base64 characters, so the
        /// output is about a third larger than the input.
        /// </summary>
        Base64 = 2,
        /// <summary>
        /// Routed to the raw Deflate pair below.
        /// </summary>
        SevenZIP = 3
    }

    #region Helper class
    public static class CompressionHelper
    {

        #region Public
        /// <summary>
        /// Méthode publique de compression
        /// </summary>
        /// <param name="sStringToCompress"></param>
        /// <param name="eType"></param>
        /// <returns></returns>
        public static byte[] Compress(string sStringToCompress, EnumCompressionType eType)
        {
            // Null and empty input both return null before the type is read. Passing that null to
            // Decompress gives string.Empty, so a null string comes back as an empty one.
            if (!string.IsNullOrEmpty(sStringToCompress))
            {
                switch (eType)
                {
                    case EnumCompressionType.GZIP: return GZIP_Compress(sStringToCompress);
                    case EnumCompressionType.Base64: return base64_encode(sStringToCompress);
                    case EnumCompressionType.SevenZIP: return Deflate_Compress(sStringToCompress);
                    // Reached for 0 or for any integer outside 1 to 3 cast to the enum;
                    // Compress_DefaultEnum relies on this returning null.
                    default: return null;
                }
            }
            else return null;
        }

        /// <summary>
        /// Méthode publique de décompression
        /// </summary>
        /// <param name="abDataToDecompress"></param>
        /// <param name="eType"></param>
        /// <returns></returns>
        public static string Decompress(byte[] abDataToDecompress, EnumCompressionType eType)
        {
            // Only null is rejected here; an empty array is handed to the chosen codec. Codec
            // errors on malformed data, such as a FormatException from Base64, are not caught and
            // reach the caller.
            if (abDataToDecompress != null)
            {
                switch (eType)
                {
                    case EnumCompressionType.GZIP: return GZIP_Decompress(abDataToDecompress);
                    case EnumCompressionType.Base64: return base64_decode(abDataToDecompress);
                    case EnumCompressionType.SevenZIP: return Deflate_Decompress(abDataToDecompress);
                    // An undefined type yields string.Empty even when the bytes are valid, as
                    // Decompress_DefaultEnum checks with real GZIP data.
                    default: return string.Empty;
                }
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Pour créer un zip avec pass_optionnel
        /// </summary>
        /// <param name="sZipFile"></param>
        /// <param name="asFileInZip"></param>
        /// <param name="sPassword"></param>
        /// <returns></returns>
        public static bool SaveZipFile(string sZipFile, List<string> asFileInZip, string sPassword = "")
        {
            // Only a blank target name throws. The check sits before the try block, so the catch
            // below cannot turn it into false.
            if (string.IsNullOrWhiteSpace(sZipFile)) throw new ArgumentNullException("Compression.SaveZipFile() : Le nom du fichier de destination doit être précisé.");
            // A null or empty list, or one where no path exists on disk, returns false without
            // touching any existing archive. A list with at least one existing file goes on, and
            // the paths that do not exist are skipped when entries are added.
            if ((asFileInZip == null) || (asFileInZip.Count == 0) || (asFileInZip.Count(m => File.Exists(m)) == 0)) return false;
            else
            {
                // The extension check is case-sensitive: "backup" becomes "backup.zip", while
                // "backup.ZIP" becomes "backup.ZIP.zip". UnZipFile applies the same rule, so one
                // name given to both methods resolves to the same file.
                sZipFile = sZipFile.EndsWith(".zip") ? sZipFile : sZipFile + ".zip";
                try
                {
                    // An existing archive of that name is removed first, so the result holds only
                    // the files from this call. It is not restored if a later step fails.
                    if (File.Exists(sZipFile)) File.Delete(sZipFile);
                    using (ZipFile zip = new ZipFile())
                    {
                        // The password is set before any AddFile call, because DotNetZip applies
                        // it to entries added after it is set; moving this line below the loop
                        // would leave the entries unencrypted. A blank or whitespace password
                        // gives a plain archive.
                        if (!string.IsNullOrWhiteSpace(sPassword)) zip.Password = sPassword;
                        asFileInZip.ForEach(m =>
                        {
                            // The existence check is repeated for each path, because the earlier
                            // count only proves that at least one file exists. The "." directory
                            // argument puts each file at the archive root under its own name,
                            // which UnZipFile_NameWithoutExtension bears out by reading
                            // ./test/test1.txt after extraction.
                            if (File.Exists(m)) zip.AddFile(m, ".");
                        });
                        zip.Save(sZipFile);
                        // Success is judged only by the archive being present after Save.
                        return File.Exists(sZipFile);
                    }
                }
                catch
                {
                    // Any exception from the library or the file system becomes false, including a
                    // failing ZipFile constructor as forced by SaveZipFile_Exception. The caller
                    // gets no detail about the cause.
                    return false;
                }
            }
        }



        /// <summary>
        /// Pour dezipper une archive avec mot de passe
        /// </summary>
        /// <param name="sZipFile"></param>
        /// <param name="sDestinationFolder"></param>
        /// <param name="sPassword"></param>
        /// <returns></returns>
        public static bool UnZipFile(string sZipFile, string sDestinationFolder, string sPassword = "")
        {
            // Both blank-argument checks throw ArgumentNullException, while a missing archive or a
            // missing folder only returns false.
            if (string.IsNullOrWhiteSpace(sZipFile)) throw new ArgumentNullException("Compression.UnZipFile() : Le nom du fichier zip doit être précisé.");
            // The extension is added before the other checks, with the same case-sensitive rule as
            // SaveZipFile, so UnZipFile("test", ...) opens test.zip.
            sZipFile = sZipFile.EndsWith(".zip") ? sZipFile : sZipFile + ".zip";
            // The destination must already exist: the chain below returns false rather than
            // creating it.
            if (string.IsNullOrWhiteSpace(sDestinationFolder)) throw new ArgumentNullException("Compression.UnZipFile() : Le chemin de destination doit être précisé.");
            else if (!File.Exists(sZipFile)) return false;
            else if (!Directory.Exists(sDestinationFolder)) return false;
            else
            {
                try
                {
                    using (ZipFile oZipFile = new ZipFile(sZipFile))
                    {
                        // The password set here is used for every entry extracted in the loop. A
                        // wrong password makes extraction throw, and the catch turns that into
                        // false, as UnZipFile_WithPassword_WrongPassword shows.
                        if (!string.IsNullOrWhiteSpace(sPassword)) oZipFile.Password = sPassword;
                        foreach (ZipEntry zipEntry in oZipFile)
                        {
                            // Existing files in the destination are overwritten without prompting.
                            // If one entry fails midway, the entries already extracted stay on
                            // disk even though the method returns false.
                            zipEntry.Extract(sDestinationFolder, ExtractExistingFileAction.OverwriteSilently);
                        }
                        // True means every entry was extracted without an exception; an archive
                        // with no entries also returns true.
                        return true;
                    }
                }
                catch
                {
                    return false;
                }
            }
        }



        #endregion






        #region Private
        /// <summary>
        /// Méthode privée pour la compression BASE64
        /// </summary>
        /// <param name="sStringToEncode"></param>
        /// <returns></returns>
        private static byte[] base64_encode(string sStringToEncode)
        {
            // Example: "Test" is the UTF-8 bytes 54 65 73 74, which encode to "VGVzdA==". The
            // method returns the eight UTF-8 bytes of that text, not the four raw bytes, so the
            // result is printable ASCII.
            if (!string.IsNullOrEmpty(sStringToEncode))
            {
                byte[] byData = Encoding.UTF8.GetBytes(sStringToEncode);
                if (byData != null)
                    return System.Text.Encoding.UTF8.GetBytes(Convert.ToBase64String(byData));
            }
            return null;
        }

        /// <summary>
        /// Méthode privée pour la décompression BASE64
        /// </summary>
        /// <param name="abData"></param>
        /// <returns></returns>
        private static string base64_decode(byte[] abData)
        {
            if (abData != null)
            {
                // Reverses base64_encode step by step: bytes to text, Base64 text to raw bytes,
                // then raw bytes to a UTF-8 string. An empty array gives an empty string. Bytes
                // that are not valid Base64 text make FromBase64String throw FormatException,
                // which is not caught here.
                byte[] byData = Convert.FromBase64String(UTF8Encoding.UTF8.GetString(abData));
                return UTF8Encoding.UTF8.GetString(byData);
            }
            else return string.Empty;

        }




        /// <summary>
        /// Méthode privée pour la compression GZIP
        /// </summary>
        /// <param name="sStringToCompress"></param>
        /// <returns></returns>
        private static byte[] GZIP_Compress(string sStringToCompress)
        {
            byte[] abData = null;
            // Null or empty input returns null, the same as Compress, so the tests get that result
            // when they call this method directly.
            if (!string.IsNullOrEmpty(sStringToCompress))
            {
                byte[] buffer = Encoding.UTF8.GetBytes(sStringToCompress);
                using (MemoryStream ms = new MemoryStream())
                {
                    // The GZipStream must be disposed before ToArray is read. Disposal writes the
                    // final compressed block and the GZip trailer, so reading ms inside this using
                    // would return truncated data that cannot be decompressed.
                    using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
                    {
                        zip.Write(buffer, 0, buffer.Length);
                    }
                    abData = ms.ToArray();
                }
            }
            return abData;
        }

        /// <summary>
        /// Méthode privée pour la décompression GZIP
        /// </summary>
        /// <param name="abData"></param>
        /// <returns></returns>
        private static string GZIP_Decompress(byte[] abData)
        {
            string sResult = string.Empty;
            // Null gives an empty string. The nested usings dispose the output, GZip and input
            // streams in reverse order of creation.
            if (abData != null)
            {
                using (MemoryStream inputStream = new MemoryStream(abData))
                {
                    using (GZipStream gzip = new GZipStream(inputStream, CompressionMode.Decompress))
                    {
                        using (MemoryStream outputStream = new MemoryStream())
                        {
                            byte[] buffer = new byte[4096];
                            int nRead;
                            // Read returns up to 4096 decompressed bytes per call and 0 at the
                            // end. For 10000 bytes of text the calls return 4096, 4096, 1808 and
                            // then 0.
                            while ((nRead = gzip.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                outputStream.Write(buffer, 0, nRead);
                            }
                            // Decoding waits until all bytes are collected, so a multi-byte UTF-8
                            // character split across two 4096-byte reads is still decoded
                            // correctly.
                            sResult = Encoding.UTF8.GetString(outputStream.ToArray());
                        }
                    }
                }
            }
            return sResult;
        }


        /// <summary>
        /// Méthode privée pour la compression Deflate
        /// </summary>
        /// <param name="sValue"></param>
        /// <param name="eCompressionLevel"></param>
        /// <returns></returns>
        private static byte[] Deflate_Compress(string sValue, Ionic.Zlib.CompressionLevel eCompressionLevel = Ionic.Zlib.CompressionLevel.BestCompression)
        {
            byte[] abData = null;
            // Writes raw Deflate with no zlib or GZip header, through Ionic.Zlib at
            // BestCompression unless another level is passed; Compress always uses the default
            // level.
            if (!string.IsNullOrEmpty(sValue))
            {
                byte[] buffer = Encoding.UTF8.GetBytes(sValue);
                using (MemoryStream ms = new MemoryStream())
                {
                    // As with GZIP, disposing the DeflateStream flushes the last block into ms,
                    // which is why ToArray follows this using rather than sitting inside it.
                    using (Ionic.Zlib.DeflateStream zip = new Ionic.Zlib.DeflateStream(ms, Ionic.Zlib.CompressionMode.Compress, eCompressionLevel))
                    {
                        zip.Write(buffer, 0, buffer.Length);
                    }
                    abData = ms.ToArray();
                }
            }
            return abData;
        }

        /// <summary>
        /// Méthode privée pour la décompression Deflate
        /// </summary>
        /// <param name="abData"></param>
        /// <returns></returns>
        private static string Deflate_Decompress(byte[] abData)
        {
            string sResult = string.Empty;
            // Null gives an empty string. The outer ms outlives the input and decompression
            // streams, so its content can still be read after both are disposed.
            if (abData != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    using (MemoryStream inputStream = new MemoryStream(abData))
                    {
                        // Decompression uses the DeflateStream from System.IO.Compression rather
                        // than the Ionic one. Both handle raw Deflate, and the Deflate tests check
                        // that data from Deflate_Compress round-trips through it.
                        using (DeflateStream zip = new DeflateStream(inputStream, CompressionMode.Decompress))
                        {
                            // CopyTo reads the whole decompressed stream into ms, and the text is
                            // decoded only after that.
                            zip.CopyTo(ms);
                        }
                    }
                    sResult = Encoding.UTF8.GetString(ms.ToArray());
                }
            }
            return sResult;
        }
        #endregion



        #region Tests




        /// <summary>
        /// The class is nested inside CompressionHelper, so its tests can call the private methods
        /// directly. ExcludeFromCodeCoverage keeps the test code out of coverage figures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [TestClass()]
        public class Tests
        {

            /// <summary>
            /// All four lifecycle hooks are empty, so each test creates and removes its own files.
            /// The names test.zip, test1.txt to test3.txt and the folder test are shared, and a
            /// failed Assert throws before the Delete calls, leaving files behind for later tests.
            /// </summary>
            [ClassInitialize()]
            public static void Setup(TestContext oContext)
            {
            }




            [TestInitialize()]
            public void TestSetup()
            {
            }

            [TestCleanup()]
            public void TestTearDown()
            {
            }

            [ClassCleanup()]
            public static void TearDown()
            {
            }



            #region Compress







            /// <summary>
            /// Vérifie la compression avec type non défini
            ///</summary>
            [TestMethod()]
            public void Compress_DefaultEnum()
            {
                // A literal 0 converts implicitly to any enum type. Since 0 is no member here, the
                // default branch returns null.
                byte[] oData = Compression.CompressionHelper.Compress("MyStringToCompress", 0);
                Assert.IsNull(oData);
            }



            /// <summary>
            /// Vérifie la compression avec paramètre vide
            ///</summary>
            [TestMethod()]
            public void Compress_EmptyString()
            {
                // The empty string is rejected before the GZIP codec runs.
                byte[] oData = Compression.CompressionHelper.Compress(string.Empty, EnumCompressionType.GZIP);
                Assert.IsNull(oData);
            }



            /// <summary>
            /// Vérifie la compression BASE64 avec PAP
            ///</summary>
            [TestMethod()]
            public void Compress_Base64_AsExpected()
            {
                // The expected value comes from the private encoder, so this test checks the
                // dispatch through Compress rather than the Base64 bytes themselves.
                byte[] abExpected = CompressionHelper.base64_encode("Test");
                byte[] abActual = Compression.CompressionHelper.Compress("Test", EnumCompressionType.Base64);
                CollectionAssert.AreEqual(abExpected, abActual);
            }



            /// <summary>
            /// Vérifie la compression 7ZIP avec PAP
            ///</summary>
            [TestMethod()]
            public void Compress_7ZIP_AsExpected()
            {
                // The exact comparison relies on the same input at the same level producing
                // identical bytes. BestCompression matches the default level that Compress uses.
                byte[] abExpected = CompressionHelper.Deflate_Compress("Test", Ionic.Zlib.CompressionLevel.BestCompression);
                byte[] abActual = CompressionHelper.Compress("Test", EnumCompressionType.SevenZIP);
                CollectionAssert.AreEqual(abExpected, abActual);
            }



            #endregion



            #region Decompress




            /// <summary>
            /// Vérifie la décompression avec type non défini
            ///</summary>
            [TestMethod()]
            public void Decompress_DefaultEnum()
            {
                // Valid GZIP bytes are decoded with type 0, which shows that an undefined type
                // returns empty text instead of reaching any codec.
                byte[] oData = Compression.CompressionHelper.Compress("MyString", EnumCompressionType.GZIP);
                string sResult = Compression.CompressionHelper.Decompress(oData, 0);
                Assert.IsTrue(string.IsNullOrWhiteSpace(sResult));
            }



            /// <summary>
            /// Vérifie la décompression avec paramètre null
            ///</summary>
            [TestMethod()]
            public void Decompress_NullByteArray()
            {
                string sResult = Compression.CompressionHelper.Decompress(null, EnumCompressionType.GZIP);
                Assert.IsTrue(string.IsNullOrWhiteSpace(sResult));
            }



            /// <summary>
            /// Vérifie la décompression GZIP
            ///</summary>
            [TestMethod()]
            public void Decompress_GZIP_AsExpected()
            {
                // GZIP output is not compared byte for byte; only the restored text is checked
                // after the round trip through both public methods.
                byte[] oData = Compression.CompressionHelper.Compress("Test", EnumCompressionType.GZIP);
                string sResult = Compression.CompressionHelper.Decompress(oData, EnumCompressionType.GZIP);
                Assert.AreEqual("Test", sResult);
            }



            /// <summary>
            /// Vérifie la décompression BASE64 avec PAP
            ///</summary>
            [TestMethod()]
            public void Decompress_Base64_AsExpected()
            {
                byte[] abBase64 = Compression.CompressionHelper.Compress("Test", EnumCompressionType.Base64);
                string sActual = CompressionHelper.Decompress(abBase64, EnumCompressionType.Base64);
                Assert.AreEqual("Test", sActual);
            }


            /// <summary>
            /// Vérifie la décompression 7ZIP avec PAP
            ///</summary>
            [TestMethod()]
            public void Decompress_7ZIP_AsExpected()
            {
                byte[] abSevenzip = CompressionHelper.Compress("Test", EnumCompressionType.SevenZIP);
                string sActual = CompressionHelper.Decompress(abSevenzip, EnumCompressionType.SevenZIP);
                Assert.AreEqual("Test", sActual);
            }











            #endregion



            #region base64_encode



            /// <summary>
            /// Vérifie le base64_encode d'une chaine vide
            ///</summary>
            [TestMethod()]
            public void base64_encode_EmptyString()
            {
                // Covers the null branch when the private method is called directly.
                byte[] result = CompressionHelper.base64_encode(string.Empty);
                Assert.IsNull(result);
            }

            /// <summary>
            /// Vérifie le base64_encode PAP
            ///</summary>
            [TestMethod()]
            public void base64_encode_AsExpected()
            {
                byte[] result = CompressionHelper.base64_encode("MyStringToEncode");
                Assert.IsNotNull(result);
                // The expected bytes are built with the same three steps as base64_encode, so this
                // test pins Base64 text returned as UTF-8 bytes.
                CollectionAssert.AreEqual(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("MyStringToEncode"))), result);
            }



            #endregion



            #region base64_decode



            /// <summary>
            /// Vérifie le base64_decode d'un tableau de bytes null
            ///</summary>
            [TestMethod()]
            public void base64_decode_NullValue()
            {
                string sResult = CompressionHelper.base64_decode(null);
                Assert.IsTrue(string.IsNullOrWhiteSpace(sResult));
            }

            /// <summary>
            /// Vérifie le base64_decode PAP
            ///</summary>
            [TestMethod()]
            public void base64_decode_AsExpected()
            {
                // The input is built by hand rather than with base64_encode, so decoding is
                // checked apart from the encoder.
                string sResult = CompressionHelper.base64_decode(Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("MyStringToDecode"))));
                Assert.IsNotNull(sResult);
                Assert.AreEqual("MyStringToDecode", sResult);
            }



            #endregion



            #region GZIP_Compress



            /// <summary>
            /// Vérifie le GZIP_Compress d'une chaine vide
            ///</summary>
            [TestMethod()]
            public void GZIP_Compress_EmptyString()
            {
                byte[] result = CompressionHelper.GZIP_Compress(string.Empty);
                Assert.IsNull(result);
            }

            /// <summary>
            /// Vérifie le GZIP_Compress PAP
            ///</summary>
            [TestMethod()]
            public void GZIP_Compress_AsExpected()
            {
                byte[] result = CompressionHelper.GZIP_Compress("MyString To GZIP Compression");
                Assert.IsNotNull(result);
                // The compressed bytes are checked only through a round trip.
                Assert.AreEqual("MyString To GZIP Compression", CompressionHelper.GZIP_Decompress(result));
            }



            #endregion



            #region GZIP_Decompress



            /// <summary>
            /// Vérifie le GZIP_Decompress d'un tableau de bytes null
            ///</summary>
            [TestMethod()]
            public void GZIP_Decompress_NullData()
            {
                // Covers the null branch, which gives empty text.
                string result = CompressionHelper.GZIP_Decompress(null);
                Assert.IsTrue(string.IsNullOrWhiteSpace(result));
            }

            /// <summary>
            /// Vérifie le GZIP_Decompress PAP
            ///</summary>
            [TestMethod()]
            public void GZIP_Decompress_AsExpected()
            {
                byte[] abData = CompressionHelper.GZIP_Compress("MyString To GZIP Compression");
                string sResult = CompressionHelper.GZIP_Decompress(abData);
                Assert.AreEqual("MyString To GZIP Compression", sResult);
            }



            #endregion



            #region Deflate_Compress



            /// <summary>
            /// Vérifie le Deflate_Compress d'une chaine vide
            ///</summary>
            [TestMethod()]
            public void Deflate_Compress_EmptyString()
            {
                // Empty input returns null, just as in GZIP_Compress.
                byte[] result = CompressionHelper.Deflate_Compress(string.Empty);
                Assert.IsNull(result);
            }

            /// <summary>
            /// Vérifie le Deflate_Compress PAP
            ///</summary>
            [TestMethod()]
            public void Deflate_Compress_AsExpected()
            {
                byte[] result = CompressionHelper.Deflate_Compress("MyString To Deflate Compression");
                Assert.IsNotNull(result);
                // The raw Deflate output is checked only through a round trip.
                Assert.AreEqual("MyString To Deflate Compression", CompressionHelper.Deflate_Decompress(result));
            }



            #endregion



            #region Deflate_Decompress



            /// <summary>
            /// Vérifie le Deflate_Decompress d'un tableau de bytes null
            ///</summary>
            [TestMethod()]
            public void Deflate_Decompress_NullData()
            {
                // Covers the null branch, which gives empty text.
                string result = CompressionHelper.Deflate_Decompress(null);
                Assert.IsTrue(string.IsNullOrWhiteSpace(result));
            }

            /// <summary>
            /// Vérifie le Deflate_Decompress PAP
            ///</summary>
            [TestMethod()]
            public void Deflate_Decompress_AsExpected()
            {
                byte[] abData = CompressionHelper.Deflate_Compress("MyString To Deflate Compression");
                string sResult = CompressionHelper.Deflate_Decompress(abData);
                Assert.AreEqual("MyString To Deflate Compression", sResult);
            }



            #endregion



            #region SaveZipFile





            /// <summary>
            /// Vérifie le SaveZipFile avec nom de fichier ZIP vide
            ///</summary>
            [TestMethod()]
            [ExpectedException(typeof(ArgumentNullException))]
            public void SaveZipFile_EmptyZipFile()
            {
                // The blank name throws before the list is read, so passing null for the list does
                // not change the outcome.
                CompressionHelper.SaveZipFile(string.Empty, null);
            }




            /// <summary>
            /// Vérifie le SaveZipFile avec une liste de fichiers vide
            ///</summary>
            [TestMethod()]
            public void SaveZipFile_EmptyFileList()
            {
                // A null list returns false, and the archive name is never used.
                Assert.IsFalse(CompressionHelper.SaveZipFile(@".\test.zip", null));
            }




            /// <summary>
            /// Vérifie le SaveZipFile PAP avec mot de passe
            ///</summary>
            [TestMethod()]
            public void SaveZipFile_WithPassword()
            {
                // The files are written fresh so that every listed path exists.
                File.WriteAllText("./test1.txt", "test");
                File.WriteAllText("./test2.txt", "test");
                File.WriteAllText("./test3.txt", "test");
                string sZipFile = @"./test.zip";
                List<string> asFileInZip = new List<string>();
                asFileInZip.Add(@"./test1.txt");
                asFileInZip.Add(@"./test2.txt");
                asFileInZip.Add(@"./test3.txt");
                Assert.IsTrue(CompressionHelper.SaveZipFile(sZipFile, asFileInZip, "MyPass"));
                Assert.IsTrue(File.Exists("./test.zip"));
                // The right and the wrong password give opposite results, which shows the entries
                // are encrypted.
                Assert.IsTrue(ZipFile.CheckZipPassword("./test.zip", "MyPass"));
                Assert.IsFalse(ZipFile.CheckZipPassword("./test.zip", "MyPass2"));
                File.Delete("./test.zip");
                File.Delete("./test1.txt");
                File.Delete("./test2.txt");
                File.Delete("./test3.txt");
            }



            /// <summary>
            /// Vérifie le SaveZipFile PAP sans mot de passe
            ///</summary>
            [TestMethod()]
            public void SaveZipFile_WithoutPassword()
            {
                File.WriteAllText("./test1.txt", "test");
                File.WriteAllText("./test2.txt", "test");
                File.WriteAllText("./test3.txt", "test");
                string sZipFile = @"./test.zip";
                List<string> asFileInZip = new List<string>();
                asFileInZip.Add(@"./test1.txt");
                asFileInZip.Add(@"./test2.txt");
                asFileInZip.Add(@"./test3.txt");
                Assert.IsTrue(CompressionHelper.SaveZipFile(sZipFile, asFileInZip, ""));
                Assert.IsTrue(File.Exists("./test.zip"));
                File.Delete("./test.zip");
                File.Delete("./test1.txt");
                File.Delete("./test2.txt");
                File.Delete("./test3.txt");
            }





            /// <summary>
            /// Vérifie le SaveZipFile runtime exception
            ///</summary>
            [TestMethod()]
            public void SaveZipFile_Exception()
            {
                // Real files get past the list check, so execution reaches the try block and the
                // constructor that the shim replaces.
                File.WriteAllText("./test1.txt", "test");
                File.WriteAllText("./test2.txt", "test");
                File.WriteAllText("./test3.txt", "test");
                // Shims take effect only inside this using; after it, ZipFile construction is
                // normal again.
                using (Microsoft.QualityTools.Testing.Fakes.ShimsContext.Create())
                {
                    // Replaces the parameterless ZipFile constructor, the one SaveZipFile calls,
                    // with one that throws.
                    Ionic.Zip.Fakes.ShimZipFile.Constructor = (oZipFile) => { throw new Exception(); };
                    string sZipFile = @"./test.zip";
                    List<string> asFileInZip = new List<string>();
                    asFileInZip.Add(@"./test1.txt");
                    asFileInZip.Add(@"./test2.txt");
                    asFileInZip.Add(@"./test3.txt");
                    Assert.IsFalse(CompressionHelper.SaveZipFile(sZipFile, asFileInZip, ""));
                }
                File.Delete("./test1.txt");
                File.Delete("./test2.txt");
                File.Delete("./test3.txt");
            }




            #endregion



            #region UnZipFile



            /// <summary>
            /// Vérifie le UnZipFile avec nom de fichier ZIP vide
            ///</summary>
            [TestMethod()]
            [ExpectedException(typeof(ArgumentNullException))]
            public void UnZipFile_EmptyZipFile()
            {
                // The blank archive name throws before the destination is read.
                CompressionHelper.UnZipFile(string.Empty, "./test");
            }





            /// <summary>
            /// Vérifie le UnZipFile avec nom de répertoire de destination vide
            ///</summary>
            [TestMethod()]
            [ExpectedException(typeof(ArgumentNullException))]
            public void UnZipFile_EmptyDestinationFolder()
            {
                // "test.zip" is not blank, so the exception here comes from the blank destination.
                CompressionHelper.UnZipFile("test.zip", string.Empty);
            }



            /// <summary>
            /// Vérifie le UnZipFile avec fichier ZIP inexistant
            ///</summary>
            [TestMethod()]
            public void UnZipFile_NotExistingZipFile()
            {
                // No test.zip is expected in the working directory, so the existence check returns
                // false.
                Assert.IsFalse(CompressionHelper.UnZipFile("test.zip", "./test"));
            }




            /// <summary>
            /// Vérifie le UnZipFile avec repertoire de destination inexistant
            ///</summary>
            [TestMethod()]
            public void UnZipFile_NotExistingFolder()
            {
                // An empty test.zip gets past the archive check, leaving the missing ./test folder
                // as the reason for false.
                File.Create("test.zip").Close();
                Assert.IsFalse(CompressionHelper.UnZipFile("test.zip", "./test"));
                File.Delete("test.zip");
            }




            /// <summary>
            /// Vérifie le UnZipFile runtime exception
            ///</summary>
            [TestMethod()]
            public void UnZipFile_Exception()
            {
                using (Microsoft.QualityTools.Testing.Fakes.ShimsContext.Create())
                {
                    Ionic.Zip.Fakes.ShimZipFile.Constructor = (oZipFile) => { throw new Exception(); };
                    // The folder and an empty test.zip get past both existence checks, so the
                    // result comes from the try block. There, any exception while opening or
                    // reading the archive becomes false.
                    Directory.CreateDirectory("test");
                    File.Create("test.zip").Close();
                    Assert.IsFalse(CompressionHelper.UnZipFile("test.zip", "./test"));                    
                    File.Delete("test.zip");
                    Directory.Delete("test");
                }
            }



            /// <summary>
            /// Vérifie le UnZipFile PAP avec mot de passe et mauvais password
            ///</summary>
            [TestMethod()]
            public void UnZipFile_WithPassword_WrongPassword()
            {
                Directory.CreateDirectory("test");
                // This empty file is replaced anyway, since SaveZipFile deletes an existing
                // archive before saving.
                File.Create("test.zip").Close();
                File.WriteAllText("./test1.txt", "test");
                File.WriteAllText("./test2.txt", "test");
                File.WriteAllText("./test3.txt", "test");
                string sZipFile = @"./test.zip";
                List<string> asFileInZip = new List<string>();
                asFileInZip.Add(@"./test1.txt");
                asFileInZip.Add(@"./test2.txt");
                asFileInZip.Add(@"./test3.txt");
                Assert.IsTrue(CompressionHelper.SaveZipFile(sZipFile, asFileInZip, "MyPass"));
                Assert.IsTrue(File.Exists("./test.zip"));
                // A wrong password makes extraction throw, and UnZipFile reports that as false.
                Assert.IsFalse(CompressionHelper.UnZipFile("test.zip", "./test","BadPass"));
                File.Delete("test.zip");
                Directory.Delete("test");
                File.Delete("./test1.txt");
                File.Delete("./test2.txt");
                File.Delete("./test3.txt");
            }



            /// <summary>
            /// Vérifie le UnZipFile PAP avec mot de passe
            ///</summary>
            [TestMethod()]
            public void UnZipFile_WithPassword_AsExpected()
            {
                Directory.CreateDirectory("test");
                File.Create("test.zip").Close();
                File.WriteAllText("./test1.txt", "test");
                File.WriteAllText("./test2.txt", "test");
                File.WriteAllText("./test3.txt", "test");
                string sZipFile = @"./test.zip";
                List<string> asFileInZip = new List<string>();
                asFileInZip.Add(@"./test1.txt");
                asFileInZip.Add(@"./test2.txt");
                asFileInZip.Add(@"./test3.txt");
                Assert.IsTrue(CompressionHelper.SaveZipFile(sZipFile, asFileInZip, "MyPass"));
                Assert.IsTrue(File.Exists("./test.zip"));
                // With the correct password every entry extracts, and the method returns true.
                Assert.IsTrue(CompressionHelper.UnZipFile("test.zip", "./test", "MyPass"));
                File.Delete("test.zip");
                // Deletes recursively because the folder now holds the three extracted files.
                Directory.Delete("test", true);
                File.Delete("./test1.txt");
                File.Delete("./test2.txt");
                File.Delete("./test3.txt");
            }



            /// <summary>
            /// Vérifie le UnZipFile PAP sans mot de passe
            ///</summary>
            [TestMethod()]
            public void UnZipFile_WithoutPassword()
            {
                Directory.CreateDirectory("test");
                File.Create("test.zip").Close();
                File.WriteAllText("./test1.txt", "test");
                File.WriteAllText("./test2.txt", "test");
                File.WriteAllText("./test3.txt", "test");
                string sZipFile = @"./test.zip";
                List<string> asFileInZip = new List<string>();
                asFileInZip.Add(@"./test1.txt");
                asFileInZip.Add(@"./test2.txt");
                asFileInZip.Add(@"./test3.txt");
                Assert.IsTrue(CompressionHelper.SaveZipFile(sZipFile, asFileInZip, ""));
                Assert.IsTrue(File.Exists("./test.zip"));
                // No password is given, so the empty default leaves ZipFile.Password unset.
                Assert.IsTrue(CompressionHelper.UnZipFile("test.zip", "./test"));
                File.Delete("test.zip");
                Directory.Delete("test", true);
                File.Delete("./test1.txt");
                File.Delete("./test2.txt");
                File.Delete("./test3.txt");
            }




            /// <summary>
            /// Vérifie le UnZipFile d'une archive nommée sans .zip, comme pour SaveZipFile
            ///</summary>
            [TestMethod()]
            public void UnZipFile_NameWithoutExtension()
            {
                Directory.CreateDirectory("test");
                File.WriteAllText("./test1.txt", "test");
                List<string> asFileInZip = new List<string>();
                asFileInZip.Add(@"./test1.txt");
                // Both calls get "test" and each adds .zip, so they meet on test.zip; reading the
                // extracted file back confirms its content survived.
                Assert.IsTrue(CompressionHelper.SaveZipFile("test", asFileInZip, "MyPass"));
                Assert.IsTrue(CompressionHelper.UnZipFile("test", "./test", "MyPass"));
                Assert.AreEqual("test", File.ReadAllText("./test/test1.txt"));
                File.Delete("test.zip");
                Directory.Delete("test", true);
                File.Delete("./test1.txt");
            }



            #endregion



        }














        #endregion
    }    
    #endregion
}
