// Stand-in for IWshRuntimeLibrary, the COM object model of the Windows Script Host, which these
// machines lack (no COM, no Windows shell). Only what SystemTools.CreateShortcut calls: the
// shortcut is saved as plain text, one "Name=value" a line, not as a binary .lnk.
using System.IO;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// Raccourci créé par <see cref="WshShell.CreateShortcut"/>
    /// </summary>
    public interface IWshShortcut
    {
        string Description { get; set; }
        string IconLocation { get; set; }
        string TargetPath { get; set; }
        void Save();
    }

    public class WshShell
    {
        /// <summary>
        /// Raccourci à écrire au chemin donné, lors de son Save()
        /// </summary>
        /// <param name="PathLink">Chemin du fichier raccourci</param>
        public object CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly string msPathLink;

        internal WshShortcut(string sPathLink)
        {
            msPathLink = sPathLink;
        }

        public string Description { get; set; }
        public string IconLocation { get; set; }
        public string TargetPath { get; set; }

        public void Save()
        {
            File.WriteAllLines(msPathLink, new[]
            {
                "TargetPath=" + TargetPath,
                "Description=" + Description,
                "IconLocation=" + IconLocation
            });
        }
    }
}
