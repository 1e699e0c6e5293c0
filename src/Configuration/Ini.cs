using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VelneRex.Configuration
{
    /// <summary>
    /// Manipulation de fichier .ini
    /// </summary>
    public static class Ini
    {
        #region Dll win32

        /// <summary>
        /// Permet d'écrire dans un fichier .ini
        /// </summary>
        /// <param name="sSection"> Section où écrire .ini</param>
        /// <param name="sKey"> Clé du .ini</param>
        /// <param name="sValue"> Valeur à écrire</param>
        /// <param name="sIniPath"> Chemin du fichier .ini</param>
        /// <returns> 
        /// Renvoi 0 en cas d'erreurs
        /// </returns>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern int WritePrivateProfileString(string sSection, string sKey, string sValue, string sIniPath);

        /// <summary>
        /// Permet de lire une valeur dans un ini.
        /// </summary>
        /// <param name="sSection"> Section où lire dans le fichier .ini</param>
        /// <param name="sKey"> Clé de la valeur à lire</param>
        /// <param name="sDefaultValue"> Valeur par défaut si la valeur n'existe pas</param>
        /// <param name="oValue"> valeur du paramètre lu</param>
        /// <param name="iSize"> Taille de la chaine de caractère en retour</param>
        /// <param name="sInitPath"> Chemin du fichier .ini</param>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(string sSection, string sKey, string sDefaultValue, StringBuilder oValue, int iSize, string sInitPath);

        /// <summary>
        /// Permet de lire une valeur dans un ini.
        /// </summary>
        /// <param name="Section"> Section où lire dans le fichier .ini</param>
        /// <param name="Key"> Clé de la valeur à lire</param>
        /// <param name="Value"> Valeur par défaut</param>
        /// <param name="Result"> Valeurs du paramètres</param>
        /// <param name="Size"> Taile de la valeur en retour</param>
        /// <param name="FileName"> Chemin du .ini</param>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(string Section, int Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName);

        /// <summary>
        /// Permet de lire une valeur dans un ini.
        /// </summary>
        /// <param name="Section"> Section où lire dans le fichier .ini</param>
        /// <param name="Key"> Clé de la valeur à lire</param>
        /// <param name="Value"> Valeur par défaut</param>
        /// <param name="Result"> Valeurs du paramètres</param>
        /// <param name="Size"> Taile de la valeur en retour</param>
        /// <param name="FileName"> Chemin du .ini</param>
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(int Section, string Key, string Value, [MarshalAs(UnmanagedType.LPArray)] byte[] Result, int Size, string FileName);

        #endregion

        /// <summary>
        /// Ecriture dans le fichier ini
        /// </summary>
        /// <param name="sSection"> Section où écrire .ini</param>
        /// <param name="sKey"> Clé du .ini</param>
        /// <param name="sValue"> Valeur à écrire</param>
        /// <param name="sInitPath"> Chemin du fichier .ini</param>
        public static void Write(string sSection, string sKey, string sValue, string sInitPath)
        {
            //Vérification du chemin du fichier ini
            if (string.IsNullOrWhiteSpace(sInitPath))
            {
                // A blank path is rejected with ArgumentNullException before calling kernel32. The
                // Write_NullPath test relies on this exception type.
                throw new ArgumentNullException("Ini.Write() : Le chemin vers le fichier INI n'est pas précisé dans la fonction d'écriture");
            }

            //Ecriture dans le fichier ini
            try
            {
                // The Win32 call returns 0 when the write failed, which is reported through the
                // catch block as well.
                if (WritePrivateProfileString(sSection, sKey, sValue, sInitPath) == 0)
                    throw new System.IO.IOException("Ini.Write() : Ecriture impossible dans " + sInitPath);
            }
            catch (Exception oEx)
            {
                // Every exception is wrapped in a plain Exception whose message holds the full
                // text of the original.
                throw new Exception("Ini.Write() :Erreur de la fonction d'écriture dans un fichier INI. | " + oEx.ToString());
            }
        }

        /// <summary>
        /// Fonction de lecture. En fonction des paramètres passés en entrée,
        /// la fonction peut lire soit un paramètre en particulier, soit lire toutes les clés d'une section 
        /// donnée, soit renvoyer toutes les sections du fichier ini.
        /// </summary>
        /// <param name="sSection"> Section où lire dans le fichier .ini</param>
        /// <param name="sKey"> Clé de la valeur à lire</param>
        /// <param name="sInitPath"> Chemin du fichier .ini</param>
        /// <param name="sDefaultValue"> Valeur par défaut si la valeur n'existe pas</param>
        /// <param name="iMaxSize"> Taille de la chaîne en retour</param>
        /// <returns>
        /// Les mots clefs, sections ou valeurs
        /// </returns>
        public static string Read(string sSection, string sKey, string sInitPath, string sDefaultValue = "", int iMaxSize = 255)
        {
            // The buffer capacity is also passed to the API as its size, so a value longer than
            // iMaxSize - 1 characters is cut short.
            StringBuilder oValue = new StringBuilder(iMaxSize);

            //Lecture des données dans le fichier .ini
            try
            {
                // A blank section switches to listing all section names, and the key is ignored.
                // For example, Read("", "MyKey", path) returns the section list.
                if (string.IsNullOrWhiteSpace(sSection))
                {
                    oValue.Append(ReadSections(sInitPath));
                }
                else
                {
                    // A blank key inside a given section switches to listing that section's key
                    // names.
                    if (string.IsNullOrWhiteSpace(sKey))
                    {
                        oValue.Append(ReadKeysOfSections(sSection, sInitPath));
                    }
                    else
                    {
                        // The API fills the buffer with the value, or with sDefaultValue when the
                        // key or section is missing. The returned length is not used.
                        GetPrivateProfileString(sSection, sKey, sDefaultValue, oValue, iMaxSize, sInitPath);
                    }
                }

            }
            catch (Exception oEx)
            {
                throw new Exception("Erreur de la fonction de lecture dans un fichier INI. | " + oEx.ToString());
            }

            // In the listing modes the names are separated by the newlines produced in
            // ReadKeyOrSection.
            return oValue.ToString();
        }

        /// <summary>
        /// Fonction de listing des sections d'un fichier ini
        /// </summary>
        /// <param name="sInitPath"> Chemin du fichier .ini</param>
        /// <returns>
        /// Liste à puce des noms des sections du fichier .ini
        /// </returns>
        public static string ReadSections(string sInitPath)
        {
            // The empty section string is what makes ReadKeyOrSection list section names instead
            // of keys.
            return ReadKeyOrSection(sInitPath, string.Empty, "Erreur de la fonction de lecture des sections dans un fichier INI.");
        }

        /// <summary>
        /// Fonction de listing des mots clefs d'une section d'un fichier ini
        /// </summary>
        /// <param name="sSection"> Section où lire dans le fichier .ini</param>
        /// <param name="sInitPath"> Chemin du fichier .ini</param>
        /// <returns>
        /// Liste à puce des noms mots clefs d'une section du fichier .ini
        /// </returns>
        public static string ReadKeysOfSections(string sSection, string sInitPath)
        {
            // A non-empty section name makes ReadKeyOrSection list the keys of that section.
            return ReadKeyOrSection(sInitPath, sSection, "Erreur de la fonction de lecture des mots clefs d'une section dans un fichier INI.");
        }

        /// <summary>
        /// Fonction de listing des mots clefs d'une section d'un fichier ini
        /// ou de recupèration des associations section | mot clef
        /// </summary>
        /// <param name="sInitPath"> Chemin du fichier .ini</param>
        /// <param name="sSection"> Section où lire dans le fichier .ini</param>
        /// <param name="sExceptionMessage"> Message de l'exception en cas de problème</param>
        private static string ReadKeyOrSection(string sInitPath, string sSection, string sExceptionMessage)
        {
            //Vérification du chemin du fichier ini
            if (string.IsNullOrWhiteSpace(sInitPath))
            {
                // The path is checked before any buffer is allocated or the API is called.
                throw new ArgumentNullException("Init._litMotsClefsOuSection() : Le chemin vers le fichier ini n'est pas précisé.");
            }

            int iResult = 0;

            //Lecture des données dans le fichier .ini
            try
            {
                // The starting size is 500 bytes, and it doubles until the whole list fits.
                int iSize = 500;

                while (true)
                {
                    // A new zeroed buffer is needed on each pass, because its size changes.
                    var oValues = new byte[iSize];

                    if (sSection == "")
                    {
                        // The int overload passes 0 as the section, which reaches the API as a
                        // null pointer. The API then returns every section name, each followed by
                        // a null character.
                        iResult = GetPrivateProfileString(0, string.Empty, string.Empty, oValues, iSize, sInitPath);
                    }
                    else
                    {
                        // Passing 0 as the key sends a null pointer, which makes the API list
                        // every key of the section.
                        iResult = GetPrivateProfileString(sSection, 0, string.Empty, oValues, iSize, sInitPath);
                    }

                    // When the list is truncated, the API returns size - 2. A smaller result means
                    // the list fit completely. For example, with iSize = 500, a result of 498
                    // triggers a retry with 1000.
                    if (iResult < iSize - 2)
                    {
                        // The last character is dropped because it is the null after the final
                        // name. For example, "A\0B\0" gives 4 and yields "A\0B". Only an empty
                        // list gives 0, and then nothing is removed. The bytes are decoded with the
                        // same ANSI code page as the marshalled strings.
                        string sValue = Encoding.Default.GetString(oValues, 0, iResult - (iResult > 0 ? 1 : 0));
                        // The nulls between names become newlines. "A\0B" becomes "A", newline,
                        // "B".
                        return sValue.Replace("\0", Environment.NewLine);
                    }

                    // The size doubles with no upper limit. The loop only ends when the list fits
                    // or an exception is thrown.
                    iSize *= 2;
                }
            }
            catch (Exception oEx)
            {
                // The caller's message is put in front of the full text of the original exception.
                throw new Exception(sExceptionMessage + ". " + oEx.ToString());
            }
        }

        /// <summary>
        /// Tests unitaires de la classe Ini
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass]
        public class Tests
        {
            /// <summary>
            /// The tests write to a fixed absolute path, so they need write access to that folder.
            /// </summary>
            private const string CONST_INI_PATH = @"C:\TDD_Files\Test.ini";

            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassInitialize()]
            public static void Setup(Microsoft.VisualStudio.TestTools.UnitTesting.TestContext oContext)
            {
                // WritePrivateProfileString needs the folder to exist before it can create the
                // file.
                if (!System.IO.Directory.Exists(@"C:\TDD_Files\"))
                {
                    System.IO.Directory.CreateDirectory(@"C:\TDD_Files\");
                }
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestInitialize()]
            public void TestSetup() { }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestCleanup()]
            public void TestTearDown()
            {
                // The file is removed after each test, so every test starts from an empty INI
                // file.
                if (System.IO.File.Exists(CONST_INI_PATH))
                    System.IO.File.Delete(CONST_INI_PATH);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassCleanup()]
            public static void TearDown()
            {
                if (System.IO.Directory.Exists(@"C:\TDD_Files\"))
                {
                    // Directory.Delete without the recursive flag only succeeds on an empty
                    // folder, which is why each test deletes its file.
                    System.IO.Directory.Delete(@"C:\TDD_Files\");
                }
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Write_AsExpected()
            {
                // The API creates the INI file when it is missing.
                VelneRex.Configuration.Ini.Write("TestSection", "TestKey", "TestValue", CONST_INI_PATH);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(System.IO.File.Exists(CONST_INI_PATH));

                string sFileContent = System.IO.File.ReadAllText(CONST_INI_PATH);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sFileContent.Contains("[TestSection]"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sFileContent.Contains("TestKey=TestValue"));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            [Microsoft.VisualStudio.TestTools.UnitTesting.ExpectedException(typeof(ArgumentNullException))]
            public void Write_NullPath()
            {
                VelneRex.Configuration.Ini.Write("TestSection", "TestKey", "TestValue", string.Empty);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            [Microsoft.VisualStudio.TestTools.UnitTesting.ExpectedException(typeof(Exception))]
            public void Write_MissingFolder()
            {
                // The API cannot create the file in a missing folder: the write must not look saved.
                VelneRex.Configuration.Ini.Write("TestSection", "TestKey", "TestValue", System.IO.Path.Combine("TDD_MissingFolder", "Test.ini"));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Read_EmptySection()
            {
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection2", "TestKey2", "TestValue2", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection", "TestKey", "TestValue", CONST_INI_PATH);

                // With an empty section, the key is ignored and the section names are returned.
                string sResult = VelneRex.Configuration.Ini.Read(string.Empty, "MyKey", CONST_INI_PATH);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(string.IsNullOrWhiteSpace(sResult));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestSection3"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestSection2"));
                // "TestSection" also matches inside "TestSection3", so this assertion alone does
                // not prove that the third section is listed.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestSection"));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Read_EmptyKey()
            {
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey31", "TestValue31", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey32", "TestValue32", CONST_INI_PATH);

                // With an empty key, the key names of the section are returned.
                string sResult = VelneRex.Configuration.Ini.Read("TestSection3", string.Empty, CONST_INI_PATH);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(string.IsNullOrWhiteSpace(sResult));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestKey3"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestKey31"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestKey32"));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Read_AsExpected()
            {
                VelneRex.Configuration.Ini.Write("TestSection", "TestKey", "TestValue", CONST_INI_PATH);

                string sResult = VelneRex.Configuration.Ini.Read("TestSection", "TestKey", CONST_INI_PATH);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("TestValue", sResult);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Read_NotExistingKey()
            {
                VelneRex.Configuration.Ini.Write("TestSection", "TestKey", "TestValue", CONST_INI_PATH);

                // An unknown key gives the default value.
                string sResult = VelneRex.Configuration.Ini.Read("TestSection", "UnknownKey", CONST_INI_PATH, "DefaultValue");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("DefaultValue", sResult);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void ReadSections_LongList()
            {
                // 40 names of 20 characters do not fit in the first 500 bytes: the buffer is doubled
                // until the whole list fits.
                for (int i = 0; i < 40; i++)
                    VelneRex.Configuration.Ini.Write("TestSectionNumber" + i.ToString("000"), "TestKey", "TestValue", CONST_INI_PATH);

                string[] asSections = VelneRex.Configuration.Ini.ReadSections(CONST_INI_PATH).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(40, asSections.Length);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("TestSectionNumber039", asSections[39]);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void ReadSections_AsExpected()
            {
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection2", "TestKey2", "TestValue2", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection", "TestKey", "TestValue", CONST_INI_PATH);

                string sResult = VelneRex.Configuration.Ini.ReadSections(CONST_INI_PATH);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(string.IsNullOrWhiteSpace(sResult));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestSection3"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestSection2"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestSection"));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void ReadKeysOfSections_AsExpected()
            {
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey31", "TestValue31", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey32", "TestValue32", CONST_INI_PATH);

                string sResult = VelneRex.Configuration.Ini.ReadKeysOfSections("TestSection3", CONST_INI_PATH);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(string.IsNullOrWhiteSpace(sResult));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestKey3"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestKey31"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestKey32"));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            [Microsoft.VisualStudio.TestTools.UnitTesting.ExpectedException(typeof(ArgumentNullException))]
            public void ReadKeyOrSection_EmptyIniPath()
            {
                // Tests inside the class can call the private ReadKeyOrSection directly. An empty
                // path must throw before the API is called.
                string sResult = VelneRex.Configuration.Ini.ReadKeyOrSection(string.Empty, string.Empty, string.Empty);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void ReadKeyOrSection_EmptySection()
            {
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection2", "TestKey2", "TestValue2", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection", "TestKey", "TestValue", CONST_INI_PATH);

                // An empty section selects section listing.
                string sResult = VelneRex.Configuration.Ini.ReadKeyOrSection(CONST_INI_PATH, string.Empty, string.Empty);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(string.IsNullOrWhiteSpace(sResult));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestSection3"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestSection2"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestSection"));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void ReadKeyOrSection_WithSection()
            {
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey3", "TestValue3", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey31", "TestValue31", CONST_INI_PATH);
                VelneRex.Configuration.Ini.Write("TestSection3", "TestKey32", "TestValue32", CONST_INI_PATH);
                // A named section selects key listing.
                string sResult = VelneRex.Configuration.Ini.ReadKeyOrSection(CONST_INI_PATH, "TestSection3", string.Empty);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(string.IsNullOrWhiteSpace(sResult));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestKey3"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestKey31"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(sResult.Contains("TestKey32"));
            }
        }
    }
}
