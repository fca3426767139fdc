/*
 * Runs raw SQL text against SQL Server and reshapes DataTables that are already in memory. Each
 * database method opens its own connection from the shared Program.ConnectionString inside a using
 * block, so the connection is closed before the result is returned and nothing is kept between
 * calls. The typed getters run ExecuteScalar and convert the first column of the first row. The
 * table helpers sort or filter without touching the database, and two string helpers build a SQL
 * CASE expression and a debit/credit label.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

public class SANSqlServerDAL
{
    internal DataTable GetDataTable(string SQLQuery)
    {
        DataTable dt = new DataTable();
        using (SqlConnection pcn = new SqlConnection(JammaSMPPWindow.Program.ConnectionString))
        {
            SqlDataAdapter pda = new SqlDataAdapter(SQLQuery, pcn);
            pcn.Open();
            pda.Fill(dt);
        }
        return dt;
    }

    internal int RunSqlCommand(string SQLQuery)
    {
        // ExecuteNonQuery gives the affected row count for INSERT, UPDATE and DELETE, and -1 for
        // other statements such as SELECT or DDL.
        int retVal = -1;
        using (SqlConnection pcn = new SqlConnection(JammaSMPPWindow.Program.ConnectionString))
        {
            SqlCommand pcmd = new SqlCommand(SQLQuery, pcn);
            pcn.Open();
            retVal = pcmd.ExecuteNonQuery();
        }
        return retVal;
    }

    internal bool GetBoolean(string SQLQuery)
    {
        bool retVal;
        using (SqlConnection pcn = new SqlConnection(JammaSMPPWindow.Program.ConnectionString))
        {
            SqlCommand pcmd = new SqlCommand(SQLQuery, pcn);
            pcn.Open();
            // With no rows, ExecuteScalar returns null and Convert.ToBoolean gives false; a DBNull
            // value throws InvalidCastException instead.
            retVal = Convert.ToBoolean(pcmd.ExecuteScalar());
        }
        return retVal;
    }

    internal int GetInteger(string SQLQuery)
    {
        int retVal;
        using (SqlConnection pcn = new SqlConnection(JammaSMPPWindow.Program.ConnectionString))
        {
            SqlCommand pcmd = new SqlCommand(SQLQuery, pcn);
            pcn.Open();
            // A query such as SELECT COUNT(*) that yields 5 returns 5; an empty result converts
            // from null to 0, while DBNull throws.
            retVal = Convert.ToInt32(pcmd.ExecuteScalar());
        }
        return retVal;
    }

    internal decimal GetDecimal(string SQLQuery)
    {
        decimal retVal;
        using (SqlConnection pcn = new SqlConnection(JammaSMPPWindow.Program.ConnectionString))
        {
            SqlCommand pcmd = new SqlCommand(SQLQuery, pcn);
            pcn.Open();
            // As with the other getters, null converts to 0m and DBNull throws.
            retVal = Convert.ToDecimal(pcmd.ExecuteScalar());
        }
        return retVal;
    }

    internal string GetString(string SQLQuery)
    {
        string retVal;
        using (SqlConnection pcn = new SqlConnection(JammaSMPPWindow.Program.ConnectionString))
        {
            SqlCommand pcmd = new SqlCommand(SQLQuery, pcn);
            pcn.Open();
            // Both null and DBNull convert to an empty string here, so callers cannot tell a
            // missing row from an empty value.
            retVal = Convert.ToString(pcmd.ExecuteScalar());
        }
        return retVal;
    }

    internal DataTable SortDataTable(DataTable dtPara, string Field)
    {
        // The view sorts a new table built from dtPara; the rows of dtPara keep their order.
        DataView dv = new DataView(dtPara);
        dv.Sort = Field;
        // ToTable() keeps every row, duplicates too, in sorted order.
        // Field takes DataView sort syntax, e.g. "Name DESC".
        return dv.ToTable();
    }

    internal int insertPhoto(string sqlQuery, string parameterName, byte[] photo)
    {
        int retVal = -1;
        using (SqlConnection pcn = new SqlConnection(JammaSMPPWindow.Program.ConnectionString))
        {
            pcn.Open();
            SqlCommand objCommand = new SqlCommand(sqlQuery, pcn);
            // parameterName must match the one used in sqlQuery, e.g. "@Photo"; a byte array is
            // sent as varbinary.
            objCommand.Parameters.AddWithValue(parameterName, photo);
            retVal = objCommand.ExecuteNonQuery();
        }
        return retVal;
    }

    public DataTable FilterRecords(DataTable dtRecords, string filterCondition)
    {
        //Creating a new DataTable with same structure as the DataTable dtRecords
        //Named: dtsearchedRecords
        DataTable dtsearchedRecords = dtRecords.Clone();

        // Select uses DataColumn expression syntax, e.g. "Qty > 0"; a null or empty condition
        // returns every row.
        DataRow[] searchedDataRows = dtRecords.Select(filterCondition);

        foreach (DataRow dr in searchedDataRows)
        {
            dtsearchedRecords.ImportRow(dr);
        }

        return dtsearchedRecords;
    }
    public DataTable FilterRecords(DataTable dtRecords, string filterCondition, string sortExpression)
    {
        //Creating a new DataTable with same structure as the DataTable dtRecords
        //Named: dtsearchedRecords
        DataTable dtsearchedRecords = dtRecords.Clone();

        // Rows come back already ordered by sortExpression, so the imported rows keep that order.
        DataRow[] searchedDataRows = dtRecords.Select(filterCondition,sortExpression);

        foreach (DataRow dr in searchedDataRows)
        {
            dtsearchedRecords.ImportRow(dr);
        }

        return dtsearchedRecords;
    }

    public string SqlIIF(string Condition, string lpFirst, string lpSecond)
    {
        // SqlIIF("Qty > 0", "'Y'", "'N'") yields "CASE WHEN Qty > 0 THEN 'Y' ELSE 'N' END"; each
        // argument is inserted verbatim, so literal values must carry their own quotes.
        return "CASE WHEN " + Condition + " THEN " + lpFirst + " ELSE " + lpSecond + " END";
    }

    public string ReturnDrCr(string Amount)
    {
        // If the helper yields -250.50, the result is "250.50 Cr"; 100 gives "100 Dr", and zero
        // gives an empty string.
        decimal decAmount = SANHelper.StringToDecimal(Amount);
        if (decAmount > 0)
        {
            return Convert.ToString(decAmount) + " Dr";
        }
        else
        {
            if (decAmount < 0)
            {
                return Convert.ToString(decAmount * -1) + " Cr";
            }
            else
            {
                return "";
            }
        }
    }//Function
}//Class
