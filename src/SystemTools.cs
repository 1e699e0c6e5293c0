/*
 * Static helpers wrap Windows and process facilities. They create a .lnk shortcut to an existing
 * file through the Windows Script Host shell, read the current user name, process name and working
 * directory, and probe internet reachability with one web request. The helpers share no state and
 * can be called in any order. A nested MSTest class tests them, using Fakes shims in place of
 * WebClient and writing and deleting scratch files in the working directory.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Principal;
using IWshRuntimeLibrary;

using Microsoft.QualityTools.Testing.Fakes;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace VelneRex
{
	public class SystemTools
	{
        /// <summary>
        /// Rejects blank paths with ArgumentNullException and a missing target with
        /// ArgumentException before touching disk. It then creates the link folder if absent, names
        /// the link after the target file with a .lnk extension, saves it and reports whether that
        /// file exists.
        /// </summary>
        public static bool CreateShortcut(string sLinkPath, string sFilename, string sDescription = "", string sIconLocation = "")
		{
			if (string.IsNullOrWhiteSpace(sLinkPath))
				throw new ArgumentNullException("sLinkPath", "SystemTools.CreateShortcut() : Le chemin du raccourci doit être précisé.");
			if (string.IsNullOrWhiteSpace(sFilename))
				throw new ArgumentNullException("sFilename", "SystemTools.CreateShortcut() : Le chemin vers le fichier doit être précisé.");
			if (!File.Exists(sFilename))
				throw new ArgumentException("SystemTools.CreateShortcut() : Impossible de créer un raccourci sur un fichier non existant : " + sFilename);
			if (!Directory.Exists(sLinkPath))
				Directory.CreateDirectory(sLinkPath);

			// For sLinkPath "./test" and sFilename "report.txt" this yields the working
			// directory's test\report.lnk.
			string sLinkFullPath = Path.Combine(Path.GetFullPath(sLinkPath), Path.ChangeExtension(Path.GetFileName(sFilename), ".lnk"));
			WshShell oShell = new WshShell();

			// The shortcut object is only built in memory here; nothing is written until Save.
			IWshShortcut oShortcut = (IWshShortcut)oShell.CreateShortcut(sLinkFullPath);

			if (!string.IsNullOrWhiteSpace(sDescription))
				oShortcut.Description = sDescription;
			if (!string.IsNullOrWhiteSpace(sIconLocation))
				oShortcut.IconLocation = sIconLocation;
			// An absolute target keeps the link resolvable when opened from another directory.
			oShortcut.TargetPath = Path.GetFullPath(sFilename);
			oShortcut.Save();

			// sLinkFullPath is rooted, so Path.Combine returns it unchanged and the result is
			// simply whether the saved .lnk file exists.
			return File.Exists(Path.Combine(oShortcut.TargetPath, sLinkFullPath));
		}

		[ExcludeFromCodeCoverage]
		public static string CurrentUser()
		{
			WindowsIdentity oCurrentUser = WindowsIdentity.GetCurrent();
			WindowsPrincipal oPrincipal = new WindowsPrincipal(oCurrentUser);

			string sCurrentUser = oPrincipal.Identity.Name;

			// Names such as DOMAIN\name keep only the part after the last backslash; a name with
			// no backslash is returned whole.
			sCurrentUser = sCurrentUser.Split('\\').Last();

			return sCurrentUser;
		}

		[ExcludeFromCodeCoverage]
		public static string CurrentApp()
		{
			return Process.GetCurrentProcess().ProcessName;
		}

		[ExcludeFromCodeCoverage]
		public static string CurrentDirectory()
		{
			return Environment.CurrentDirectory;
		}

		/// <summary>
		/// Any exception, from constructing the client to opening the response, is reported as
		/// false. Success only needs the response stream to open; it is disposed unread.
		/// </summary>
		public static bool CheckForInternetConnection()
		{
			try
			{
				using (WebClient oClient = new WebClient())
				{
					using (oClient.OpenRead("http://www.google.com"))
					{
						return true;
					}
				}
			}
			catch
			{
				return false;
			}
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
            [ExpectedException(typeof(ArgumentNullException))]
            public void CreateShortcut_EmptyShortcutLocation()
			{
				CreateShortcut(string.Empty, @"C:\Windows\System32\calc.exe");
			}

            [TestMethod]
            [ExpectedException(typeof(ArgumentNullException))]
            public void CreateShortcut_EmptyFileNameLocation()
			{
				CreateShortcut("./", string.Empty);
			}

            [TestMethod]
            [ExpectedException(typeof(ArgumentException))]
            public void CreateShortcut_NotExistingFileName()
			{
				CreateShortcut("./", @"C:\Windows\System32\NOTEXISTINGcalc.exe");
			}

            [TestMethod]
            public void CreateShortcut_NotExistingDestinationDirectory()
			{
				// The folder must not exist beforehand, or the test fails before reaching the
				// directory-creation path.
				Assert.IsFalse(Directory.Exists("./test"));
				File.WriteAllText("report.txt", "report");
				Assert.IsTrue(CreateShortcut("./test", "report.txt"));
				Assert.IsTrue(Directory.Exists("./test"));

                // Suppression des éléments créés dans ./test
				Directory.EnumerateFiles("./test").ToList().ForEach(file => File.Delete(file));
				Directory.Delete("./test", true);
				File.Delete("report.txt");
			}

            [TestMethod]
            public void CreateShortcut_AsExpected()
			{
				File.WriteAllText("report.txt", "report");
				Assert.IsTrue(CreateShortcut("./", "report.txt"));
				// The link name comes from the target, so report.txt leaves "report.lnk" in the
				// working directory.
				File.Delete("report.lnk");
				File.Delete("report.txt");
			}

            [TestMethod]
            public void CurrentDirectory_AsExpected()
			{
				Assert.AreEqual(Environment.CurrentDirectory, CurrentDirectory());
			}

            [TestMethod]
            public void CheckForInternetConnection_Exception()
			{
				using (ShimsContext.Create())
				{
					// Throwing from the shimmed constructor makes the probe's first step fail,
					// checking that the catch turns it into false.
					System.Net.Fakes.ShimWebClient.Constructor = (oClient) =>
					{
                        // Mimic the Exception
                        throw new Exception();
                    };

					Assert.IsFalse(CheckForInternetConnection());
				}
			}

            [TestMethod]
            public void CheckForInternetConnection_AsExpected()
			{
				using (ShimsContext.Create())
				{
					// Every OpenRead(string) call returns an empty stream, so the probe succeeds
					// without network access.
					System.Net.Fakes.ShimWebClient.AllInstances.OpenReadString = (sValue, oStream) =>
					{
						return new MemoryStream();
					};
					Assert.IsTrue(CheckForInternetConnection());
				}
			}
		}
		#endregion
    }
}
