using System;

namespace Shared
{
    /// <summary>
    /// The session and the services that the program and its modules share.
    /// </summary>
    public partial class Tools
    {
        /// <summary>
        /// Makes a value safe to put between quotes in the program's SQL: each single quote is doubled.
        /// </summary>
        public string CompileSQL(string sValue)
        {
            if (sValue == null)
                return string.Empty;
            return sValue.Replace("'", "''");
        }
    }
}
