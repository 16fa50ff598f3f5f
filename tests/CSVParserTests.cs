/*
 * Checks CSVParser through a subclass that records every row handed to Parse and exposes the
 * stored header. The tests cover four paths: loading a table file, splitting one line, splitting a
 * whole text with CR line ends and quoted commas, and printing a grid. The grid test swaps
 * Console.Out for a StringWriter and restores it in finally, so later tests still write to the
 * real console.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

public class CSVParserTests
{
    class TableReader : CSVParser
    {
        public readonly List<string[]> Rows = new List<string[]>();

        public string[] Header
        {
            get { return _Header; }
        }

        /// <summary>
        /// The parser calls this once per data row, so the list keeps the rows in the order they
        /// were parsed.
        /// </summary>
        public override void Parse(string[] inputData)
        {
            Rows.Add(inputData);
        }
    }

    [Fact]
    public void LoadFileKeepsHeaderAndParsesEachRowInOrder()
    {
        var reader = new TableReader();
        reader.LoadFile("TestTable");

        Assert.Equal(new[] { "id", "name", "legs" }, reader.Header);
        Assert.Equal(new[] { new[] { "1", "fox", "4" }, new[] { "2", "crane", "2" } }, reader.Rows);
    }

    [Fact]
    public void SplitCsvLineKeepsEmptyFields()
    {
        var reader = new TableReader();

        Assert.Equal(new[] { "a", "", "c" }, reader.SplitCsvLine("a,,c"));
        Assert.Equal(new[] { "", "x" }, reader.SplitCsvLine(",x"));
    }

    [Fact]
    public void RowsReachParseWithoutCarriageReturnAndWithQuotedCommasKept()
    {
        var reader = new TableReader();
        reader.SplitCsvGrid("id,name\r\n1,fox\r\n");

        Assert.Equal(new[] { "id", "name" }, reader.Header);
        Assert.Equal(new[] { new[] { "1", "fox" } }, reader.Rows);

        // The same reader is reused, so these rows are appended: index 1 is the row whose quoted
        // "fox, red" stays one cell, and index 2 comes from "3,", which is expected as a single
        // cell.
        reader.SplitCsvGrid("id,name,legs\n2,\"fox, red\",4\n3,");
        Assert.Equal(new[] { "2", "fox, red", "4" }, reader.Rows[1]);
        Assert.Equal(new[] { "3" }, reader.Rows[2]);
    }

    [Fact]
    public void DebugOutPutGridPrintsLastRowAndColumn()
    {
        var log = new StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            new TableReader().DebugOutPutGrid(new string[,] { { "a", "b" }, { "c", "d" } });
            new TableReader().DebugOutPutGrid(new string[,] { { "single" } });
        }
        finally
        {
            System.Console.SetOut(console);
        }

        // Only each cell followed by its bar is checked, not the layout; the 1x1 grid covers a
        // grid whose last row and column are its first.
        foreach (string cell in new[] { "a|", "b|", "c|", "d|", "single|" })
        {
            Assert.Contains(cell, log.ToString());
        }
    }
}
