using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Shared;
using Xunit;

// The server replacement and WMsg keep process-wide state (one AppServer per URL, the message cache).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WrenchENT.Tests
{
    /// <summary>A fresh server folder per test (the database made from Database/ beside the dll), and row rendering.</summary>
    static class TestServer
    {
        static readonly string sRoot = Path.Combine(Path.GetTempPath(), "wrench-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);

        static TestServer()
        {
            EventHandler h = (s, e) => { try { Directory.Delete(sRoot, true); } catch { } };
            AppDomain.CurrentDomain.DomainUnload += h; // the runner's test domain
            AppDomain.CurrentDomain.ProcessExit += h;
        }

        public static string NewUrl() { return "local://" + Path.Combine(sRoot, Guid.NewGuid().ToString("N")); }

        public static Tools NewTools() { return new Tools { ServerURL = NewUrl(), LoginName = "admin" }; }

        /// <summary>Rows as "a;b|c;d" (dates "yyyy-MM-dd HH:mm:ss", numbers invariant, NULL empty).</summary>
        public static string Rows(DataTable oDt)
        {
            return string.Join("|", oDt.Rows.Cast<DataRow>().Select(r => string.Join(";", r.ItemArray.Select(o =>
                o is DateTime ? ((DateTime)o).ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(o, CultureInfo.InvariantCulture)))));
        }
    }
}
