/*
 * Checks that CSVParser.FormatCSV splits comma-separated text into semicolon-joined fields,
 * keeping a quoted field's comma inside it.
 */
using Xunit;

public class CSVParserTests
{
    [Fact]
    public void QuotedFieldKeepsItsCommasAndOtherCommasBreakFields()
    {
        string[] fields = CSVParser.FormatCSV("3,\"Hello, world\",Hallo").Split(';');

        Assert.Equal(new[] { "3", "\"Hello, world", "Hallo" }, fields);
        Assert.Equal(new[] { "1", "a", "b" }, CSVParser.FormatCSV("1,a,b").Split(';'));
    }
}
