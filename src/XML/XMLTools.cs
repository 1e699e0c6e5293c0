/*
 * Builds a single XML element string from a name and a value, returning an empty string when
 * either is blank; the nested MSTest class checks both blank cases and the normal result.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace VelneRex.XML
{
    public class XMLTools
    {
        /// <summary>
        /// Whitespace-only input counts as blank, so (" ", "x") gives an empty string. Otherwise
        /// the name fills both the opening and closing tags and the value is inserted as given,
        /// without escaping.
        /// </summary>
        public static string GenerateXMLField(string sElementName, string sValue)
        {
            if (string.IsNullOrWhiteSpace(sElementName) || string.IsNullOrWhiteSpace(sValue))
                return string.Empty;
            return string.Format("<{0}>{1}</{0}>", sElementName, sValue);
        }

        #region QUnit
        [ExcludeFromCodeCoverage]
        [TestClass]
        public class Tests
        {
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

            [TestMethod]
            public void GenerateXMLField_EmptyElementName()
            {
                Assert.AreEqual(string.Empty, GenerateXMLField(string.Empty, "test"));
            }

            [TestMethod]
            public void GenerateXMLField_EmptyValue()
            {
                Assert.AreEqual(string.Empty, GenerateXMLField("test", string.Empty));
            }

            [TestMethod]
            public void GenerateXMLField_AsExpected()
            {
                Assert.AreEqual("<test>testVal</test>", GenerateXMLField("test", "testVal"));

            }
        }
        #endregion
    }
}
