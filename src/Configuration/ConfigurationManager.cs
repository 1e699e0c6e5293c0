using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace VelneRex.Configuration
{
    /// <summary>
    /// Gestionnaire de la configuration de l'application, dans un fichier spécifique
    /// </summary>
    public class ConfigurationManager
    {
        /// <summary>
        /// Valeurs de base pour le fichier de paramètrage d'une application
        /// Contient juste l'entête XML ainsi que le tag de départ/fin de fichier
        /// </summary>
        public const string CONST_BASIC_SETTING_FILE = "<?xml version='1.0' encoding='utf-8'?><settings></settings>";

        /// <summary>
        /// Valeur du tag XML principal
        /// </summary>
        private const string CONST_SETTING_MAIN_NODE_NAME = "settings";

        /// <summary>
        /// Collection de sections, représentant les paramètres stockés dans le fichier XML
        /// </summary>
        private Sections ConfigurationValues { get; set; }

        /// <summary>
        /// Collection de sections, représentant les paramètres stockés dans le fichier XML
        /// En lecture seule
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<Section> ConfigSections
        {
            // The getter builds a fresh read-only wrapper over the live section collection on
            // every call. Callers can see later changes but cannot add or remove sections through
            // it.
            get
            {
                // AsReadOnly is taken from the Sections type. The result reflects whatever
                // LoadConfiguration last filled in, plus any SetParam calls made since.
                return ConfigurationValues.AsReadOnly();
            }
            // The empty setter only lets the property be declared with a private set. Assigning to
            // it has no effect.
            private set { }
        }

        /// <summary>
        /// Chemin du fichier XML de paramètrage
        /// </summary>
        private string ConfigFilePath { get; set; }

        /// <summary>
        /// Constructeur vide initialisant l'objet d'archivage de paramètres
        /// </summary>
        /// <param name="sConfigFile">Fichier XML de paramètrage à utiliser</param>
        public ConfigurationManager(string sConfigFile)
        {
            // The collection must exist before LoadConfiguration runs, because loading clears it
            // and then adds to it. It also stays empty if the file has no root element or is
            // blank.
            this.ConfigurationValues = new Sections();

            // A missing file is created with only the XML header and an empty settings root.
            // Loading then finds no sections instead of failing on a missing path.
            if (!File.Exists(sConfigFile))
                File.WriteAllText(sConfigFile, CONST_BASIC_SETTING_FILE);

            // The path has to be stored before loading, since LoadConfiguration and Save both read
            // ConfigFilePath.
            this.ConfigFilePath = sConfigFile;

            // The file is read once here. Later edits on disk are only seen after Reload or Save.
            this.LoadConfiguration();
        }

        /// <summary>
        /// Définit un paramètre à archiver dans le fichier de configuration
        /// </summary>
        /// <param name="sSection">Section où l'on veut écrire le paramètres</param>
        /// <param name="oParam">Paramètres à écrire</param>
        public bool SetParam(string sSection, Param oParam)
        {
            // The method returns false when oParam is null, or when a lookup or add throws.
            bool bResult = false;

            if (oParam != null)
            {
                try
                {
                    // Section names are matched ignoring case under the current culture, so "Base"
                    // and "base" address the same section.
                    var oCurrentConfigurationSection = this.ConfigurationValues.FirstOrDefault(m => m.SectionName.Equals(sSection, StringComparison.CurrentCultureIgnoreCase));

                    // An unknown section is created on the fly, with the parameter as its first
                    // entry.
                    if (oCurrentConfigurationSection == null)
                        this.ConfigurationValues.Add(new Section(sSection) { oParam });
                    else
                    {
                        // Keys are matched ignoring case, as in GetParam and the section lookup.
                        var oCurrentParam = oCurrentConfigurationSection.FirstOrDefault(m => string.Equals(m.Key, oParam.Key, StringComparison.CurrentCultureIgnoreCase));

                        if (oCurrentParam == null)
                            oCurrentConfigurationSection.Add(oParam);
                        else
                            oCurrentConfigurationSection[oCurrentConfigurationSection.IndexOf(oCurrentParam)] = oParam;

                    }

                    // The change is held in memory only. Nothing reaches disk until Save is
                    // called.
                    bResult = true;
                }
                catch
                {
                    // Any exception from the collections is turned into a false result rather than
                    // rethrown.
                    bResult = false;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Définit un paramètre à archiver dans le fichier de configuration
        /// </summary>
        /// <typeparam name="T">Type du paramètre</typeparam>
        /// <param name="sSection">Section où l'on veut écrire le paramètres</param>
        /// <param name="sKey">Clef unique utilisée pour trouver le paramètre dans le fichier</param>
        /// <param name="oValue">Valeur du paramètre</param>
        /// <param name="bEncryptedValue">Indique si le paramètre est chiffré ou non</param>
        /// <param name="sDescription">Description du paramètre</param>
        /// <returns>Retourne true en cas de succés sinon false</returns>
        public bool SetParam<T>(string sSection, string sKey, T oValue,
                                bool bEncryptedValue = false,
                                string sDescription = "")
        {
            bool bResult;

            // Null, empty or whitespace-only keys and sections are refused with false before any
            // lookup. This is checked by SetParam_EmptyKey.
            if (string.IsNullOrWhiteSpace(sKey) || string.IsNullOrWhiteSpace(sSection))
                bResult = false;
            else
            {
                try
                {
                    // Section lookup ignores case under the current culture, the same as in
                    // GetParam.
                    var oCurrentConfigurationSection = this.ConfigurationValues.FirstOrDefault(m => m.SectionName.Equals(sSection, StringComparison.CurrentCultureIgnoreCase));

                    if (oCurrentConfigurationSection == null)
                        this.ConfigurationValues.Add(new Section(sSection)
                        {
                            new Param(sKey, oValue, bEncryptedValue) { Description = sDescription }
                        });
                    else
                    {
                        // Keys are matched ignoring case, as in GetParam.
                        var oCurrentParam = oCurrentConfigurationSection.FirstOrDefault(m => string.Equals(m.Key, sKey, StringComparison.CurrentCultureIgnoreCase));

                        if (oCurrentParam == null)
                            oCurrentConfigurationSection.Add(new Param(sKey, oValue, bEncryptedValue) { Description = sDescription });
                        else
                        {
                            // When the stored parameter already has a type, the new value is
                            // converted to that type, so the stored type never changes. For
                            // example, setting the string "42" on an Int32 parameter stores the
                            // int 42. A value that cannot be converted throws here, and the method
                            // returns false.
                            if (oCurrentParam.ParamType != typeof(T))
                            {
                                // Convert.ChangeType needs the value to implement IConvertible for
                                // any real conversion. A null value combined with a value-type
                                // target throws.
                                oCurrentParam.Value = Convert.ChangeType(oValue, oCurrentParam.ParamType);
                            }
                            else
                                oCurrentParam.Value = oValue;

                            // The description is always overwritten by the argument, so a call
                            // without a description resets it to the empty string.
                            if (oCurrentParam.Description != sDescription)
                                oCurrentParam.Description = sDescription;
                        }
                    }

                    // The change lives in memory only until Save writes it.
                    bResult = true;
                }
                catch
                {
                    bResult = false;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Récupération des paramètres de la section demandé sous forme de liste
        /// </summary>
        /// <param name="sSection">Section ciblée</param>
        /// <returns>List des paramètres de la section (vide si pas de section correspondante ou aucun paramètres dans la section)</returns>
        public List<Param> GetParams(string sSection)
        {
            // The method always returns a new list, so callers can modify it without touching the
            // sections. The Param objects inside it are the same instances that the section holds.
            List<Param> oResult = new List<Param>();

            // An unknown section, or a null name, gives an empty list, because Equals on a null
            // argument returns false.
            Section oCurrentConfigurationSection = this.ConfigurationValues.FirstOrDefault(m => m.SectionName.Equals(sSection, StringComparison.CurrentCultureIgnoreCase));

            if (oCurrentConfigurationSection != null)
            {
                oResult.AddRange(oCurrentConfigurationSection);
            }

            return oResult;
        }

        /// <summary>
        /// Récupérer les paramètres à partir du fichier de configuration
        /// </summary>
        /// <typeparam name="T">Type du paramètres souhaité en retour</typeparam>
        /// <param name="sSection">Section dans laquelle on veut récupérer le paramètre</param>
        /// <param name="sKey">Clef unique du paramètre</param>
        /// <param name="oDefault">Valeur à retourner si la clef n'existe pas</param>
        /// <returns>Valeur du paramètre typé ou la valeur par défaut souhaité</returns>
        public T GetParam<T>(string sSection, string sKey, T oDefault = default(T))
        {
            // A blank key or section returns the default without any lookup.
            if (string.IsNullOrWhiteSpace(sKey) || string.IsNullOrWhiteSpace(sSection))
            {
                return oDefault;
            }
            else
            {

                //Récupération de la section puis du paramètre (ignore case)
                object oResult = this.ConfigurationValues.FirstOrDefault(m => m.SectionName.Equals(sSection, StringComparison.CurrentCultureIgnoreCase))
                                    ?.FirstOrDefault(m => m.Key.Equals(sKey, StringComparison.CurrentCultureIgnoreCase))?.Value;

                // A missing section, a missing key, or a stored null value all give oDefault.
                if (oResult == null)
                    return oDefault;
                else
                    return (T)Convert.ChangeType(oResult, typeof(T));
            }
        }

        /// <summary>
        /// Récupérer les paramètres à partir du fichier de configuration
        /// </summary> 
        /// <param name="sSection">Section dans laquelle on veut récupérer le paramètre</param>
        /// <param name="sKey">Clef unique du paramètre</param>
        /// <returns>Valeur du paramètre ou string.empty si aucun paramètres</returns>
        public string GetParam(string sSection, string sKey)
        {
            // This overload turns every "not found" case into string.Empty instead of null.
            return GetParam<string>(sSection, sKey, string.Empty);
        }

        /// <summary>
        /// Archive la collection de sections dans le fichier de configuration XML
        /// </summary>
        public void Save()
        {
            //Si collection de sections non nulle, au moins une section
            if (this.ConfigurationValues.Count > 0)
            {
                //Création du document XML
                XDocument oDocument = new XDocument();

                //Nœud principal des paramètres
                XElement oXRoot = new XElement(CONST_SETTING_MAIN_NODE_NAME);

                //Parcours des sections
                foreach (Section oCurrentSection in this.ConfigurationValues)
                {
                    // A section whose ToXML throws stops the save before the file is written, so
                    // the file keeps its data.
                    try
                    {
                        //Ajout de la section en tant que fille direct de la section principal du XML
                        oXRoot.Add(oCurrentSection.ToXML());
                    }
                    catch
                    {
                        throw;
                    }

                }

                //Archivage
                oDocument.Add(oXRoot);

                //Sauvegarde du fichier
                oDocument.Save(ConfigFilePath);

                //Rechargement de la configuration après l'écriture du fichier
                this.LoadConfiguration();
            }
        }

        /// <summary>
        /// Rafraichi les valeurs archivés dans le fichier de paramètres
        /// spécifique pour le rafraichissement en lien avec un fichier spécifique
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public void Reload()
        {
            // This rereads the file from disk, replacing every in-memory section. Unsaved SetParam
            // changes are lost.
            this.LoadConfiguration();
        }

        /// <summary>
        /// Chargement des paramètres de l'application
        /// </summary>
        private void LoadConfiguration()
        {
            // The whole file is read as text first, so a blank file can be detected before
            // XDocument.Parse would throw on it.
            try
            {
                //Lecture du fichier de configuration
                string sConfigurationText = File.ReadAllText(ConfigFilePath);

                //Surtout vérifier que le fichier n'est pas vide
                if (!string.IsNullOrWhiteSpace(sConfigurationText))
                {
                    //Recupèration du document XML
                    XDocument oXMLConfigurationFile = XDocument.Parse(sConfigurationText);

                    //Si fichier non vide
                    if (oXMLConfigurationFile.Root != null)
                    {
                        //Purge des sections Existante
                        this.ConfigurationValues.Clear();

                        //Récupération de chaque groupe
                        foreach (XElement oSection in oXMLConfigurationFile.Root.Elements(Section.CONST_SECTION_ELEMENT_NAME))
                        {
                            //Archive le contenu de chacun
                            this.ConfigurationValues.Add(new Section(oSection));
                        }
                    }
                }
            }
            catch
            {
                // Errors are rethrown unchanged. A malformed file therefore makes the constructor
                // throw, and the sections already loaded are left as they were.
                throw;
            }
        }

        /// <summary>
        /// TUs de la classe
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass]
        public class Tests
        {
            /// <summary>
            /// A new manager is created on TDD.xml before every test, so the in-memory changes of
            /// one test do not carry over to the next.
            /// </summary>
            private ConfigurationManager oTestManager;

            /// <summary>
            /// Fonction d'initialisation des TUs
            /// </summary>
            /// <param name="oContext">Contexte des TU</param>
            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassInitialize()]
            public static void Setup(Microsoft.VisualStudio.TestTools.UnitTesting.TestContext oContext)
            {
                // This fixture is written once for the whole class. Several tests read the 'base'
                // section and its keys from it.
                File.WriteAllText("TDD.xml",
                    @"<?xml version='1.0' encoding='utf-8'?>
                    <settings>
                        <section name='base'>
                          <setting key='email' type='System.String'>utilisateur.test@mail.example</setting>
                          <setting key='cpsid' type='System.String'>00B0000001</setting>
                          <setting key='idnat' type='System.String'>2400000001</setting>
                        </section>
                    </settings>
                ");
            }

            /// <summary>
            /// Fonction d'intialisation avant chaque TUs
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestInitialize()]
            public void TestSetup()
            {
                // The tests never call Save on TDD.xml, so every test sees the same file content.
                this.oTestManager = new ConfigurationManager("TDD.xml");
            }

            /// <summary>
            /// Fonction de nettoyage après chaque TUs
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestCleanup()]
            public void TestTearDown()
            {
            }

            /// <summary>
            /// Fonction de nettoyage en fin de TUs
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassCleanup()]
            public static void TearDown()
            {
                // Only TDD.xml is removed here. Each test deletes the other files it creates.
                File.Delete("TDD.xml");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Constructor_InexistantFile()
            {
                // The extension does not matter. Any missing path gets the basic XML content
                // written to it.
                ConfigurationManager oTest = new ConfigurationManager("undefined.css");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(File.Exists("undefined.css"));

                File.Delete("undefined.css");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Constructor_AsExpected()
            {
                // A file holding only the basic content must load with zero sections.
                File.WriteAllText("test.xml", CONST_BASIC_SETTING_FILE);

                ConfigurationManager oTest = new ConfigurationManager("test.xml");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("test.xml", oTest.ConfigFilePath);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNotNull(oTest.ConfigurationValues);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(0, oTest.ConfigurationValues.Count);

                File.Delete("test.xml");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SetParam_EmptyKey()
            {
                // An empty key has to be refused before the section lookup.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(oTestManager.SetParam("base", string.Empty, "toto", false, ""));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SetParam_EmptyValue()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oTestManager.SetParam("base", "toto", string.Empty, false, ""));
                // The string indexers on Sections and Section are used here to read the stored
                // value directly.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(string.IsNullOrWhiteSpace((string)oTestManager.ConfigurationValues["base"]["toto"]));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SetParam_ExistantKey()
            {
                // The value comes from the TDD.xml fixture written in Setup.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("utilisateur.test@mail.example", oTestManager.ConfigurationValues["base"]["email"]);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oTestManager.SetParam("base", "email", "toto@toto.fr", false, ""));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("toto@toto.fr", oTestManager.ConfigurationValues["base"]["email"]);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SetParam_AddedKey()
            {
                // Indexing a key that is not there is expected to give null.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(oTestManager.ConfigurationValues["base"]["toto"]);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oTestManager.SetParam("base", "toto", "myTotoValue", false, ""));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("myTotoValue", oTestManager.ConfigurationValues["base"]["toto"]);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void GetParam_EmptyKey()
            {
                // An empty key gives the supplied default, here null.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(string.IsNullOrWhiteSpace(oTestManager.GetParam("base", string.Empty, (string)null)));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void GetParam_NotExistingKey()
            {
                // An unknown key in an existing section gives the default.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(string.IsNullOrWhiteSpace(oTestManager.GetParam("base", "titi", (string)null)));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void GetParam_AsExpected()
            {
                // The expected value matches the 'cpsid' entry in the fixture.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("00B0000001", oTestManager.GetParam("base", "cpsid", (string)null));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Save_EmptyCollection()
            {
                // The basic content is written in its exact form, so the file can be compared byte
                // for byte after Save.
                File.WriteAllText("test2.xml", ConfigurationManager.CONST_BASIC_SETTING_FILE);

                ConfigurationManager oTest = new ConfigurationManager("test2.xml");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(0, oTest.ConfigurationValues.Count);

                // With zero sections, Save writes nothing, so the file keeps its original text.
                oTest.Save();

                // This only holds because Save skips writing when there are no sections. An
                // XDocument save would reformat the text.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(ConfigurationManager.CONST_BASIC_SETTING_FILE, File.ReadAllText("test2.xml"));

                File.Delete("test2.xml");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Save_AsExpected()
            {
                File.WriteAllText("test3.xml", ConfigurationManager.CONST_BASIC_SETTING_FILE);

                ConfigurationManager oTest = new ConfigurationManager("test3.xml");

                // A new section is created in memory by this call.
                oTest.SetParam("base", "test", "test2", false, "");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1, oTest.ConfigurationValues.Count);

                // Save reloads the file after writing it.
                oTest.Save();

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(string.IsNullOrWhiteSpace(File.ReadAllText("test3.xml")));
                // The check for "test" matches the section, the key or the value text.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(File.ReadAllText("test3.xml").Contains("test"));

                File.Delete("test3.xml");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Save_NewValue()
            {
                // The file starts with key 'test' set to test1, so the SetParam call below updates
                // an existing entry.
                File.WriteAllText("test3.xml", @"<?xml version='1.0' encoding='utf-8'?><settings><section name='base'><setting key='test' type='System.String'>test1</setting></section></settings>");

                ConfigurationManager oTest = new ConfigurationManager("test3.xml");

                oTest.SetParam("base", "test", "test2", false, "");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1, oTest.ConfigurationValues.Count);

                oTest.Save();

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(string.IsNullOrWhiteSpace(File.ReadAllText("test3.xml")));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(File.ReadAllText("test3.xml").Contains("test"));
                // Save reloads from disk, so this assertion reads the value that was written to
                // the file.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("test2", oTest.ConfigurationValues["base"]["test"]);

                File.Delete("test3.xml");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SetParam_Param_ExistantKey_Saved()
            {
                File.Copy("TDD.xml", "test4.xml", true);

                ConfigurationManager oTest = new ConfigurationManager("test4.xml");

                // The section must hold the new Param in place of the old one, so Save writes it.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oTest.SetParam("base", new Param("email", "new@example.org")));
                oTest.Save();

                ConfigurationManager oReloaded = new ConfigurationManager("test4.xml");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("new@example.org", oReloaded.GetParam("base", "email"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(3, oReloaded.GetParams("base").Count);

                File.Delete("test4.xml");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void SetParam_ExistantKey_OtherCase_Saved()
            {
                File.Copy("TDD.xml", "test4.xml", true);

                ConfigurationManager oTest = new ConfigurationManager("test4.xml");

                // "EMAIL" is the key 'email' of the fixture: it is updated, not added a second time.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oTest.SetParam("base", "EMAIL", "new@example.org"));
                oTest.Save();

                ConfigurationManager oReloaded = new ConfigurationManager("test4.xml");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("new@example.org", oReloaded.GetParam("base", "email"));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(3, oReloaded.GetParams("base").Count);

                File.Delete("test4.xml");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void Save_ParamNotWritable_FileKept()
            {
                File.Copy("TDD.xml", "test4.xml", true);

                ConfigurationManager oTest = new ConfigurationManager("test4.xml");

                // A Param without key cannot be written: Save must throw before the file is
                // overwritten, so the section and its parameters stay on disk.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oTest.SetParam("base", new Param(null, "value")));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.ThrowsExactly<ArgumentNullException>(() => oTest.Save());

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(3, new ConfigurationManager("test4.xml").GetParams("base").Count);

                File.Delete("test4.xml");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void LoadConfiguration_NoContent()
            {
                // A blank file is not parsed: it loads with no section and no error.
                File.WriteAllText("test5.xml", string.Empty);

                ConfigurationManager oTest = new ConfigurationManager("test5.xml");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(0, oTest.ConfigurationValues.Count);

                File.Delete("test5.xml");
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod()]
            public void LoadConfiguration_AsExpected()
            {
                File.WriteAllText("test5.xml", @"<?xml version='1.0' encoding='utf-8'?><settings><section name='base'><setting key='email' type='System.String'>utilisateur.test@mail.example</setting></section><section name='limits'><setting key='max' type='System.Int32'>42</setting></section></settings>");

                ConfigurationManager oTest = new ConfigurationManager("test5.xml");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(2, oTest.ConfigurationValues.Count);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("utilisateur.test@mail.example", oTest.ConfigurationValues["base"]["email"]);
                // The value is read with the type given in the file.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(42, oTest.ConfigurationValues["limits"]["max"]);

                File.Delete("test5.xml");
            }
        }
    }
}
