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
            Assert.Equal("O''Brien", oTools.CompileSQL("O'Brien"));
            Assert.Equal(string.Empty, oTools.CompileSQL(null));
        }
    }
}
