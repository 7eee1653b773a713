/*
 * xUnit tests that run the Shared helpers and check their results. Tools is checked on quoting,
 * reading, writing, counters and server time, Manager on the settings file, Cryptography on its
 * round trip, and WMsg.MsgManager on message lookup. Most tests build a Tools with
 * TestServer.NewTools and send their commands through oTools.Native. The helpers return 1 on
 * success and -1 on failure, with the error text in a ref string; ReadData returns 0 when a key is
 * missing.
 */
using System;
using System.Data;
using System.IO;
using Shared;
using Xunit;

namespace WrenchENT.Tests
{
    public class SharedTests
    {
        [Fact]
        public void CompileSQL_doubles_quotes_so_a_name_stays_inside_its_literal()
        {
            Tools oTools = new Tools();
            // Doubling the single quote keeps the apostrophe inside a SQL string literal, and a
            // null input gives an empty string rather than failing.
            Assert.Equal("O''Brien", oTools.CompileSQL("O'Brien"));
            Assert.Equal(string.Empty, oTools.CompileSQL(null));
        }

        [Fact]
        public void GetData_returns_one_table_per_entry_in_order_and_fails_with_the_message()
        {
            Tools oTools = TestServer.NewTools();
            DataSet oDs = null;
            string sErr = "";
            // The UPDATE in the middle still adds its own table, so three entries give three
            // tables and index 2 is the third SELECT.
            Assert.Equal(1, oTools.GetData(oTools.Native, new[] { "*,SELECT LOGIN_NAME FROM USER_MSTR", "*, UPDATE GENEALOGY SET LEAF_LEVEL = 0", "*, SELECT GENO_KEY, LEVEL_CODE FROM GENEALOGY WHERE GENO_KEY IN (1, 2) ORDER BY GENO_KEY" }, ref oDs, ref sErr));
            Assert.Equal(3, oDs.Tables.Count);
            Assert.Equal("admin", TestServer.Rows(oDs.Tables[0]));
            // The expected text has fields joined by ';' and rows by '|', ordered by GENO_KEY.
            Assert.Equal("1;My Desktop|2;DOC", TestServer.Rows(oDs.Tables[2]));
            // GENO_KEY comes back typed as int, not as text.
            Assert.Equal(typeof(int), oDs.Tables[2].Columns["GENO_KEY"].DataType);
            // One bad column makes the whole call return -1, and sErr names that column.
            Assert.Equal(-1, oTools.GetData(oTools.Native, "*,SELECT NOPE FROM USER_MSTR", ref oDs, ref sErr));
            Assert.Contains("NOPE", sErr);
            string sDate = "";
            Assert.Equal(1, oTools.GetDate(ref sDate, ref sErr));
            // The two-minute window on either side allows for clock drift between this machine and
            // the server.
            Assert.InRange(DateTime.Parse(sDate), DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(2));
        }

        [Fact]
        public void ExecuteSQL_counts_rows_and_a_failing_batch_changes_nothing()
        {
            Tools oTools = TestServer.NewTools();
            string[] aRes = null;
            string sErr = "", sValue = "";
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, new[] { "*,UPDATE GENEALOGY SET LEAF_LEVEL = 1 WHERE GENO_KEY IN (1, 2)", "*,DELETE FROM USER_MSTR WHERE LOGIN_NAME = N'nobody'" }, ref aRes, ref sErr));
            // aRes holds one row count per statement, as text: two GENEALOGY rows were updated and
            // no user was deleted.
            Assert.Equal(new[] { "2", "0" }, aRes);
            // The first UPDATE is valid, but the second one fails.
            Assert.Equal(-1, oTools.ExecuteSQL(oTools.Native, new[] { "*,UPDATE USER_MSTR SET USER_NAME = N'Changed'", "*,UPDATE NO_SUCH_TABLE SET X = 1" }, ref aRes, ref sErr));
            Assert.Contains("NO_SUCH_TABLE", sErr);
            Assert.Equal(1, oTools.GetFieldValue("USER_NAME", "USER_MSTR", "LOGIN_NAME = 'admin'", ref sValue, ref sErr));
            // USER_NAME still reads Administrator, which shows the failure undid the first UPDATE
            // as well.
            Assert.Equal("Administrator", sValue);
        }

        [Fact]
        public void GetNextID_hands_out_each_counter_value_once()
        {
            Tools oTools = TestServer.NewTools();
            int iFirst = 0, iSecond = 0, iStored = 0;
            string sErr = "";
            Assert.Equal(1, oTools.GetNextID("NEXT_PF_ARC_CACHE_ID", "SYS_COUNTERS", ref iFirst, ref sErr));
            Assert.Equal(1, oTools.GetNextID("NEXT_PF_ARC_CACHE_ID", "SYS_COUNTERS", ref iSecond, ref sErr));
            // Each call returns the stored value and then raises it, so if iFirst is 5, iSecond is
            // 6 and the table now holds 7.
            Assert.Equal(iFirst + 1, iSecond);
            // An empty condition reads the column with no filter.
            Assert.Equal(1, oTools.GetFieldValue("NEXT_PF_ARC_CACHE_ID", "SYS_COUNTERS", "", ref iStored, ref sErr));
            Assert.Equal(iSecond + 1, iStored);
            Assert.Equal(1, oTools.GetFieldValue("NEXT_MENU_ID", "SYS_COUNTERS", "1 = 0", ref iStored, ref sErr));
            // A condition that matches no row still returns 1 but sets the value to -1.
            Assert.Equal(-1, iStored);
        }

        [Fact]
        public void Settings_file_round_trip_keeps_other_keys()
        {
            // A unique temp name keeps test runs from clashing, and the seed file has only the
            // GENERAL section.
            string sFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml"), sErr = "", sValue = "";
            File.WriteAllText(sFile, "<WrenchConfig><GENERAL><SERVER_URL>local://Server</SERVER_URL></GENERAL></WrenchConfig>");
            try
            {
                // PROXY is not in the file yet, so WriteData must add the section.
                Assert.Equal(1, Manager.WriteData("PROXY", "PROXY_URL", "http://proxy", sFile, ref sErr));
                Assert.Equal(1, Manager.WriteData("GENERAL", "SERVER_URL", "local://Other", sFile, ref sErr));
                Assert.Equal(1, Manager.ReadData("PROXY", "PROXY_URL", ref sValue, sFile, ref sErr));
                Assert.Equal("http://proxy", sValue);
                Assert.Equal(1, Manager.ReadData("GENERAL", "SERVER_URL", ref sValue, sFile, ref sErr));
                Assert.Equal("local://Other", sValue);
                // A missing key gives 0, which is kept apart from a missing file, which gives -1.
                Assert.Equal(0, Manager.ReadData("GENERAL", "MISSING", ref sValue, sFile, ref sErr));
                Assert.Equal(-1, Manager.ReadData("GENERAL", "SERVER_URL", ref sValue, sFile + ".none", ref sErr));
            }
            finally { File.Delete(sFile); }
        }

        [Fact]
        public void Cryptography_hides_the_value_and_gives_it_back()
        {
            string sEnc = "", sPlain = "", sErr = "";
            Assert.Equal(1, Cryptography.Encrypt_String("local://Server", ref sEnc, ref sErr));
            // The encrypted form must not show the plain word.
            Assert.DoesNotContain("Server", sEnc);
            Assert.Equal(1, Cryptography.Decrypt_String(sEnc, ref sPlain, ref sErr));
            Assert.Equal("local://Server", sPlain);
            // a value typed into the settings file in plain text is read as it is
            Assert.Equal(1, Cryptography.Decrypt_String("local://Plain", ref sPlain, ref sErr));
            Assert.Equal("local://Plain", sPlain);
        }

        [Fact]
        public void GetMessage_returns_the_stored_text_only()
        {
            Tools oTools = TestServer.NewTools();
            string[] aRes = null;
            string sErr = "";
            Assert.Equal(1, oTools.ExecuteSQL(oTools.Native, "*,INSERT INTO LOC_MESSAGE_MASTER (MESSAGE_ID, MESSAGE) VALUES (N'M_T1', N'Stored text')", ref aRes, ref sErr));
            Assert.Equal("Stored text", WMsg.MsgManager.GetMessage("M_T1"));
            // An unknown message ID comes back as the ID itself.
            Assert.Equal("M_T_UNKNOWN", WMsg.MsgManager.GetMessage("M_T_UNKNOWN"));
        }
    }
}
