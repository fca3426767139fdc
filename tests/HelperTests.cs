/*
 * Checks SANHelper's conversions and form helpers and the data layer's table and SQL text helpers,
 * each by exact expected output. Accounts supplies one shared four-row table, with a duplicate
 * row, to the filter and sort tests.
 */
using System.Data;
using System.Windows.Forms;
using Xunit;

public class HelperTests
{
    [Fact]
    public void DateInWords()
    {
        // The day, month name and year are written in words, and any time part is dropped.
        Assert.Equal("Thirteen November Two Thousand Twenty Six", SANHelper.DateToStringDate("13/11/2026 10:20:30"));
        Assert.Equal("Nineteen February Nineteen Ninety Nine", SANHelper.DateToStringDate("19/02/1999 08:00:00"));
        Assert.Equal("Thirteen November Two Thousand Twenty Six", SANHelper.DateToStringDate("13/11/2026"));
        // A single digit maps to its tens word, so 4 gives Forty.
        Assert.Equal("Forty", SANHelper.GetDecimal(4));
    }

    [Fact]
    public void DateFormatsAndChecks()
    {
        // Input is read as day/month/year, so 13/11/2026 becomes 11/13/2026, and DateToDMY swaps
        // back.
        Assert.Equal("11/13/2026", SANHelper.ConvertMdy("13/11/2026"));
        Assert.Equal("11/13/2026", new SANHelper().DateToMDY("13/11/2026"));
        Assert.Equal("13/11/2026", SANHelper.DateToDMY("11/13/2026"));
        // The result is wrapped in single quotes for SQL text, hour and minute are appended when
        // given, and empty input gives a bare NULL.
        Assert.Equal("'11/13/2026'", SANHelper.ConvertMdyWithNull("13/11/2026"));
        Assert.Equal("'11/13/2026 10:20'", SANHelper.ConvertMdyWithNull("13/11/2026", "10", "20"));
        Assert.Equal("NULL", SANHelper.ConvertMdyWithNull(""));
        Assert.Equal("NULL", SANHelper.ConvertBlankDateToNull(""));
        // Unlike ConvertMdyWithNull, the date is quoted as given, with no swap.
        Assert.Equal("'11/13/2026'", SANHelper.ConvertBlankDateToNull("11/13/2026"));
        Assert.True(SANHelper.IsDate("13/11/2026"));
        // 31 February fails, so IsDate checks real calendar days.
        Assert.False(SANHelper.IsDate("31/02/2026"));
    }

    [Fact]
    public void CheckDateWithInFinYearGivesTheDateOrTheNearestEnd()
    {
        // A date inside the range comes back unchanged, one after the end gives the end, and one
        // before the start gives the start.
        Assert.Equal("2026-06-01", SANHelper.CheckDateWithInFinYear("2026-04-01", "2027-03-31", "2026-06-01"));
        Assert.Equal("2027-03-31", SANHelper.CheckDateWithInFinYear("2026-04-01", "2027-03-31", "2027-05-01"));
        Assert.Equal("2026-04-01", SANHelper.CheckDateWithInFinYear("2026-04-01", "2027-03-31", "2026-01-01"));
    }

    [Fact]
    public void NumbersFromText()
    {
        Assert.Equal(42, SANHelper.StringToInt(" 42 "));
        Assert.Equal(12.5m, SANHelper.StringToDecimal("12.5"));
        Assert.True(SANHelper.IsDecimal("12.5"));
        Assert.False(SANHelper.IsDecimal("abc"));
        // Surrounding spaces are trimmed, but empty, mixed or fractional text gives 0 rather than
        // throwing.
        Assert.Equal(0, SANHelper.StringToInt(""));
        Assert.Equal(0, SANHelper.StringToInt("4a"));
        Assert.Equal(0, SANHelper.StringToInt("12.5"));
        Assert.Equal(0m, SANHelper.StringToDecimal(""));
        Assert.Equal(0m, SANHelper.StringToDecimal("4a"));
    }

    [Fact]
    public void StringHelpers()
    {
        // 7 is padded with leading zeros to four characters.
        Assert.Equal("0007", new SANHelper().CharSlNo(7, 4));
        Assert.Equal("cba", SANHelper.ReverseString("abc"));
        Assert.Equal("bcd", SANHelper.SubString("abcdef", 1, 3));
        // A length past the end is cut at the end, and a start equal to the length gives an empty
        // string.
        Assert.Equal("ef", SANHelper.SubString("abcdef", 4, 10));
        Assert.Equal("", SANHelper.SubString("abcdef", 6, 1));
    }

    [Fact]
    public void EncryptThenDecrypt()
    {
        SANHelper helper = new SANHelper();
        // The second argument chooses the direction: false encrypts, true decrypts.
        string secret = helper.EncryptString("Pass word 123", false);
        Assert.NotEqual("Pass word 123", secret);
        Assert.Equal("Pass word 123", helper.EncryptString(secret, true));
    }

    [Fact]
    public void ShortHash()
    {
        Assert.Equal("18-EF-CC-91", SANHelper.GetHash("abc"));
    }

    [Fact]
    public void PasswordAndRandomNumber()
    {
        SANHelper helper = new SANHelper();
        // Four lowercase letters, four digits, two capitals; RandomNumber never returns the upper
        // bound 20.
        Assert.Matches("^[a-z]{4}[0-9]{4}[A-Z]{2}$", helper.GetPassword());
        Assert.InRange(helper.RandomNumber(10, 20), 10, 19);
    }

    [Fact]
    public void FormAlreadyOpen()
    {
        using (Form parent = new Form { IsMdiContainer = true })
        {
            Form child = new Form { Name = "frmCustomer", MdiParent = parent };
            parent.Show();
            child.Show();
            // The child name matches whatever its case.
            Assert.True(SANHelper.isFormAlreadyOpen("FRMCUSTOMER", parent));
            Assert.False(SANHelper.isFormAlreadyOpen("frmSupplier", parent));
        }
    }

    [Fact]
    public void BarCodeEnter()
    {
        // Enter counts whether it comes as the character '\r' or as Keys.Enter.
        Assert.True(SANHelper.isGetBarCode('\r'));
        Assert.False(SANHelper.isGetBarCode('a'));
        Assert.True(SANHelper.isGetBarCode(Keys.Enter));
        Assert.False(SANHelper.isGetBarCode(Keys.Tab));
    }

    /// <summary>
    /// Ravi appears twice with the same amount, so sorts can be checked for dropping duplicates.
    /// </summary>
    static DataTable Accounts()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("Name");
        dt.Columns.Add("Amt", typeof(int));
        dt.Rows.Add("Ravi", 50);
        dt.Rows.Add("Anil", 5);
        dt.Rows.Add("Ravi", 50);
        dt.Rows.Add("Mala", 20);
        return dt;
    }

    [Fact]
    public void FilterAndSortDataTable()
    {
        SANSqlServerDAL dal = new SANSqlServerDAL();
        // Amt > 10 keeps both Ravi rows and Mala, 3 rows, and sorting by Amt ascending puts Mala's
        // 20 first.
        Assert.Equal(3, SANHelper.FilterRecords(Accounts(), "Amt > 10").Rows.Count);
        Assert.Equal(3, dal.FilterRecords(Accounts(), "Amt > 10").Rows.Count);
        Assert.Equal("Mala", SANHelper.FilterRecords(Accounts(), "Amt > 10", "Amt ASC").Rows[0]["Name"]);
        Assert.Equal("Mala", dal.FilterRecords(Accounts(), "Amt > 10", "Amt ASC").Rows[0]["Name"]);
        // Sorting by Name keeps all four rows, with Anil first.
        DataTable sorted = SANHelper.SortDataTable(Accounts(), "Name");
        Assert.Equal("Anil", sorted.Rows[0]["Name"]);
        Assert.Equal(4, sorted.Rows.Count);
    }

    [Fact]
    public void DalSortKeepsDuplicateRows()
    {
        // Descending order gives Ravi, Ravi, Mala, Anil, so both duplicate rows survive.
        DataTable sorted = new SANSqlServerDAL().SortDataTable(Accounts(), "Name DESC");
        Assert.Equal(4, sorted.Rows.Count);
        Assert.Equal("Ravi", sorted.Rows[1]["Name"]);
        Assert.Equal("Mala", sorted.Rows[2]["Name"]);
    }

    [Fact]
    public void SqlTextHelpers()
    {
        SANSqlServerDAL dal = new SANSqlServerDAL();
        Assert.Equal("CASE WHEN Amt>0 THEN Amt ELSE 0 END", dal.SqlIIF("Amt>0", "Amt", "0"));
        // Positive amounts get Dr, negative ones lose the sign and get Cr, and zero gives an empty
        // string.
        Assert.Equal("150 Dr", dal.ReturnDrCr("150"));
        Assert.Equal("150 Cr", dal.ReturnDrCr("-150"));
        Assert.Equal("", dal.ReturnDrCr("0"));
    }
}
