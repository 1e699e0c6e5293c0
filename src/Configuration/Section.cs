/*
 * Section maps an XML "section" element, or a name given in code, to a named list of Param
 * objects, and Sections collects several of them with lookup by name. The XML constructor reads
 * the name attribute, then builds one Param from each direct "setting" child and drops any child
 * whose Param constructor throws. ToXML works the other way round: it writes the name attribute
 * and then each parameter's own XML in list order. Lookups on both classes ignore case under the
 * current culture and return the first match, or null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace VelneRex.Configuration {
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    /// <summary>
    /// Liste de sections.
    /// </summary>
    public class Sections : List<Section> {
        /// <summary>
        /// Gestion commune du droit d'ajout direct, un singleton.
        /// </summary>
        /// <param name="oItem"></param>
        internal new void Add(Section oItem) {
            // Because of the new modifier, this internal member replaces List.Add only for calls
            // made through a Sections reference. Code outside the assembly therefore cannot add
            // through that type.
            base.Add(oItem);
        }

        /// <summary>
        /// Gestion commune du droit d'ajout direct, un singleton.
        /// </summary>
        /// <param name="loItems"></param>
        internal new void AddRange(IEnumerable<Section> loItems) {
            base.AddRange(loItems);
        }

        /// <summary>
        /// Gestion commune du droit d'ajout direct, un singleton.
        /// </summary>
        internal new void Clear() {
            base.Clear();
        }

        /// <summary>
        /// Donne accès à une section par le nom de celle-ci.
        /// </summary>
        /// <param name="sectionName">Nom de la section recherchée.</param>
        /// <returns>La section ou NULL.</returns>
        public Section this[string sectionName] {
            // Equals is called on each SectionName, so every section in the list needs a non-null
            // name before a lookup. When two sections share a name in different cases, such as
            // "Main" and "main", the earlier one is returned.
            get { return this.FirstOrDefault(m => m.SectionName.Equals(sectionName, StringComparison.CurrentCultureIgnoreCase)); }
        }
    }

    /// <summary>
    /// Liste de paramètres.
    /// </summary>
    public class Section : List<Param> {
        /// <summary>
        /// Nom de l'élément repésentant la section.
        /// </summary>
        public const string CONST_SECTION_ELEMENT_NAME = "section";

        /// <summary>
        /// Attribut au sein de l'élément XML représentant une section et contenant le nom de la section.
        /// </summary>
        public const string CONST_SECTION_NAME_ATTRIBUTE = "name";

        /// <summary>
        /// Permet de récupérer directement la valeur d'un paramètre de la section.
        /// </summary>
        /// <param name="paramKey">Clé du paramètre.</param>
        /// <returns>La valeur ou NULL.</returns>
        public object this[string paramKey] {
            // The getter returns the parameter's Value, not the Param. A missing key and a
            // parameter whose value is null therefore both give null. "KEY1" finds a parameter
            // stored as "key1".
            get { return this.FirstOrDefault(m => m.Key.Equals(paramKey, StringComparison.CurrentCultureIgnoreCase))?.Value; }
        }

        /// <summary>
        /// Nom de la section.
        /// </summary>
        public string SectionName { get; set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="oXML"></param>
        public Section(XElement oXML) {
            // This line is outside the try below. A section element with no name attribute makes
            // Attribute return null, and the constructor then throws instead of building a
            // section.
            SectionName = oXML.Attribute(CONST_SECTION_NAME_ATTRIBUTE).Value;

            // Only direct children named "setting" are read. Nested or differently named elements
            // are ignored.
            foreach (XElement oParamXML in oXML.Elements(Param.CONST_PARAM_ELEMENT_NAME)) {
                try {
                    // Param throws when key or type is missing, when the type name does not
                    // resolve, or when the text cannot be converted. For example,
                    // type='System.Int32' with text 'abc' fails in ChangeType, so that setting is
                    // left out and Count excludes it.
                    Add(new Param(oParamXML));
                }
                catch { }
            }
        }

        /// <summary>
        /// Constructeur.
        /// Permet de créer une section.
        /// </summary>
        /// <param name="sSectionName"></param>
        public Section(string sSectionName) {
            // Null, empty and whitespace-only names such as "  " are rejected, so every section
            // built this way has a usable name for the Sections indexer.
            if (string.IsNullOrWhiteSpace(sSectionName))
                throw new ArgumentNullException($"{nameof(Section)}.ctor() : Le nom de la section doit être renseigné.");

            SectionName = sSectionName;
        }

        /// <summary>
        /// Retourne un XML correspondant aux données formatées au bon format.
        /// </summary>
        /// <returns></returns>
        public XElement ToXML() {
            // The name attribute is written before any parameter, which gives the shape the XML
            // constructor reads back.
            XElement oSection = new XElement(
                CONST_SECTION_ELEMENT_NAME,
                new XAttribute(CONST_SECTION_NAME_ATTRIBUTE, SectionName)
            );

            foreach (Param oParam in this) {
                // A parameter that throws while being serialized is rethrown, so that no save
                // leaves it out without an error.
                try {
                    XElement oParamXML = oParam.ToXML();

                    // Param.ToXML returns null when Value or ParamType is null. A parameter
                    // created with only a key is therefore absent from the output and will not
                    // reappear on reload.
                    if (oParamXML != null)
                        oSection.Add(oParamXML);
                }
                catch { throw; }
            }

            return oSection;
        }

        #region "Tests unitaires"

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass]
        public class Tests {
            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassInitialize]
            public static void Setup(Microsoft.VisualStudio.TestTools.UnitTesting.TestContext oContext) {
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestInitialize]
            public void TestSetup() {
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestCleanup]
            public void TestTearDown() {
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassCleanup]
            public static void TearDown() {
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Constructor_WithParams() {
                // The name-only constructor starts with no parameters.
                Section oSection = new Section("testSection");

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("testSection", oSection.SectionName);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(0, oSection.Count);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            [Microsoft.VisualStudio.TestTools.UnitTesting.ExpectedException(typeof(ArgumentNullException))]
            public void Constructor_EmptyName() {
                // An empty name must reach the guard and throw ArgumentNullException.
                Section oSection = new Section(string.Empty);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Constructor_XML_NoParams() {
                Section oSection = new Section(XElement.Parse("<section name='testSection'></section>"));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("testSection", oSection.SectionName);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(0, oSection.Count);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Constructor_XML_WithParams() {
                // One valid setting child gives exactly one parameter.
                Section oSection = new Section(XElement.Parse("<section name='testSection'><setting key='key1' type='System.String'>val</setting></section>"));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("testSection", oSection.SectionName);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1, oSection.Count);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Index_EmptyParamKey() {
                Section oSection = new Section(XElement.Parse("<section name='testSection'><setting key='key1' type='System.String'>val</setting></section>"));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("testSection", oSection.SectionName);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1, oSection.Count);

                // An empty key matches no parameter, so the indexer gives null instead of
                // throwing.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(oSection[string.Empty]);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Indexer_NotFoundParamKey() {
                Section oSection = new Section(XElement.Parse("<section name='testSection'><setting key='key1' type='System.String'>val</setting></section>"));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("testSection", oSection.SectionName);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1, oSection.Count);

                // A key absent from the section also gives null.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(oSection["notFound"]);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Indexer_AsExpected() {
                Section oSection = new Section(XElement.Parse("<section name='testSection'><setting key='key1' type='System.String'>val</setting></section>"));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("testSection", oSection.SectionName);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1, oSection.Count);

                // The lookup returns the stored value "val", converted from the setting's text to
                // System.String.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNotNull(oSection["key1"]);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ToXML_NoItem() {
                Section oSection = new Section("testSec");

                // The expected string is parsed and reprinted so that both sides share XElement
                // formatting; an empty section prints as a self-closing element.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(XElement.Parse($"<section name=\"testSec\"/>").ToString(), oSection.ToXML().ToString());
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ToXML_AsExpected() {
                Section oSection = new Section("testSec");
                // A parameter added in code carries its value's runtime type, which ToXML writes
                // as the type attribute.
                oSection.Add(new Param("key", "val", false));

                // The result shows that a parameter's own element is nested under the section with
                // attributes in key, type order.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(XElement.Parse($"<section name=\"testSec\"><setting key=\"key\" type=\"System.String\">val</setting></section>").ToString(), oSection.ToXML().ToString());
            }
        }

        #endregion
    }
}
