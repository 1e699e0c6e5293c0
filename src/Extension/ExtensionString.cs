/*
 * Extension methods on string: a reversible byte-shift scramble packed into Base64,
 * bracketed-placeholder filling with an optional case change, character replacement, diacritic
 * removal, title-casing, copying, set membership, space compression and newline flattening,
 * followed by MSTest tests for each of them. The encrypt and decrypt pair use the same six-entry
 * key array and Encoding.Default, and a value only round-trips while both sides keep those in
 * step. FillStringPlaceHolder calls Proper for its Proper option, and the last test chains
 * ExtractBrutText into CompressSpaces. None of the methods keeps state between calls.
 */
#region Using Directives

using System;
using System.Linq;
using System.Text;
#endregion

namespace VelneRex.Extension
{
    /// <summary>
    /// Classe static de Méthodes d'extension pour la classe
    /// <see cref="System.String"/>.
    /// </summary>
    public static class ExtensionString
    {
        #region Methods

        #region System.String


        /// <summary>
        /// Cryptage de la chaine.
        /// Renvoit la chaine cryptée en base 64.
        /// </summary>
        /// <param name="sValue">Valeur à transformer.</param>
        /// <returns>self en encrypté</returns>
        public static string ToBase64AndEncrypt(this string sValue)
        {
            try
            {
                // Null and empty input both give null rather than an empty string, which the test
                // ToBase64EtCrypte_EmptyValue relies on.
                if (string.IsNullOrEmpty(sValue))
                {
                    return null;
                }

                // This key must match, value for value and in the same order, the key in
                // FromBase64AndUncrypt; changing only one of them makes strings produced earlier
                // decode to different bytes.
                int[] anKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06 };
                int nKeyLenght = anKey.Count();
                int nByteLength = 0;
                int nTempValue = 0;
                // 256 is the number of values a byte can hold, so taking the sum modulo this keeps
                // each shifted value within 0..255.
                int nMask = 256;
                int nKeyIndex = 0;

                // The decrypting side turns bytes back into text with the same Encoding.Default,
                // so the pair only round-trips text that this encoding can represent.
                byte[] baSourceData = Encoding.Default.GetBytes(sValue);

                nByteLength = baSourceData.Count();

                byte[] baCryptData = new byte[nByteLength];
                // Each byte gets the key entry at i % 6 added, cycling through the key, so byte
                // index 7 uses anKey[1]. Example: a source byte 255 at index 0 gives 255 +
                // anKey[0] = 256, and 256 % 256 = 0, so it wraps to 0. The output has exactly as
                // many bytes as the input.
                for (int i = 0; i < nByteLength; i++)
                {
                    nTempValue = baSourceData[i];
                    nKeyIndex = i % nKeyLenght;
                    nTempValue += anKey[nKeyIndex];
                    nTempValue %= nMask;

                    baCryptData[i] = (byte)nTempValue;
                }

                // Base64 turns the shifted bytes, which may take any value, into printable text.
                return Convert.ToBase64String(baCryptData);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message carries the original
                // exception's full ToString text, stack trace included.
                throw new Exception("ExtensionString.ToBase64EtCrypte() : Erreur durant le Cryptage. | " + ex.ToString());
            }
        }


        /// <summary>
        /// Décryptage de la chaine et Transformation depuis la base 64.
        /// </summary>
        /// <param name="sEncryptedValue">Valeur cryptée en base 64.</param>
        /// <returns>self</returns>
        public static string FromBase64AndUncrypt(this string sEncryptedValue)
        {
            try
            {
                // Null and empty input both give null, as the test FromBase64EtDecrypte_EmptyValue
                // expects.
                if (string.IsNullOrEmpty(sEncryptedValue))
                {
                    return null;
                }

                int[] anKey = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06 };
                int nByteLength = 0;
                int nKeyLenght = anKey.Count();
                int nTempValue = 0;
                int nMask = 256;
                int nKeyIndex = 0;
                int nTempKey = 0;

                // Input that is not valid Base64 makes Convert.FromBase64String throw a
                // FormatException, which reaches the catch below and is rethrown wrapped.
                byte[] baDataCrypted = Convert.FromBase64String(sEncryptedValue);

                nByteLength = baDataCrypted.Count();
                byte[] baUncryptData = new byte[nByteLength];

                // Undoes the shift: each byte has the same key entry, chosen by i % 6, subtracted
                // from it.
                for (int i = 0; i < nByteLength; i++)
                {
                    nTempValue = baDataCrypted[i];
                    nKeyIndex = i % nKeyLenght;
                    // The difference is negative when encryption wrapped around: the byte 0 from
                    // the example in ToBase64AndEncrypt minus anKey[0] gives -1.
                    nTempKey = nTempValue - anKey[nKeyIndex];
                    if (nTempKey < 0) nTempValue += nMask;     /* Pour lever l'indetermination du modulo en C */
                    nTempValue = nTempKey;

                    // In C#'s default unchecked context the cast keeps the low eight bits, so -1
                    // becomes 255 and the original byte comes back; a non-negative difference is
                    // already a byte value and passes as is.
                    baUncryptData[i] = (byte)nTempValue; /* enleve le cryptage de la valeur */
                }

                // Must use the same encoding as ToBase64AndEncrypt for the bytes to read back as
                // the original text.
                return Encoding.Default.GetString(baUncryptData);
            }
            catch (Exception ex)
            {
                // Same wrapping as in ToBase64AndEncrypt, so bad Base64 and decoding errors both
                // surface as a plain Exception.
                throw new Exception("ExtensionString.FromBase64EtDecrypte() : Erreur durant le décryptage. | " + ex.ToString());
            }
        }


        /// <summary>
        /// Remplace les placeholder dans un chaine par une valeur.
        /// </summary>
        /// <param name="sInput">String where a placeholder tag is defined with brackets.</param>
        /// <param name="sPlaceHolderTag">Placeholder tag to replace in the string.</param>
        /// <param name="oPlaceHolderValue">Value to put into the string to replace the placeholder tag.</param>
        /// <param name="eOption"><see cref="PlaceHolderOption"/>Option to manage the case of value.</param>
        /// <returns>self where <paramref name="sPlaceHolderTag"/> is replace with <paramref name="oPlaceHolderValue"/>.</returns>
        public static string FillStringPlaceHolder(this string sInput, string sPlaceHolderTag, object oPlaceHolderValue, PlaceHolderOption eOption = PlaceHolderOption.None)
        {
            // A null value becomes a null replacement, which String.Replace treats as removing the
            // tag; any other object is inserted through its ToString().
            string sInputValue = oPlaceHolderValue == null ? null : oPlaceHolderValue.ToString();
            
            // Une valeur nulle ou vide n'a pas de casse à changer.
            switch (string.IsNullOrEmpty(sInputValue) ? PlaceHolderOption.None : eOption)
            {
                // The switch guard routes null or empty values to None, so here sInputValue has at
                // least one character and acLetters[0] exists. Only the first character is
                // lowered, with the current culture: "ABCD" gives "aBCD".
                case PlaceHolderOption.MinifyFirstLetter:
                    // A one-character value is lowered whole here, and the array step below then
                    // leaves it as it is, so "A" gives "a".
                    if (sInputValue.Length == 1)
                        sInputValue = sInputValue.ToLower();

                    char[] acLetters = sInputValue.ToCharArray();
                    acLetters[0] = char.ToLower(acLetters[0]);

                    sInputValue = new string(acLetters);
                    break;
                case PlaceHolderOption.Proper:
                    // Proper lowers the whole value and raises only its first character, so "tEST
                    // value" becomes "Test value".
                    sInputValue = Proper(sInputValue);
                    break;
                case PlaceHolderOption.ToLower:
                    sInputValue = sInputValue.ToLower();
                    break;
                case PlaceHolderOption.ToUpper:
                    sInputValue = sInputValue.ToUpper();
                    break;
            }
            // The tag is wrapped in square brackets before matching, so "PLACEHOLDER" replaces
            // every "[PLACEHOLDER]" in sInput, matched ordinally and case-sensitively. An empty
            // tag searches for "[]" and leaves "[PLACEHOLDER]" untouched. A null sInput throws
            // NullReferenceException.
            return sInput.Replace(string.Format("[{0}]", sPlaceHolderTag), sInputValue);
        }


        /// <summary>
        /// Remplace les caractères interdits dans une chaine.
        /// </summary>
        /// <param name="sValue">
        /// Valeur dans laquelle on doit remplacer les caractères.
        /// </param>
        /// <param name="acForbiddenChars">
        /// Tableau des caractères interdits avant de créer le dossier.
        /// </param>
        /// <param name="sReplacementString">
        /// Chaine de remplacement pour les caractères interdits.
        /// </param>
        /// <returns>self where the forbidden chars are replaced.</returns>
        public static string ReplaceStringForbiddenChars(this string sValue, char[] acForbiddenChars, string sReplacementString)
        {
            // A null or empty forbidden set returns the input as it is, even when the input is
            // null.
            if (acForbiddenChars == null || acForbiddenChars.Length == 0)
            {
                return sValue;
            }

            // A null or empty replacement becomes a single space, so forbidden characters are
            // never simply deleted: "ma chaine ' !" with ' forbidden and "" as replacement gives
            // "ma chaine   !".
            if (string.IsNullOrEmpty(sReplacementString))
            {
                sReplacementString = " ";
            }

            var oFilteredString = new StringBuilder();

            // Each character is looked up in acForbiddenChars by a linear search. A replacement
            // longer than one character makes the output longer than the input. Once forbidden
            // characters are given, a null sValue throws here.
            for (var i = 0; i < sValue.Length; i++)
            {
                char cChar = sValue[i];
                if (acForbiddenChars.Contains(cChar))
                    oFilteredString.Append(sReplacementString);
                else
                    oFilteredString.Append(cChar);
            }

            return oFilteredString.ToString();
        }
        
        
        /// <summary>
        /// Remove diacritics from a string.
        /// </summary>
        /// <param name="sStringValue">String original.</param>
        /// <returns>String without diacritics.</returns>
        public static string RemoveDiacritics(this string sStringValue)
        {
            // Null, empty and whitespace-only input all return string.Empty, so "  " does not come
            // back as itself.
            if (string.IsNullOrWhiteSpace(sStringValue))
                return string.Empty;

            // FormD splits an accented letter into its base letter followed by combining marks:
            // "î" becomes "i" plus a combining circumflex.
            var oNormalizedString = sStringValue.Normalize(NormalizationForm.FormD);
            var oStringBuilder = new StringBuilder();

            for (int i = 0; i < oNormalizedString.Length; i++)
            {
                char cChar = oNormalizedString[i];
                // Dropping NonSpacingMark characters removes those combining marks and keeps the
                // base letters, so "chaîne" becomes "chaine".
                if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(cChar) != System.Globalization.UnicodeCategory.NonSpacingMark)
                    oStringBuilder.Append(cChar);
            }

            return oStringBuilder.ToString();
        }
        
        
        /// <summary>
        /// Mets le texte en forme Title.
        /// </summary>
        /// <param name="sStringValue">String value to transform</param>
        /// <returns>Same string in proper, first letter upper in lower string.</returns>
        public static string Proper(this string sStringValue)
        {
            // Whitespace-only input returns string.Empty rather than the input.
            if (string.IsNullOrWhiteSpace(sStringValue))
                return string.Empty;

            if (sStringValue.Length == 1)
                return sStringValue.ToUpper();
            else
            {
                // Lowering the whole string first means only the first character ends up upper
                // case: "chaine PROPRE" becomes "Chaine propre". Only the first character of the
                // string is raised, not the first letter of each word, and both case changes
                // follow the current culture.
                char[] acLetters = sStringValue.ToLower().ToCharArray();
                acLetters[0] = char.ToUpper(acLetters[0]);

                return new string(acLetters);
            }
        }


        /// <summary>
        /// Copie d'une chaine.
        /// </summary>
        /// <param name="sValue">Chaine à copier.</param>
        /// <returns>Chaine copiée.</returns>
        public static string Copy(this string sValue)
        {
            // string.Copy returns a new instance with the same content, which Copy_AsExpected
            // checks with ReferenceEquals. Null, empty and whitespace-only values come back as the
            // same reference.
            if (!string.IsNullOrWhiteSpace(sValue))
                return string.Copy(sValue);

            return sValue;
        }


        /// <summary>
        /// Tester appartenance à un ensemble.
        /// </summary>
        /// <param name="sValue">Valeur à tester</param>
        /// <param name="asInValues">ensemble de valeurs</param>
        /// <returns>True si <paramref name="sValue"/> fait parti de <paramref name="asInValues"/></returns>
        public static bool In(this string sValue, params string[] asInValues)
        {
            // string.Equals compares ordinally and case-sensitively, so "Test".In("test") is
            // false. An empty list gives false. A null element reached before any match makes
            // m.Equals throw, while a null sValue simply matches nothing.
            return asInValues.Any(m => m.Equals(sValue));
        }


        /// <summary>
        /// Compresse les espaces de la chaine.
        /// </summary>
        /// <param name="sValue">Chaine à traiter.</param>
        /// <returns>Chaine compressée.</returns>
        public static string CompressSpaces(this string sValue)
        {
            // The pattern matches runs of two or more plain spaces only, so tabs and newlines are
            // not collapsed. The regex is built again on every call.
            var regex = new System.Text.RegularExpressions.Regex("[ ]{2,}");
            // After collapsing, Trim strips leading and trailing whitespace: " this    is   needed
            // " gives "this is needed". A null sValue throws from Regex.Replace.
            return regex.Replace(sValue, " ").Trim();
        }


        /// <summary>
        /// Extrait le texte en le dé-formatant
        /// </summary>
        /// <param name="sValue">Chaines de caractères à traîter</param>
        /// <returns>self sans retour à la ligne</returns>
        public static string ExtractBrutText(this string sValue)
        {
            // Order matters: Environment.NewLine is replaced by a space first so that lines stay
            // separated, and only then are leftover lone \r and \n characters and tabs deleted
            // with no space. Removing \r and \n first would glue the last word of one line to the
            // first word of the next. Runs of spaces can remain, which callers can pass to
            // CompressSpaces.
            return sValue.Replace(Environment.NewLine, " ").Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty);
        }


        #endregion


        #endregion

        #region Unit Tests

        /// <summary>
        /// Nested MSTest class, excluded from coverage measurement.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Microsoft.VisualStudio.TestTools.UnitTesting.TestClass]
        public class Tests
        {
            /// <summary>
            /// The four lifecycle hooks are empty, and the tests share no state.
            /// </summary>
            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassInitialize]
            public static void Setup(Microsoft.VisualStudio.TestTools.UnitTesting.TestContext oContext) { }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestInitialize]
            public void TestSetup() { }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestCleanup]
            public void TestTearDown() { }

            [Microsoft.VisualStudio.TestTools.UnitTesting.ClassCleanup]
            public static void TearDown() { }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ToBase64EtCrypte_EmptyValue()
            {
                // string.Empty encrypts to null, not to an empty string.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(string.Empty.ToBase64AndEncrypt());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ToBase64EtCrypte_AsExpected()
            {
                var sCryptedString = "Test".ToBase64AndEncrypt();
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNotNull(sCryptedString);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(sCryptedString.Equals("Test"));
                // Round trip: encrypting and then decrypting must give back the original text.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Test", sCryptedString.FromBase64AndUncrypt());
            }



            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FromBase64EtDecrypte_EmptyValue()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNull(string.Empty.FromBase64AndUncrypt());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FromBase64EtDecrypte_AsExpected()
            {
                var sCryptedString = "Test".ToBase64AndEncrypt();
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsNotNull(sCryptedString);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(sCryptedString.Equals("Test"));
                // Same round trip as ToBase64EtCrypte_AsExpected.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Test", sCryptedString.FromBase64AndUncrypt());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FillStringPlaceHolder_NoPlaceHolder()
            {
                var sInput = "My String to test without placeholder";

                string sOutput = sInput.FillStringPlaceHolder("SOMEPLACEHOLDER", "Some value", PlaceHolderOption.None);

                // With no matching bracketed tag, the input passes through unchanged.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(sInput, sOutput);
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FillStringPlaceHolder_StringEmpty()
            {
                var sInput = string.Empty;

                string sOutput = sInput.FillStringPlaceHolder("PLACEHOLDER", "Some value", PlaceHolderOption.None);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(string.Empty, sOutput);
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FillStringPlaceHolder_NotTagProvided()
            {
                var sInput = "My String to test with [PLACEHOLDER]";

                string sOutput = sInput.FillStringPlaceHolder(string.Empty, "SomeValues", PlaceHolderOption.None);
                // An empty tag searches for "[]", which this input does not contain.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("My String to test with [PLACEHOLDER]", sOutput);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FillStringPlaceHolder_NotValuesProvided()
            {
                var sInput = "My String to test with [PLACEHOLDER]";

                string sOutput = sInput.FillStringPlaceHolder("PLACEHOLDER", string.Empty, PlaceHolderOption.None);
                // An empty value removes the tag and keeps the space before it.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("My String to test with ", sOutput);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FillStringPlaceHolder_Option_None_AsExpected()
            {
                var sInput = "My String to test with [PLACEHOLDER]";

                string sOutput = sInput.FillStringPlaceHolder("PLACEHOLDER", "Some values", PlaceHolderOption.None);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("My String to test with Some values", sOutput);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FillStringPlaceHolder_Option_Minify_OneChar()
            {
                var sInput = "Test [PLACEHOLDER]";

                string sOutput = sInput.FillStringPlaceHolder("PLACEHOLDER", "A", PlaceHolderOption.MinifyFirstLetter);
                // Exercises the one-character path of MinifyFirstLetter.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Test a", sOutput);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FillStringPlaceHolder_Option_Minify_AsExpected()
            {
                var sInput = "Test [PLACEHOLDER]";

                string sOutput = sInput.FillStringPlaceHolder("PLACEHOLDER", "ABCD", PlaceHolderOption.MinifyFirstLetter);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Test aBCD", sOutput);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FillStringPlaceHolder_Option_Proper_AsExpected()
            {
                var sInput = "Test [PLACEHOLDER]";

                string sOutput = sInput.FillStringPlaceHolder("PLACEHOLDER", "test", PlaceHolderOption.Proper);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Test Test", sOutput);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FillStringPlaceHolder_Option_ToLower_AsExpected()
            {
                var sInput = "Test [PLACEHOLDER]";

                string sOutput = sInput.FillStringPlaceHolder("PLACEHOLDER", "ABCD", PlaceHolderOption.ToLower);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Test abcd", sOutput);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FillStringPlaceHolder_Option_ToUpper_AsExpected()
            {
                var sInput = "Test [PLACEHOLDER]";

                string sOutput = sInput.FillStringPlaceHolder("PLACEHOLDER", "abcd", PlaceHolderOption.ToUpper);
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Test ABCD", sOutput);
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void FillStringPlaceHolder_Option_EmptyOrNullValue()
            {
                var sInput = "Test [PLACEHOLDER]";

                // An empty or null value only removes the tag, whatever the option.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Test ", sInput.FillStringPlaceHolder("PLACEHOLDER", string.Empty, PlaceHolderOption.MinifyFirstLetter));
                // A null value becomes a null replacement string, which removes the tag.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Test ", sInput.FillStringPlaceHolder("PLACEHOLDER", null, PlaceHolderOption.ToLower));
            }

            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ReplaceStringForbiddenChars_NoChars()
            {
                // A null forbidden-character array returns the string unchanged.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("ma chaine ' !", "ma chaine ' !".ReplaceStringForbiddenChars(null, " "));
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ReplaceStringForbiddenChars_NoReplacementString()
            {
                // The empty replacement becomes a space, so the apostrophe turns into the middle
                // of three consecutive spaces.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("ma chaine   !", "ma chaine ' !".ReplaceStringForbiddenChars(new char[] {'\''}, string.Empty));
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ReplaceStringForbiddenChars_AsExpected()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("ma chaine ? !", "ma chaine ' !".ReplaceStringForbiddenChars(new char[] { '\'' }, "?"));
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void RemoveDiacritics_NoDiacritics()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("chaine sans caracteres", "chaine sans caracteres".RemoveDiacritics());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void RemoveDiacritics_EmptyString()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(string.IsNullOrWhiteSpace(string.Empty.RemoveDiacritics()));
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void RemoveDiacritics_AsExpected()
            {
                // î and è lose their accents through FormD decomposition.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("chaine sans caracteres", "chaîne sans caractères".RemoveDiacritics());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Proper_OneChar()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("P", "p".Proper());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Proper_EmptyString()
            {
                // Empty input gives string.Empty.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue(string.IsNullOrWhiteSpace(string.Empty.Proper()));
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Proper_AlreadyProper()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Chaine propre", "Chaine propre".Proper());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Proper_AsExpected()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("Chaine propre", "chaine propre".Proper());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Copy_EmptyString()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(string.Empty, string.Empty.Copy());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void Copy_AsExpected()
            {
                string sValue = "Test";
                string sTest = sValue.Copy();

                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual(sValue, sTest);
                // The copy has an equal value but is a distinct instance.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse(ReferenceEquals(sValue, sTest));
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void In_EmptyValues()
            {
                // An empty params array gives false.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse("test".In(new string[0]));
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void In_NotIn()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsFalse("test".In("toto", "titi", "tutu"));
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void In_AsExpected()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.IsTrue("test".In("toto", "titi", "tutu", "test"));
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void CompressSpaces_NotNeeded()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("not needed", "not needed".CompressSpaces());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void CompressSpaces_AsExpected()
            {
                // Runs of four spaces and of three spaces each collapse to one.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("this is needed", "this    is   needed".CompressSpaces());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ExtractBrutText_NoNewLines()
            {
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("test", "test".ExtractBrutText());
            }


            [Microsoft.VisualStudio.TestTools.UnitTesting.TestMethod]
            public void ExtractBrutText_AsExpected()
            {
                StringBuilder oTest = new StringBuilder();
                oTest.AppendLine("test first line");
                oTest.AppendLine("test second line");
                oTest.AppendLine("third \t line");

                // Trace: each NewLine becomes a space, giving "test first line test second line
                // third \t line "; the tab is then deleted, leaving two spaces in "third  line ";
                // CompressSpaces collapses that pair and Trim drops the trailing space.
                Microsoft.VisualStudio.TestTools.UnitTesting.Assert.AreEqual("test first line test second line third line", oTest.ToString().ExtractBrutText().CompressSpaces());
            }
        }

        #endregion
    }
}
