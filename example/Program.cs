using System;
using System.IO;
using VelneRex.Compression;
using VelneRex.Configuration;
using VelneRex.Logger;

namespace VelneRexExample
{
    /// <summary>
    /// Exemple : un fichier de paramètres, une entrée de log, une chaîne compressée
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Paramètres écrits, sauvegardés puis relus depuis le fichier
            ConfigurationManager oSettings = new ConfigurationManager("settings.xml");
            oSettings.SetParam("base", "email", "contact@example.org");
            oSettings.SetParam("base", "retries", 3);
            oSettings.Save();

            ConfigurationManager oReloaded = new ConfigurationManager("settings.xml");
            Console.WriteLine("settings.xml read back: email=" + oReloaded.GetParam("base", "email") + ", retries=" + oReloaded.GetParam<int>("base", "retries"));

            // Entrée de log à la console et dans logs/example.csv
            Logger oLogger = new Logger(Logger.LogDestination.CONSOLE | Logger.LogDestination.CSV, "logs", "example", "Example");
            oLogger.AddInformation("Start", "Example started");
            Console.WriteLine("logs/example.csv holds:" + Environment.NewLine + File.ReadAllText(Path.Combine("logs", "example.csv")));

            // Chaîne compressée en GZIP puis décompressée
            string sText = "VelneRex, VelneRex, VelneRex, VelneRex, VelneRex";
            byte[] abCompressed = CompressionHelper.Compress(sText, EnumCompressionType.GZIP);
            Console.WriteLine("GZIP: " + sText.Length + " characters -> " + abCompressed.Length + " bytes -> \"" + CompressionHelper.Decompress(abCompressed, EnumCompressionType.GZIP) + "\"");
        }
    }
}
