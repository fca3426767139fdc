/*
 * Runs the data layer against a live database: DDL and row counts from RunSqlCommand, reads
 * through GetDataTable and the typed scalar getters, photo round trips through insertPhoto, and
 * the SqlException a bad statement raises.
 */
using System.Data;
using System.Data.SqlClient;
using Xunit;

public class DatabaseTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test gets its own data layer
    /// object.
    /// </summary>
    SANSqlServerDAL dal = new SANSqlServerDAL();

    [Fact]
    public void ReadAndWriteTheDatabase()
    {
        dal.RunSqlCommand("CREATE TABLE Party (Id INTEGER, Name TEXT, Active BIT, Amt DECIMAL)");
        Assert.Equal(2, dal.RunSqlCommand("INSERT INTO Party VALUES (1, 'Ravi', 1, 150.5), (2, NULL, 0, 20)"));
        DataTable dt = dal.GetDataTable("SELECT Id, Name FROM Party ORDER BY Id");
        Assert.Equal(2, dt.Rows.Count);
        Assert.Equal("Ravi", dt.Rows[0]["Name"]);
        Assert.True(dal.GetBoolean("SELECT Active FROM Party WHERE Id = 1"));
        Assert.Equal(2, dal.GetInteger("SELECT COUNT(*) FROM Party"));
        Assert.Equal(150.5m, dal.GetDecimal("SELECT Amt FROM Party WHERE Id = 1"));
        Assert.Equal("Ravi", dal.GetString("SELECT Name FROM Party WHERE Id = 1"));
        // A NULL column comes back from GetString as an empty string rather than null.
        Assert.Equal("", dal.GetString("SELECT Name FROM Party WHERE Id = 2"));
    }

    [Fact]
    public void PhotoBytesComeBackEqual()
    {
        dal.RunSqlCommand("CREATE TABLE Photo (Id INTEGER, Image BLOB)");
        foreach (int size in new[] { 100, 9000 })
        {
            byte[] photo = new byte[size];
            // Seeding with the size makes the bytes repeat between runs, and two sizes test blobs
            // of different lengths.
            new System.Random(size).NextBytes(photo);
            Assert.Equal(1, dal.insertPhoto("INSERT INTO Photo VALUES (" + size + ", @Photo)", "@Photo", photo));
            Assert.Equal(photo, dal.GetDataTable("SELECT Image FROM Photo WHERE Id = " + size).Rows[0]["Image"]);
        }
    }

    [Fact]
    public void BadStatementThrows()
    {
        SqlException ex = Assert.Throws<SqlException>(() => dal.GetDataTable("SELECT * FROM NoSuchTable"));
        Assert.Contains("no such table", ex.Message);
        // After the failed query the same object still answers, so an error leaves it usable.
        Assert.Equal(1, dal.GetInteger("SELECT 1"));
    }
}
