using System;
using System.ComponentModel;
using System.Xml.Linq;

namespace VelneRex.Configuration {
    public class Param {
        /// <summary>
        /// Attribut de l'élément XML contenant la clé du paramètre.
        /// </summary>
        public const string CONST_KEY_ATTRIBUTE = "key";

        /// <summary>
        /// Attribut de l'élément XML contenant si le paramètre est encodé.
        /// </summary>
        public const string CONST_IS_ENCODED_ATTRIBUTE = "isEncoded";

        /// <summary>
        /// Nom de l'élément XML représentant un paramètre.
        /// </summary>
        public const string CONST_PARAM_ELEMENT_NAME = "setting";

        /// <summary>
        /// Attribut de l'élément XML contenant le type de la valeur du paramètre.
        /// </summary>
        public const string CONST_PARAM_TYPE_ATTRIBUTE = "type";

        /// <summary>
        /// Attribut de l'élément XML contenant la description.
        /// </summary>
        public const string CONST_PARAM_DESCRIPTION_ATTRIBUTE = "description";

        /// <summary>
        /// Le paramètre est encodé, cela implique un décodage du paramètre avant son utilisation.
        /// </summary>
        public bool IsEncrypted { get; set; }

        /// <summary>
        /// Clé d'accès au paramètre.
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Valeur du paramètre.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Type de la valeur renseignée.
        /// </summary>
        public Type ParamType { get; private set; }

        /// <summary>
        /// Description du paramètre.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="oXML"></param>
        public Param(XElement oXML) 
        {
            // Clé du paramètre.
            Key = oXML.Attribute(CONST_KEY_ATTRIBUTE).Value;

            // Type de la variable.
            ParamType = Type.GetType(oXML.Attribute(CONST_PARAM_TYPE_ATTRIBUTE).Value);

            // Valeur, lue comme ToXML l'écrit : en culture invariante.
            Value = Convert.ChangeType(oXML.Value, ParamType, System.Globalization.CultureInfo.InvariantCulture);

            // Encodé ?
            IsEncrypted = oXML.Attribute(CONST_IS_ENCODED_ATTRIBUTE) != null;

            // Description si elle existe.
            Description = oXML.Attribute(CONST_PARAM_DESCRIPTION_ATTRIBUTE)?.Value;
        }

        /// <summary>
        /// Constructeur.
        /// Permet de créer un paramètre.
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="oValue"></param>
        public Param(string sKey, object oValue, bool bIsEncoded = false) {
            // Key is stored as given; an empty or null key is accepted here, and lookups through
            // Section match it case-insensitively.
            Key = sKey;
            Value = oValue;
            // A null value leaves ParamType null, so ToXML returns null for this parameter and
            // Section.ToXML leaves it out.
            ParamType = oValue?.GetType();
            // Only the flag is stored; the value is kept exactly as passed, and no encoding or
            // decoding happens in this class.
            IsEncrypted = bIsEncoded;
        }

        /// <summary>
        /// Constructeur.
        /// Permet de créer un paramètre sans valeur.
        /// </summary>
        /// <param name="sKey"></param>
        /// <param name="bIsEncoded"></param>
        public Param(string sKey, bool bIsEncoded = false) 
            : this(sKey, null, bIsEncoded) {
        }

        /// <summary>
        /// Retourne un XML correspondant aux données formatées au bon format.
        /// </summary>
        /// <returns></returns>
        public XElement ToXML() {
            // Si contenu valide
            if (Value != null && ParamType != null) {
                // Objet retour.
                return new XElement(
                    CONST_PARAM_ELEMENT_NAME,
                    new XAttribute(CONST_KEY_ATTRIBUTE, Key),
                    IsEncrypted ? new XAttribute(CONST_IS_ENCODED_ATTRIBUTE, true) : null,
                    new XAttribute(CONST_PARAM_TYPE_ATTRIBUTE, ParamType.FullName),
                    string.IsNullOrWhiteSpace(Description) ? null : new XAttribute(CONST_PARAM_DESCRIPTION_ATTRIBUTE, Description),
                    Value // Valeur.
                );
            }
            else
                return null;
        }

        #region "Tests unitaires"

        /// <summary>
        /// Tests are nested inside the class so they can reach it directly; excluding them from
        /// coverage keeps them out of the measured code.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass]
        public class Tests {
            /// <summary>
            /// Empty lifecycle hooks; the tests share no state, and each test builds its own Param.
            /// </summary>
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

            /// <summary>
            /// Three-argument constructor: the type comes from the value, and the flag is stored as
            /// passed.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Constructor_WithParams() {
                // The key constant is reused as a plain string here, so the expected key is "key".
                Param oParam = new Param(Param.CONST_KEY_ATTRIBUTE, "param", true);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(Param.CONST_KEY_ATTRIBUTE, oParam.Key);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("param", oParam.Value);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(typeof(string), oParam.ParamType);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oParam.IsEncrypted);
            }

            /// <summary>
            /// The two-argument overload goes through the main constructor with a null value, so
            /// both Value and ParamType end up null.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Constructor_WithParams_Light() {
                Param oParam = new Param(Param.CONST_KEY_ATTRIBUTE, true);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(Param.CONST_KEY_ATTRIBUTE, oParam.Key);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(oParam.Value);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(oParam.ParamType);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oParam.IsEncrypted);
            }

            /// <summary>
            /// The type attribute must be a name Type.GetType can resolve; "System.String" works
            /// without an assembly qualifier.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Constructor_XML() {
                Param oParam = new Param(XElement.Parse("<setting key='test' type='System.String' description='desc'>val</setting>"));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("test", oParam.Key);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("val", oParam.Value);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("desc", oParam.Description);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(typeof(string), oParam.ParamType);
                // With no isEncoded attribute present, the flag stays false.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(oParam.IsEncrypted);
            }

            /// <summary>
            /// Only the attribute's presence sets the flag, so isEncoded='true' and
            /// isEncoded='false' both give true.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Constructor_XML_FullParam() {
                Param oParam = new Param(XElement.Parse("<setting key='test' type='System.String' isEncoded='true'>val</setting>"));

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("test", oParam.Key);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("val", oParam.Value);
                // A missing description attribute leaves Description null, which IsNullOrEmpty
                // accepts.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(string.IsNullOrEmpty(oParam.Description));
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(typeof(string), oParam.ParamType);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(oParam.IsEncrypted);
            }

            /// <summary>
            /// ToXML writes numbers in the invariant culture, so they read back the same under a
            /// culture with a decimal comma.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Constructor_XML_DecimalCommaCulture() {
                System.Globalization.CultureInfo oCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
                try {
                    Param oParam = new Param(new Param("ratio", 1.5).ToXML());

                    Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(1.5, oParam.Value);
                }
                finally {
                    System.Threading.Thread.CurrentThread.CurrentCulture = oCulture;
                }
            }

            /// <summary>
            /// A parameter with no value yields no XML at all, not an empty element.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ToXML_NoValue() {
                Param oParam = new Param(Param.CONST_KEY_ATTRIBUTE, false);

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(oParam.ToXML());
            }

            /// <summary>
            /// Attribute order in the output follows the XElement constructor: key, isEncoded,
            /// type, then description.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ToXML_EncryptedValue() {
                Param oParam = new Param(Param.CONST_KEY_ATTRIBUTE, "val", true);

                XElement oResult = oParam.ToXML();

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNotNull(oResult);
                // The flag is written as the boolean true, which serializes as the text "true".
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual($"<setting key=\"key\" isEncoded=\"true\" type=\"System.String\">val</setting>", oResult.ToString());
            }

            /// <summary>
            /// The description attribute appears only when it is not null or whitespace.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ToXML_AsExpected() {
                Param oParam = new Param(Param.CONST_KEY_ATTRIBUTE, "val", false) {
                    Description = "desc",
                };

                XElement oResult = oParam.ToXML();

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNotNull(oResult);
                // With the flag false, the isEncoded attribute is left out altogether instead of
                // being written as false.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual($"<setting key=\"key\" type=\"System.String\" description=\"desc\">val</setting>", oResult.ToString());
            }
        }

        #endregion
    }
}
