// Stand-in for Microsoft Fakes (Visual Studio Enterprise), which no registry serves: ShimsContext
// and the few shim types that the tests set. Setting a shim reroutes every call of the real member
// to the delegate through a Lib.Harmony prefix; disposing the context removes every prefix, and
// the real member runs again.
using System;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Net;
using System.Reflection;
using HarmonyLib;
using Microsoft.QualityTools.Testing.Fakes;

namespace Microsoft.QualityTools.Testing.Fakes
{
    /// <summary>
    /// Only these five delegate shapes exist in this stub, unlike Microsoft Fakes, whose
    /// FakesDelegates declares Action and Func for many more parameter counts.
    /// </summary>
    public static class FakesDelegates
    {
        public delegate void Action<T>(T arg);
        public delegate void Action<T1, T2>(T1 arg1, T2 arg2);
        public delegate void Action<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);
        public delegate TResult Func<TResult>();
        public delegate TResult Func<T1, T2, TResult>(T1 arg1, T2 arg2);
    }

    public sealed class ShimsContext : IDisposable
    {
        private static readonly Harmony moHarmony = new Harmony("Microsoft.QualityTools.Testing.Fakes");

        /// <summary>
        /// Nothing here checks for a context before a shim is set: in this stub a shim set outside
        /// any ShimsContext still reroutes calls, unlike Microsoft Fakes, which throws when no
        /// context is in scope.
        /// </summary>
        public static IDisposable Create()
        {
            return new ShimsContext();
        }

        /// <summary>
        /// Envoie chaque appel de oOriginal au préfixe sPrefix de tShim, jusqu'au Dispose
        /// </summary>
        internal static void Shim(MethodBase oOriginal, Type tShim, string sPrefix)
        {
            // Un shim redéfini dans le même contexte ne change que son délégué
            if (Harmony.GetPatchInfo(oOriginal)?.Owners.Contains(moHarmony.Id) != true)
                moHarmony.Patch(oOriginal, new HarmonyMethod(tShim.GetMethod(sPrefix, BindingFlags.Static | BindingFlags.NonPublic)));
        }

        public void Dispose()
        {
            moHarmony.UnpatchAll(moHarmony.Id);
        }
    }
}

namespace System.Fakes
{
    public static class ShimDateTime
    {
        private static FakesDelegates.Func<DateTime> moNowGet;

        public static FakesDelegates.Func<DateTime> NowGet
        {
            set { moNowGet = value; ShimsContext.Shim(typeof(DateTime).GetProperty("Now").GetGetMethod(), typeof(ShimDateTime), nameof(NowGetPrefix)); }
        }

        private static bool NowGetPrefix(ref DateTime __result)
        {
            __result = moNowGet();
            return false;
        }
    }

    public static class ShimConsole
    {
        private static FakesDelegates.Action<string> moWriteLineString;

        public static FakesDelegates.Action<string> WriteLineString
        {
            set { moWriteLineString = value; ShimsContext.Shim(typeof(Console).GetMethod("WriteLine", new[] { typeof(string) }), typeof(ShimConsole), nameof(WriteLineStringPrefix)); }
        }

        private static bool WriteLineStringPrefix(string __0)
        {
            moWriteLineString(__0);
            return false;
        }
    }
}

namespace System.IO.Fakes
{
    public static class ShimFile
    {
        private static FakesDelegates.Action<string, string> moWriteAllTextStringString;
        private static FakesDelegates.Action<string, string> moAppendAllTextStringString;

        public static FakesDelegates.Action<string, string> WriteAllTextStringString
        {
            set { moWriteAllTextStringString = value; ShimsContext.Shim(typeof(File).GetMethod("WriteAllText", new[] { typeof(string), typeof(string) }), typeof(ShimFile), nameof(WriteAllTextStringStringPrefix)); }
        }

        public static FakesDelegates.Action<string, string> AppendAllTextStringString
        {
            set { moAppendAllTextStringString = value; ShimsContext.Shim(typeof(File).GetMethod("AppendAllText", new[] { typeof(string), typeof(string) }), typeof(ShimFile), nameof(AppendAllTextStringStringPrefix)); }
        }

        private static bool WriteAllTextStringStringPrefix(string __0, string __1)
        {
            moWriteAllTextStringString(__0, __1);
            return false;
        }

        private static bool AppendAllTextStringStringPrefix(string __0, string __1)
        {
            moAppendAllTextStringString(__0, __1);
            return false;
        }
    }
}

namespace System.Net.Fakes
{
    public static class ShimWebClient
    {
        private static FakesDelegates.Action<WebClient> moConstructor;

        public static FakesDelegates.Action<WebClient> Constructor
        {
            set { moConstructor = value; ShimsContext.Shim(typeof(WebClient).GetConstructor(Type.EmptyTypes), typeof(ShimWebClient), nameof(ConstructorPrefix)); }
        }

        private static bool ConstructorPrefix(WebClient __instance)
        {
            moConstructor(__instance);
            return false;
        }

        public static class AllInstances
        {
            private static FakesDelegates.Func<WebClient, string, Stream> moOpenReadString;

            public static FakesDelegates.Func<WebClient, string, Stream> OpenReadString
            {
                set { moOpenReadString = value; ShimsContext.Shim(typeof(WebClient).GetMethod("OpenRead", new[] { typeof(string) }), typeof(AllInstances), nameof(OpenReadStringPrefix)); }
            }

            private static bool OpenReadStringPrefix(WebClient __instance, string __0, ref Stream __result)
            {
                __result = moOpenReadString(__instance, __0);
                return false;
            }
        }
    }
}

namespace System.Diagnostics.Fakes
{
    public static class ShimEventLog
    {
        private static FakesDelegates.Action<string, string> moCreateEventSourceStringString;
        private static FakesDelegates.Action<string, string, EventLogEntryType> moWriteEntryStringStringEventLogEntryType;

        public static FakesDelegates.Action<string, string> CreateEventSourceStringString
        {
            set { moCreateEventSourceStringString = value; ShimsContext.Shim(typeof(EventLog).GetMethod("CreateEventSource", new[] { typeof(string), typeof(string) }), typeof(ShimEventLog), nameof(CreateEventSourceStringStringPrefix)); }
        }

        public static FakesDelegates.Action<string, string, EventLogEntryType> WriteEntryStringStringEventLogEntryType
        {
            set { moWriteEntryStringStringEventLogEntryType = value; ShimsContext.Shim(typeof(EventLog).GetMethod("WriteEntry", new[] { typeof(string), typeof(string), typeof(EventLogEntryType) }), typeof(ShimEventLog), nameof(WriteEntryStringStringEventLogEntryTypePrefix)); }
        }

        private static bool CreateEventSourceStringStringPrefix(string __0, string __1)
        {
            moCreateEventSourceStringString(__0, __1);
            return false;
        }

        private static bool WriteEntryStringStringEventLogEntryTypePrefix(string __0, string __1, EventLogEntryType __2)
        {
            moWriteEntryStringStringEventLogEntryType(__0, __1, __2);
            return false;
        }
    }
}

namespace Ionic.Zip.Fakes
{
    public static class ShimZipFile
    {
        private static FakesDelegates.Action<ZipFile> moConstructor;

        public static FakesDelegates.Action<ZipFile> Constructor
        {
            set { moConstructor = value; ShimsContext.Shim(typeof(ZipFile).GetConstructor(Type.EmptyTypes), typeof(ShimZipFile), nameof(ConstructorPrefix)); }
        }

        private static bool ConstructorPrefix(ZipFile __instance)
        {
            moConstructor(__instance);
            return false;
        }
    }
}
