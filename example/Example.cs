/*
 * Builds a Ledger table through the data layer and stores four photo bytes on row 1. It then
 * prints each row with its amount passed through ReturnDrCr and the photo's byte length, then the
 * row count and a date written in words.
 */
using System;
using System.Data;

// Does with the data layer what the program's forms do: against the SQL Server stand-in in stubs/.
class Example
{
    static void Main()
    {
        SANSqlServerDAL dal = new SANSqlServerDAL();
        dal.RunSqlCommand("CREATE TABLE IF NOT EXISTS Ledger (Id INTEGER, Party TEXT, Amount DECIMAL, Photo BLOB)");
        // Emptying the table keeps repeated runs at three rows, because the CREATE leaves an
        // existing table and its rows in place.
        dal.RunSqlCommand("DELETE FROM Ledger");
        dal.RunSqlCommand("INSERT INTO Ledger (Id, Party, Amount) VALUES (1, 'Ravi', 150), (2, 'Anil', -75.5), (3, 'Mala', 0)");
        dal.insertPhoto("UPDATE Ledger SET Photo = @Photo WHERE Id = 1", "@Photo", new byte[] { 0x89, 0x50, 0x4E, 0x47 });
        foreach (DataRow dr in dal.GetDataTable("SELECT Id, Party, Amount, LENGTH(Photo) AS PhotoBytes FROM Ledger ORDER BY Id").Rows)
        {
            // ReturnDrCr prints Mala's zero amount as an empty string.
            Console.WriteLine(dr["Id"] + " " + dr["Party"] + " " + dal.ReturnDrCr(dr["Amount"].ToString()) + ", photo bytes: " + dr["PhotoBytes"]);
        }
        Console.WriteLine("Rows: " + dal.GetInteger("SELECT COUNT(*) FROM Ledger"));
        Console.WriteLine("Date: " + SANHelper.DateToStringDate("13/11/2026 10:20:30"));
    }
}
