// Stand-in for the application server's SQL Server engine: rewrites the T-SQL that the program
// sends into SQLite's dialect. Each pass is a small function on the statement text, with string
// literals masked out (\u0001n\u0002) so that no pass touches their contents.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ServerCore
{
    /// <summary>
    /// Rewrite runs its passes in a fixed order over masked text: names and temp tables first, then
    /// APPLY, compound queries, FOR XML, functions, TOP, string '+', ORDER BY and statement forms,
    /// and it restores the literals last. Later passes match the output of earlier ones, for
    /// example Concat's IsString looks for the substr, strftime and CAST AS TEXT that Functions
    /// writes, so moving a pass changes results. Split masks a batch on its own and cuts it at
    /// statement keywords found outside parentheses and CASE. Parse then builds the IF/ELSE and
    /// BEGIN...END tree from those pieces. IsTextColumn is the only settable state, and it decides
    /// whether '+' on a bare column joins strings.
    /// </summary>
    public static class SqlRewriter
    {
        /// <summary>Tells whether a column name is declared TEXT in the schema ('+' on it joins strings).</summary>
        public static Func<string, bool> IsTextColumn = s => false;

        const RegexOptions IgnoreCase = RegexOptions.IgnoreCase;

        /// <summary>Rewrites one T-SQL statement (or a batch without IF/BEGIN) into SQLite SQL.</summary>
        public static string Rewrite(string sTsql)
        {
            List<string> aLits;
            string s = Mask(sTsql, out aLits);
            for (int i = 0; i < aLits.Count; i++) aLits[i] = DateLiteral(aLits[i]);
            s = Names(s);
            s = Apply(s);
            s = Unions(s);
            s = ForXmlPath(s);
            s = Functions(s);
            s = Top(s);
            s = Concat(s, aLits);
            s = OrderBy(s);
            s = Statements(s);
            // "NAME" (from [NAME]) as `NAME`: SQLite reads an unknown "NAME" as a text literal, an unknown `NAME` is an error.
            s = Regex.Replace(s, "\"([^\"`]*)\"", "`$1`");
            return Unmask(s, aLits);
        }

        // ---- masking -------------------------------------------------------------------------

        /// <summary>Replaces each string literal ('..' or N'..') with \u0001n\u0002 and drops comments.</summary>
        public static string Mask(string s, out List<string> aLits)
        {
            aLits = new List<string>();
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\'' && (i == 0 || !IsWord(s[i - 1]))))
                {
                    if (c != '\'') i++;
                    int j = i + 1;
                    while (j < s.Length && (s[j] != '\'' || (j + 1 < s.Length && s[j + 1] == '\''))) j += s[j] == '\'' ? 2 : 1;
                    aLits.Add(s.Substring(i, Math.Min(j + 1, s.Length) - i));
                    sb.Append('\u0001').Append(aLits.Count - 1).Append('\u0002');
                    i = j;
                }
                else if (c == '-' && i + 1 < s.Length && s[i + 1] == '-')
                {
                    while (i < s.Length && s[i] != '\n') i++;
                    sb.Append('\n');
                }
                else if (c == '/' && i + 1 < s.Length && s[i + 1] == '*')
                {
                    int j = s.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    i = j < 0 ? s.Length : j + 1;
                    sb.Append(' ');
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public static string Unmask(string s, List<string> aLits)
        {
            return Regex.Replace(s, "\u0001(\\d+)\u0002", m => aLits[int.Parse(m.Groups[1].Value)]);
        }

        static bool IsWord(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$'; }

        static readonly string[] DateFormats =
        {
            "d-MMM-yyyy", "d-MMM-yyyy h:mm tt", "d-MMM-yyyy hh:mm tt", "d-MMM-yyyy HH:mm", "d-MMM-yyyy HH:mm:ss", "d MMM yyyy", "d MMM yyyy HH:mm:ss",
            "yyyy/M/d", "yyyy/M/d HH:mm", "yyyy/M/d HH:mm:ss", "M/d/yyyy", "M/d/yyyy h:mm:ss tt", "M/d/yyyy HH:mm:ss", "MMM d yyyy h:mmtt", "yyyy-MM-dd HH:mm:ss:fff",
            "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-dd HH:mm:ss.fff", "yyyy-MM-dd HH:mm", "d-MMM-yyyy HH:mm tt"
        };

        /// <summary>
        /// A literal that SQL Server reads as a date in another form ('14-Dec-2026 10:00 AM', '2026/12/14',
        /// '12/14/2026', '1900-01-01 00:00:00:000') becomes 'yyyy-MM-dd HH:mm:ss', the form the dates are
        /// kept in, so that dates compare and sort.
        /// </summary>
        public static string DateLiteral(string sLit)
        {
            string sIn = sLit.Substring(1, sLit.Length - 2).Trim();
            DateTime d;
            if (Regex.IsMatch(sIn, @"^\d\d:\d\d:\d\d$")) return "'1900-01-01 " + sIn + "'"; // a time alone is that time on SQL Server's base date
            if (sIn.Length < 8 || !char.IsDigit(sIn[0]) && !char.IsLetter(sIn[0])) return sLit;
            if (!DateTime.TryParseExact(sIn, DateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out d)) return sLit;
            return "'" + d.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        }

        // ---- small helpers on masked text ----------------------------------------------------

        /// <summary>Index of the ')' that closes the '(' at iOpen, or -1.</summary>
        static int Close(string s, int iOpen)
        {
            int d = 0;
            for (int i = iOpen; i < s.Length; i++)
            {
                if (s[i] == '(') d++;
                else if (s[i] == ')' && --d == 0) return i;
            }
            return -1;
        }

        /// <summary>Splits at the commas outside parentheses.</summary>
        static List<string> Args(string s)
        {
            var a = new List<string>();
            int d = 0, iStart = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') d++;
                else if (s[i] == ')') d--;
                else if (s[i] == ',' && d == 0) { a.Add(s.Substring(iStart, i - iStart)); iStart = i + 1; }
            }
            a.Add(s.Substring(iStart));
            return a;
        }

        /// <summary>Index of a keyword (whole word) outside parentheses, from iFrom, or -1.</summary>
        static int FindTop(string s, string sWord, int iFrom = 0)
        {
            int d = 0;
            for (int i = iFrom; i < s.Length; i++)
            {
                if (s[i] == '(') d++;
                else if (s[i] == ')') d--;
                else if (d == 0 && string.Compare(s, i, sWord, 0, sWord.Length, StringComparison.OrdinalIgnoreCase) == 0
                    && (i == 0 || !IsWord(s[i - 1])) && (i + sWord.Length >= s.Length || !IsWord(s[i + sWord.Length]))) return i;
            }
            return -1;
        }

        /// <summary>Rewrites every call NAME(args): fn gets the arguments (already rewritten) and returns the new text.</summary>
        static string Calls(string s, string sName, Func<List<string>, string> fn)
        {
            var re = new Regex(@"(?<![\w.@#])" + sName + @"\s*\(", IgnoreCase);
            int iPos = 0;
            Match m;
            while ((m = re.Match(s, iPos)).Success)
            {
                int iOpen = m.Index + m.Length - 1, iClose = Close(s, iOpen);
                if (iClose < 0) break;
                var aArgs = Args(s.Substring(iOpen + 1, iClose - iOpen - 1)).Select(a => Calls(a, sName, fn)).ToList();
                string sNew = fn(aArgs);
                s = s.Substring(0, m.Index) + sNew + s.Substring(iClose + 1);
                iPos = m.Index + Math.Max(1, sNew.Length - 1);
                if (iPos > s.Length) break;
            }
            return s;
        }

        // ---- passes --------------------------------------------------------------------------

        /// <summary>dbo. prefixes, [names], WITH (NOLOCK) hints.</summary>
        public static string Names(string s)
        {
            s = Regex.Replace(s, @"\bdbo\s*\.\s*", "", IgnoreCase);
            s = Regex.Replace(s, @"\bWITH\s*\(\s*NOLOCK\s*\)|\(\s*NOLOCK\s*\)", " ", IgnoreCase);
            s = Regex.Replace(s, @"(?<![\w\u0002])#(\w+)", "tmp_$1");
            // A number glued to a keyword (FOLDER_ID=5AND ...): SQL Server reads it, SQLite does not.
            s = Regex.Replace(s, @"(?<![\w.\u0001])(\d+)(?=(AND|OR|ORDER|GROUP|UNION|WHERE|THEN|ELSE|END)\b)", "$1 ", IgnoreCase);
            return Regex.Replace(s, @"\[([^\]\u0001]*)\]", "\"$1\"");
        }

        /// <summary>
        /// Statement forms: SELECT ... INTO #t FROM (a temp table, made as CREATE TEMP TABLE ... AS),
        /// CREATE TABLE #t, DROP TABLE #t, DELETE without FROM.
        /// </summary>
        public static string Statements(string s)
        {
            var m = Regex.Match(s, @"\bINTO\s+(tmp_\w+)\s+(?=FROM\b)", IgnoreCase);
            if (m.Success && Regex.IsMatch(s, @"^\s*(WITH|SELECT)\b", IgnoreCase))
                s = "CREATE TEMP TABLE " + m.Groups[1].Value + " AS " + s.Remove(m.Index, m.Length);
            s = Regex.Replace(s, @"^\s*CREATE\s+TABLE\s+(tmp_\w+)", "CREATE TEMP TABLE $1", IgnoreCase);
            s = Regex.Replace(s, @"^\s*DROP\s+TABLE\s+(tmp_\w+)", "DROP TABLE IF EXISTS $1", IgnoreCase);
            return Regex.Replace(s, @"\bDELETE\s+(?!FROM\b)(\w+)\s+(?=WHERE\b|$)", "DELETE FROM $1 ", IgnoreCase);
        }

        /// <summary>
        /// ORDER BY NAME at the end of a SELECT, where the select list has X.NAME: SQL Server takes the
        /// output column, SQLite finds NAME ambiguous; it becomes X.NAME.
        /// </summary>
        public static string OrderBy(string s)
        {
            int iOrder = -1, i;
            while ((i = FindTop(s, "ORDER", iOrder + 1)) >= 0) iOrder = i;
            int iFrom = FindTop(s, "FROM");
            if (iOrder < 0 || iFrom < 0 || iFrom > iOrder) return s;
            var aList = Args(Regex.Replace(s.Substring(0, iFrom), @"^\s*SELECT\s+(DISTINCT\s+)?", "", IgnoreCase)).Select(a => a.Trim()).ToList();
            string sTail = Regex.Replace(s.Substring(iOrder), @"(?<=\bBY\s+|,\s*)(\w+)(?=\s*(,|ASC\b|DESC\b|LIMIT\b|$))", mm =>
            {
                if (aList.Any(a => Regex.IsMatch(a, @"(^|\s)AS\s+" + mm.Value + "$|^" + mm.Value + "$", IgnoreCase))) return mm.Value;
                string sQual = aList.FirstOrDefault(a => Regex.IsMatch(a, @"^\w+\s*\.\s*" + mm.Value + "$", IgnoreCase));
                return sQual ?? mm.Value;
            }, IgnoreCase);
            return s.Substring(0, iOrder) + sTail;
        }

        /// <summary>
        /// OUTER/CROSS APPLY (SELECT [TOP n] cols FROM ...) X: the clause goes, and each X.col becomes a
        /// correlated scalar subquery (SELECT col FROM ... LIMIT 1).
        /// </summary>
        public static string Apply(string s)
        {
            var re = new Regex(@"\b(OUTER|CROSS)\s+APPLY\s*\(", IgnoreCase);
            Match m;
            while ((m = re.Match(s)).Success)
            {
                int iOpen = m.Index + m.Length - 1, iClose = Close(s, iOpen);
                if (iClose < 0) break;
                string sInner = s.Substring(iOpen + 1, iClose - iOpen - 1).Trim();
                var mAlias = new Regex(@"\G\s*(?:AS\s+)?(\w+)", IgnoreCase).Match(s, iClose + 1);
                string sAlias = mAlias.Groups[1].Value;
                s = s.Substring(0, m.Index) + " " + s.Substring(mAlias.Index + mAlias.Length);
                sInner = Regex.Replace(sInner, @"^SELECT\s+(TOP\s*\(?\s*\d+\s*\)?\s+)?", "", IgnoreCase);
                int iFrom = FindTop(sInner, "FROM");
                string sRest = iFrom < 0 ? "" : " " + sInner.Substring(iFrom);
                foreach (string sCol in Args(iFrom < 0 ? sInner : sInner.Substring(0, iFrom)))
                {
                    var mc = Regex.Match(sCol.Trim(), @"^(.*?)(?:\s+AS\s+|\s+)(\w+|""[^""]+"")$", IgnoreCase | RegexOptions.Singleline);
                    string sExpr = mc.Success ? mc.Groups[1].Value : sCol.Trim();
                    string sName = mc.Success ? mc.Groups[2].Value.Trim('"') : Regex.Match(sCol, @"(\w+)\s*$").Groups[1].Value;
                    if (sName.Length == 0 || sAlias.Length == 0) continue;
                    string sSub = "(SELECT " + sExpr.Replace("$", "$$") + sRest.Replace("$", "$$") + " LIMIT 1)", sRef = sAlias + @"\s*\.\s*(""?)" + sName + @"\1(?!\w)";
                    // a select-list item keeps its name
                    s = Regex.Replace(s, @"(?<=(?:\bSELECT|,)\s*)" + sRef + @"(?=\s*(?:,|\bFROM\b))", sSub + " AS " + sName, IgnoreCase);
                    s = Regex.Replace(s, @"(?<![\w.])" + sRef, sSub, IgnoreCase);
                }
            }
            return s;
        }

        /// <summary>UNION (SELECT ...): SQLite takes no parentheses around a compound's part.</summary>
        public static string Unions(string s)
        {
            var re = new Regex(@"\b(UNION(?:\s+ALL)?|EXCEPT|INTERSECT)\s*\((?=\s*SELECT\b)", IgnoreCase);
            Match m;
            while ((m = re.Match(s)).Success)
            {
                int iOpen = m.Index + m.Length - 1, iClose = Close(s, iOpen);
                if (iClose < 0) break;
                s = s.Substring(0, iOpen) + " " + s.Substring(iOpen + 1, iClose - iOpen - 1) + " " + s.Substring(iClose + 1);
            }
            return s;
        }

        /// <summary>(SELECT expr FROM ... FOR XML PATH('')) becomes (SELECT group_concat(v,'') FROM (SELECT expr AS v FROM ...)).</summary>
        public static string ForXmlPath(string s)
        {
            var re = new Regex(@"\bFOR\s+XML\s+PATH\s*\(\s*\u0001\d+\u0002\s*\)\s*\)", IgnoreCase);
            Match m;
            while ((m = re.Match(s)).Success)
            {
                int iClose = m.Index + m.Length - 1, iOpen = -1, d = 0;
                for (int i = iClose; i >= 0; i--)
                {
                    if (s[i] == ')') d++;
                    else if (s[i] == '(' && --d == 0) { iOpen = i; break; }
                }
                if (iOpen < 0) break;
                string sInner = s.Substring(iOpen + 1, m.Index - iOpen - 1);
                var mSel = Regex.Match(sInner, @"^\s*SELECT\s+(DISTINCT\s+)?", IgnoreCase);
                int iFrom = FindTop(sInner, "FROM");
                string sExpr = iFrom < 0 ? sInner.Substring(mSel.Length) : sInner.Substring(mSel.Length, iFrom - mSel.Length);
                string sRest = iFrom < 0 ? "" : sInner.Substring(iFrom);
                // group_concat joins the values exactly as they are. SQL Server's FOR XML PATH('')
                // escapes characters such as & and < as XML entities.
                s = s.Substring(0, iOpen) + "(SELECT group_concat(v,'') FROM (SELECT " + mSel.Groups[1].Value + "(" + sExpr.Trim() + ") AS v " + sRest + "))" + s.Substring(iClose + 1);
            }
            return s;
        }

        static readonly Dictionary<string, string> DateStyles = new Dictionary<string, string>
        {
            { "1", "%m/%d/%y" }, { "101", "%m/%d/%Y" }, { "3", "%d/%m/%y" }, { "103", "%d/%m/%Y" }, { "4", "%d.%m.%y" }, { "104", "%d.%m.%Y" },
            { "5", "%d-%m-%y" }, { "105", "%d-%m-%Y" }, { "10", "%m-%d-%y" }, { "110", "%m-%d-%Y" }, { "11", "%y/%m/%d" }, { "111", "%Y/%m/%d" },
            { "12", "%y%m%d" }, { "112", "%Y%m%d" }, { "8", "%H:%M:%S" }, { "108", "%H:%M:%S" }, { "20", "%Y-%m-%d %H:%M:%S" },
            { "120", "%Y-%m-%d %H:%M:%S" }, { "21", "%Y-%m-%d %H:%M:%f" }, { "121", "%Y-%m-%d %H:%M:%f" }, { "23", "%Y-%m-%d" }, { "126", "%Y-%m-%dT%H:%M:%f" }
        };

        static string TypeName(string sType) { return Regex.Replace(sType.Trim().ToUpperInvariant(), @"\s*\(.*$", ""); }

        /// <summary>Conversion of x to a SQL Server type (CAST/CONVERT), with an optional CONVERT style.</summary>
        static string Convert(string sType, string x, string sStyle)
        {
            // TypeName drops the length from a type, so CAST(x AS VARCHAR(3)) keeps all of x here,
            // while SQL Server cuts it to three characters.
            string t = TypeName(sType);
            sStyle = (sStyle ?? "").Trim();
            switch (t)
            {
                case "VARCHAR": case "NVARCHAR": case "CHAR": case "NCHAR": case "TEXT": case "NTEXT":
                    if (sStyle == "106" || sStyle == "6" || sStyle == "107" || sStyle == "7")
                    {
                        string sMon = "substr('JanFebMarAprMayJunJulAugSepOctNovDec',strftime('%m'," + x + ")*3-2,3)";
                        return sStyle.EndsWith("6")
                            ? "(strftime('%d'," + x + ")||' '||" + sMon + "||' '||strftime('" + (sStyle == "6" ? "%y" : "%Y") + "'," + x + "))"
                            : "(" + sMon + "||' '||strftime('%d'," + x + ")||', '||strftime('" + (sStyle == "7" ? "%y" : "%Y") + "'," + x + "))";
                    }
                    if (DateStyles.ContainsKey(sStyle)) return "strftime('" + DateStyles[sStyle] + "'," + x + ")";
                    // With no style, a date comes out in its stored 'yyyy-MM-dd HH:mm:ss' text.
                    // SQL Server's default style 0 gives a form such as 'Dec 14 2026 10:00AM'
                    // instead.
                    return "CAST(" + x + " AS TEXT)";
                case "INT": case "BIGINT": case "SMALLINT": case "TINYINT": case "BIT": case "INTEGER":
                    // BIT goes to INTEGER unchanged, so CAST(5 AS BIT) gives 5 here, where SQL
                    // Server gives 1.
                    return "CAST(" + x + " AS INTEGER)";
                case "DECIMAL": case "NUMERIC": case "FLOAT": case "REAL": case "MONEY":
                    // DECIMAL, NUMERIC and MONEY become floating-point REAL with no scale.
                    // CAST(2.567 AS DECIMAL(10,2)) stays 2.567 here, where SQL Server rounds it to
                    // 2.57.
                    return "CAST(" + x + " AS REAL)";
                case "DATETIME": case "SMALLDATETIME": case "DATETIME2": case "DATE":
                    string sFn = t == "DATE" ? "date" : "datetime";
                    // CONVERT(DATETIME, CONVERT(VARCHAR, d, <date-only style>)) drops the time of day.
                    var mIn = Regex.Match(x, @"^\s*strftime\('%[dmyY][^H']*',(.*)\)\s*$", RegexOptions.Singleline);
                    if (mIn.Success) return "datetime(date(" + mIn.Groups[1].Value + "))";
                    if (Regex.IsMatch(x, @"^\s*\(strftime\('%d',")) return "datetime(date(" + Regex.Match(x, @"^\s*\(strftime\('%d',(.*?)\)\|\|").Groups[1].Value + "))";
                    if (sStyle == "103" || sStyle == "105" || sStyle == "104")
                        return sFn + "(substr(" + x + ",7,4)||'-'||substr(" + x + ",4,2)||'-'||substr(" + x + ",1,2))";
                    if (sStyle == "101" || sStyle == "110")
                        return sFn + "(substr(" + x + ",7,4)||'-'||substr(" + x + ",1,2)||'-'||substr(" + x + ",4,2))";
                    return sFn + "(replace(" + x + ",'/','-'))";
                default:
                    return "CAST(" + x + " AS " + sType + ")";
            }
        }

        static string DatePart(string sPart)
        {
            switch (sPart.Trim().ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "years";
                case "month": case "mm": case "m": return "months";
                case "hour": case "hh": return "hours";
                case "minute": case "mi": case "n": return "minutes";
                case "second": case "ss": case "s": return "seconds";
                case "week": case "wk": case "ww": return "weeks";
                // Any other part, such as quarter, dayofyear, weekday or millisecond, falls to
                // days here, whereas SQL Server treats each of these as its own unit.
                default: return "days";
            }
        }

        /// <summary>The SQL Server functions that SQLite lacks or names otherwise.</summary>
        public static string Functions(string s)
        {
            s = Regex.Replace(s, @"\bGETDATE\s*\(\s*\)", "datetime('now','localtime')", IgnoreCase);
            s = Regex.Replace(s, @"\bGETUTCDATE\s*\(\s*\)", "datetime('now')", IgnoreCase);
            s = Regex.Replace(s, @"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY\b", "last_insert_rowid()", IgnoreCase);
            s = Regex.Replace(s, @"(?<![\w.])ISNULL\s*\(", "ifnull(", IgnoreCase);
            s = Regex.Replace(s, @"(?<![\w.])SUBSTRING\s*\(", "substr(", IgnoreCase);
            s = Calls(s, "LEN", a => "length(rtrim(" + a[0] + "))");
            s = Calls(s, "CHARINDEX", a => a.Count < 3 ? "instr(" + a[1] + "," + a[0] + ")"
                : "(CASE WHEN instr(substr(" + a[1] + "," + a[2] + ")," + a[0] + ")>0 THEN instr(substr(" + a[1] + "," + a[2] + ")," + a[0] + ")+(" + a[2] + ")-1 ELSE 0 END)");
            s = Calls(s, "LEFT", a => "substr(" + a[0] + ",1," + a[1] + ")");
            s = Calls(s, "RIGHT", a => "substr(" + a[0] + ",-(" + a[1] + "))");
            // SQL Server gives NULL when the start is zero, negative or past the end of the
            // string. This rewrite has no such check and always splices.
            s = Calls(s, "STUFF", a => "(substr(" + a[0] + ",1,(" + a[1] + ")-1)||" + a[3] + "||substr(" + a[0] + ",(" + a[1] + ")+(" + a[2] + ")))");
            s = Calls(s, "CONVERT", a => Convert(a[0], a[1], a.Count > 2 ? a[2] : null));
            s = Calls(s, "CAST", a =>
            {
                var m = Regex.Match(a[0], @"^(.*)\s+AS\s+([\w\s(),]+)$", IgnoreCase | RegexOptions.Singleline);
                return m.Success ? Convert(m.Groups[2].Value, m.Groups[1].Value, null) : "CAST(" + a[0] + ")";
            });
            // SQLite lets an overflowing day roll forward. Adding one month to the 31st of a month
            // that is followed by a 30-day month lands in the month after, where SQL Server clamps
            // to the last day of the target month.
            s = Calls(s, "DATEADD", a => "datetime(" + a[2] + ",(" + a[1] + ")||' " + DatePart(a[0]) + "')");
            s = Calls(s, "DATEDIFF", a =>
            {
                string u = DatePart(a[0]);
                if (u == "years") return "(CAST(strftime('%Y'," + a[2] + ") AS INTEGER)-CAST(strftime('%Y'," + a[1] + ") AS INTEGER))";
                if (u == "months") return "((CAST(strftime('%Y'," + a[2] + ") AS INTEGER)-CAST(strftime('%Y'," + a[1] + ") AS INTEGER))*12+CAST(strftime('%m'," + a[2] + ") AS INTEGER)-CAST(strftime('%m'," + a[1] + ") AS INTEGER))";
                // Weeks are whole days divided by 7 and truncated, while SQL Server counts the
                // Sunday boundaries crossed. A span from Saturday to Sunday gives 0 here and 1
                // there.
                if (u == "days" || u == "weeks") return "CAST((julianday(date(" + a[2] + "))-julianday(date(" + a[1] + ")))" + (u == "weeks" ? "/7" : "") + " AS INTEGER)";
                string f = u == "hours" ? "24" : u == "minutes" ? "1440" : "86400";
                // Hours, minutes and seconds come from the rounded elapsed time, while SQL Server
                // counts the boundaries crossed. From 10:59 to 11:01 gives 0 hours here (2/60
                // rounds to 0) and 1 on SQL Server.
                return "CAST(round((julianday(" + a[2] + ")-julianday(" + a[1] + "))*" + f + ") AS INTEGER)";
            });
            return s;
        }

        /// <summary>SELECT [DISTINCT] TOP n ... becomes SELECT [DISTINCT] ... LIMIT n at the end of that SELECT.</summary>
        public static string Top(string s)
        {
            var re = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*(\(\s*)?(\d+)(\s*\))?(\s+PERCENT)?\s", IgnoreCase);
            Match m;
            while ((m = re.Match(s)).Success)
            {
                int d = 0, iEnd = s.Length;
                for (int i = m.Index + m.Length; i < s.Length; i++)
                {
                    if (s[i] == '(') d++;
                    else if (s[i] == ')' && --d < 0) { iEnd = i; break; }
                    else if (s[i] == ';' && d == 0) { iEnd = i; break; }
                }
                // The PERCENT group is matched but not used, so TOP 10 PERCENT becomes LIMIT 10
                // rows, where SQL Server returns ten percent of the rows.
                s = s.Substring(0, m.Index) + "SELECT" + m.Groups[1].Value + " " + s.Substring(m.Index + m.Length, iEnd - m.Index - m.Length).TrimEnd()
                    + " LIMIT " + m.Groups[3].Value + " " + s.Substring(iEnd);
            }
            return s;
        }

        // ---- '+' between strings ---------------------------------------------------------------

        static readonly Regex StringFn = new Regex(@"^(substr|replace|upper|lower|ltrim|rtrim|trim|strftime|group_concat|char|nchar|printf|format|date|datetime|time)\s*\(", IgnoreCase);

        /// <summary>Whether an operand gives a string: a literal, a TEXT column, a string function, a CAST to TEXT, ...</summary>
        static bool IsString(string sOp, List<string> aLits)
        {
            sOp = sOp.Trim();
            if (sOp.Length == 0) return false;
            if (Regex.IsMatch(sOp, "^\u0001\\d+\u0002$") || sOp.StartsWith("'")) return true;
            if (StringFn.IsMatch(sOp) || Regex.IsMatch(sOp, @"^CAST\s*\(.*\s+AS\s+TEXT\s*\)$", IgnoreCase | RegexOptions.Singleline)) return true;
            if (Regex.IsMatch(sOp, @"^(ifnull|coalesce)\s*\(", IgnoreCase))
            {
                int i = sOp.IndexOf('(');
                return Args(sOp.Substring(i + 1, sOp.Length - i - 2)).Any(a => IsString(a, aLits));
            }
            if (sOp.StartsWith("("))
            {
                string sIn = sOp.Substring(1, sOp.Length - 2).Trim();
                if (Regex.IsMatch(sIn, @"^SELECT\s", IgnoreCase))
                {
                    int iFrom = FindTop(sIn, "FROM");
                    string sList = Regex.Replace(iFrom < 0 ? sIn : sIn.Substring(0, iFrom), @"^SELECT\s+(DISTINCT\s+)?", "", IgnoreCase);
                    sList = Regex.Replace(sList.Trim(), @"\s+(AS\s+)?\w+$", "", IgnoreCase);
                    return IsString(sList, aLits) || sList.Contains("||");
                }
                return sIn.Contains("||") || IsString(sIn, aLits);
            }
            if (Regex.IsMatch(sOp, @"^CASE\b", IgnoreCase))
                return Regex.IsMatch(sOp, "\\b(THEN|ELSE)\\s+\u0001\\d+\u0002", IgnoreCase);
            var mCol = Regex.Match(sOp, @"^(?:\w+\s*\.\s*)?""?(\w+)""?$");
            return mCol.Success && !Regex.IsMatch(sOp, @"^\d") && IsTextColumn(mCol.Groups[1].Value);
        }

        static bool IsNumber(string sOp) { return Regex.IsMatch(sOp.Trim(), @"^-?\d+(\.\d+)?$"); }

        /// <summary>End (exclusive) of the operand that starts at i.</summary>
        static int OperandEnd(string s, int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
            if (i < s.Length && (s[i] == '-' || s[i] == '+')) i++;
            var mCase = new Regex(@"\GCASE\b", IgnoreCase).Match(s, i);
            if (mCase.Success)
            {
                int d = 0;
                foreach (Match w in new Regex(@"\b(CASE|END)\b", IgnoreCase).Matches(s, i))
                {
                    d += w.Value.ToUpperInvariant() == "CASE" ? 1 : -1;
                    if (d == 0) return w.Index + 3;
                }
                return s.Length;
            }
            if (i < s.Length && s[i] == '(') { int c = Close(s, i); return c < 0 ? s.Length : c + 1; }
            var m = new Regex(@"\G(\u0001\d+\u0002|[\w@#$]+(\s*\.\s*(""[^""]*""|[\w]+))*|""[^""]*"")").Match(s, i);
            if (!m.Success) return i;
            int e = m.Index + m.Length, j = e;
            while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
            if (j < s.Length && s[j] == '(' && Regex.IsMatch(m.Value, @"^[A-Za-z_]\w*$")) { int c = Close(s, j); return c < 0 ? s.Length : c + 1; }
            return e;
        }

        /// <summary>Start of the operand that ends at i (exclusive).</summary>
        static int OperandStart(string s, int i)
        {
            while (i > 0 && char.IsWhiteSpace(s[i - 1])) i--;
            if (i == 0) return 0;
            if (s[i - 1] == ')')
            {
                int d = 0, j = i - 1;
                for (; j >= 0; j--)
                {
                    if (s[j] == ')') d++;
                    else if (s[j] == '(' && --d == 0) break;
                }
                int k = j;
                while (k > 0 && char.IsWhiteSpace(s[k - 1])) k--;
                int w = k;
                while (w > 0 && (IsWord(s[w - 1]) || s[w - 1] == '.')) w--;
                if (w < k && !Regex.IsMatch(s.Substring(w, k - w), @"^(AND|OR|NOT|IN|EXISTS|THEN|ELSE|WHEN|SELECT|WHERE|ON|AS|CASE|=)$", IgnoreCase)) return w;
                return j;
            }
            if (i >= 3 && Regex.IsMatch(s.Substring(i - 3, 3), "END", IgnoreCase) && (i - 3 == 0 || !IsWord(s[i - 4])))
            {
                var ms = new Regex(@"\b(CASE|END)\b", IgnoreCase).Matches(s.Substring(0, i));
                int d = 0;
                for (int k = ms.Count - 1; k >= 0; k--)
                {
                    d += ms[k].Value.ToUpperInvariant() == "END" ? 1 : -1;
                    if (d == 0) return ms[k].Index;
                }
                return 0;
            }
            int p = i;
            while (p > 0 && (IsWord(s[p - 1]) || s[p - 1] == '.' || s[p - 1] == '"' || s[p - 1] == '\u0001' || s[p - 1] == '\u0002')) p--;
            return p;
        }

        /// <summary>'+' with a string operand becomes '||' (and so does the rest of that chain).</summary>
        public static string Concat(string s, List<string> aLits)
        {
            int iChainEnd = -1;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '+') continue;
                int iPrev = i - 1;
                while (iPrev >= 0 && char.IsWhiteSpace(s[iPrev])) iPrev--;
                if (iPrev < 0 || "(,=<>+-*/".IndexOf(s[iPrev]) >= 0 || Regex.IsMatch(s.Substring(0, iPrev + 1), @"\b(SELECT|THEN|ELSE|WHEN|AND|OR|WHERE)$", IgnoreCase)) continue;
                if (iPrev > 0 && char.IsDigit(s[iPrev]) && (s[iPrev - 1] == 'e' || s[iPrev - 1] == 'E')) continue;
                int iStart = OperandStart(s, i), iEnd = OperandEnd(s, i + 1);
                string sLeft = s.Substring(iStart, i - iStart), sRight = s.Substring(i + 1, iEnd - i - 1);
                // a TEXT column plus a number adds on SQL Server (the text is converted to a number)
                bool bStr = iPrev + 1 == iChainEnd || (IsString(sLeft, aLits) && !IsNumber(sRight)) || (IsString(sRight, aLits) && !IsNumber(sLeft));
                if (!bStr) continue;
                s = s.Substring(0, i) + "||" + s.Substring(i + 1);
                iChainEnd = iEnd + 1;
                i++;
            }
            return s;
        }

        // ---- batches -------------------------------------------------------------------------

        /// <summary>One statement of a batch: plain SQL, or IF cond Then [ELSE Else].</summary>
        public sealed class Stmt
        {
            public string Sql;             // plain statement (T-SQL, unmasked)
            public string Condition;       // IF condition (T-SQL), when this is an IF
            public List<Stmt> Then, Else;
        }

        static readonly Regex Token = new Regex("\u0001\\d+\u0002|\"[^\"]*\"|[\\w@#$]+|\\S", RegexOptions.Compiled);
        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "SELECT", "INSERT", "UPDATE", "DELETE", "IF", "ELSE", "BEGIN", "END", "EXEC", "EXECUTE", "DECLARE", "SET", "WITH", "CREATE", "DROP", "TRUNCATE", "PRINT", "RETURN", "COMMIT", "ROLLBACK", ";" };

        /// <summary>Splits a T-SQL batch into its statements, with IF/ELSE and BEGIN...END blocks as a tree.</summary>
        public static List<Stmt> Split(string sBatch)
        {
            List<string> aLits;
            string s = Names(Mask(sBatch, out aLits));
            // pieces: each is (starter keyword, masked text)
            var aPieces = new List<KeyValuePair<string, string>>();
            int d = 0, iCase = 0, iStart = -1;
            string sCur = null, sPrev = "";
            bool bNeedQuery = false;
            foreach (Match t in Token.Matches(s))
            {
                string w = t.Value.ToUpperInvariant();
                if (w == "(") d++;
                else if (w == ")") d--;
                else if (w == "CASE") iCase++;
                bool bNew = false;
                if (d == 0 && Starters.Contains(w) && !((w == "END" || w == "ELSE") && iCase > 0))
                {
                    bNew = true;
                    if ((w == "SELECT" || w == "INSERT" || w == "UPDATE" || w == "DELETE") && bNeedQuery) { bNew = false; bNeedQuery = false; }
                    else if (w == "SELECT" && (sPrev == "UNION" || sPrev == "ALL" || sPrev == "EXCEPT" || sPrev == "INTERSECT")) bNew = false;
                    else if (w == "SET" && sCur == "UPDATE") bNew = false;
                    else if (sCur == "IF" && w == "SELECT" && (sPrev == "EXISTS" || sPrev == "(")) bNew = false;
                    else if ((sCur == "BEGIN" || sCur == "COMMIT" || sCur == "ROLLBACK") && (w == "TRAN" || w == "TRANSACTION")) bNew = false;
                }
                if (w == "END" && iCase > 0 && !bNew) iCase--;
                if (bNew)
                {
                    if (sCur != null) aPieces.Add(new KeyValuePair<string, string>(sCur, s.Substring(iStart, t.Index - iStart)));
                    sCur = w; iStart = t.Index;
                    bNeedQuery = w == "INSERT" || w == "WITH";
                }
                else if (sCur == "INSERT" && (w == "VALUES" || w == "SELECT")) bNeedQuery = false;
                else if (sCur == null) { sCur = w; iStart = t.Index; }
                sPrev = w;
            }
            if (sCur != null) aPieces.Add(new KeyValuePair<string, string>(sCur, s.Substring(iStart)));
            int iPos = 0;
            var aOut = new List<Stmt>();
            while (iPos < aPieces.Count) { var st = Parse(aPieces, ref iPos, aLits); if (st != null) aOut.Add(st); }
            return aOut;
        }

        static Stmt Parse(List<KeyValuePair<string, string>> a, ref int i, List<string> aLits)
        {
            var p = a[i++];
            switch (p.Key)
            {
                // COMMIT, ROLLBACK, PRINT and RETURN yield no statement. A ROLLBACK therefore
                // undoes nothing, and statements after RETURN are still returned by Split, unlike
                // SQL Server, where RETURN leaves the batch.
                case ";": case "END": case "ELSE": case "COMMIT": case "ROLLBACK": case "PRINT": case "RETURN":
                    return null;
                case "BEGIN":
                    // BEGIN TRAN yields no statement, so the batch runs without the transaction
                    // SQL Server would open.
                    if (Regex.IsMatch(p.Value, @"^BEGIN\s+TRAN", IgnoreCase)) return null;
                    var aBlock = new List<Stmt>();
                    while (i < a.Count && a[i].Key != "END") { var st = Parse(a, ref i, aLits); if (st != null) aBlock.Add(st); }
                    i++;
                    return new Stmt { Then = aBlock };
                case "IF":
                    var oIf = new Stmt { Condition = Unmask(p.Value.Substring(2).Trim(), aLits), Then = new List<Stmt>(), Else = new List<Stmt>() };
                    while (i < a.Count && a[i].Key == ";") i++;
                    if (i < a.Count) { var st = Parse(a, ref i, aLits); if (st != null) oIf.Then.Add(st); }
                    while (i < a.Count && a[i].Key == ";") i++;
                    if (i < a.Count && a[i].Key == "ELSE")
                    {
                        string sAfter = a[i].Value.Substring(4).Trim();
                        if (sAfter.Length > 0) oIf.Else.Add(new Stmt { Sql = Unmask(sAfter, aLits) });
                        else { i++; if (i < a.Count) { var st = Parse(a, ref i, aLits); if (st != null) oIf.Else.Add(st); } }
                        if (sAfter.Length > 0) i++;
                    }
                    return oIf;
                default:
                    string sSql = p.Value.Trim().TrimEnd(';').Trim();
                    return sSql.Length == 0 ? null : new Stmt { Sql = Unmask(sSql, aLits) };
            }
        }
    }
}
