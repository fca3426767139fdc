/*
 * Provides a grab bag of static and instance helpers for a Windows Forms database application:
 * swapping day and month in slash-separated date strings, spelling numbers, days, months and years
 * as English words, checking and converting user input, filtering and sorting DataTables, and
 * building quoted SQL date literals. The random helpers share one cryptographic generator held by
 * each instance: RandomNumber draws from it, RandomString builds on RandomNumber, and GetPassword
 * combines both. DateToStringDate chains NumberToString, NumberToMonth and NumberToYear, which in
 * turn rely on GetNumber and GetDecimal. GetHash hands an MD5 digest to convertString for
 * formatting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Media;
using System.Net.Mail;
using System.Security.Cryptography;

public class SANHelper
{
    #region Variable List
    /// <summary>
    /// One generator per instance, used by every call to RandomNumber and so by RandomString and
    /// GetPassword.
    /// </summary>
    RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();

    #endregion
    
    #region Function List
    /// <summary>
    /// Left-pads with zeros up to length; 7 with length 3 gives "007", and a value already longer
    /// than length is returned unchanged.
    /// </summary>
    public string CharSlNo(int value, int length)
    {
        string Res = value.ToString();
        for (int i = Res.Length; i < length; i++)
        {
            Res = "0" + Res;
        }
        return Res;

    }
    /// <summary>
    /// Swaps the first two slash-separated parts, so "a/b/c" becomes "b/a/c"; the input must have
    /// at least three parts or indexing throws.
    /// </summary>
    public static string ConvertMdy(string dmy)
    {
        if (dmy == "") {
             return dmy ;
         }
        string[] myStrings = dmy.Split(new char[] { '/' });
  
        return (myStrings[1] + "/" + myStrings[0] + "/" + myStrings[2]);
    }
    /// <summary>
    /// Reads bytes in pairs and turns each pair into one hex digit: the two bytes are added and
    /// only the low four bits are kept. For example, 0x1F + 0x03 = 0x22, which gives "2", and a
    /// masked value of 12 gives 'C'. A dash follows every second digit except the last, so a
    /// 16-byte digest yields 8 digits in the form "XX-XX-XX-XX". The array length must be even.
    /// </summary>
    private static string convertString(byte[] bt)
    {
        string res = String.Empty;
        for (int i = 0; i < bt.Length; i = i + 2)
        {
            byte b1 = bt[i];
            byte b2 = bt[i + 1];
            int d = b1 + b2;
            d = d & 15;
            if (d > 9)
            {
                res = res + ((char)(d - 10 + 65)).ToString();
            }
            else
            {
                res = res + d.ToString();
            }
            if (i + 2 != bt.Length && (i + 2) % 4 == 0)
            {
                res = res + "-";
            }
        }
        return res;
    }
    public string DateToMDY(string dt)
    {
        string[] myStrings = dt.Split(new char[] { '/' });
        // A value made only of slashes and spaces gives an empty string; any other value is
        // swapped like ConvertMdy.
        return (dt.Replace('/',' ').Trim()== "" ?  "" : (myStrings[1] + "/" + myStrings[0] + "/" + myStrings[2]));
    }
    /// <summary>
    /// Expects day/month/year, optionally followed by a space and a time, and spells each part out.
    /// Inputs of 8 characters or fewer, or with other than three parts, return a single space.
    /// </summary>
    public static string DateToStringDate(string date)
    {
        if (date.Length > 8)
        {
            date = date.Split(' ')[0];
            string[] digits = date.Split(new char[] { '/' });
            if (digits.Length != 3)return " ";
            
                return (NumberToString(Convert.ToInt32(digits[0])) + " " +
                            NumberToMonth(Convert.ToInt32(digits[1])) + " " +
                            NumberToYear(Convert.ToInt32(digits[2])));
        }
        return " "; 
    }
    /// <summary>
    /// The same routine encodes and decodes. It reverses the text and maps each character c to 155
    /// - c, and both steps undo themselves when applied twice; for example 'A' (65) becomes 'Z'
    /// (90). When encoding, the result is wrapped in one identical character at each end, made from
    /// the last two digits of a random number. Decoding removes the first and last characters
    /// before mapping.
    /// </summary>
    public string EncryptString(string strString, bool decrypt)
    {
        if (strString.Length == 0)
            return strString;

        if (decrypt)
            strString = strString.Substring(1, strString.Length - 2);
        string strFront, strBack;
        char ch1;
        Random randno = new Random();
        string strBuffer = ReverseString(strString);
        string strEncrypt = "";

        foreach (char strChar in strBuffer)
        {
            strEncrypt += ((char)(155 - strChar)).ToString();
        }

        if (decrypt == true)
            return strEncrypt;

        else
        {
            strFront = randno.Next().ToString();
            strBack = randno.Next().ToString();
            strFront = strFront.Substring(strFront.Length - 2);
            strBack = strBack.Substring(strBack.Length - 2);
            ch1 = (char)Convert.ToInt32(strFront);
            ch1 = (char)Convert.ToInt32(strBack);

            return ch1.ToString() + strEncrypt + ch1.ToString();
        }
    }
    /// <summary>
    /// Returns the word for a tens digit from 2 to 9; any other value, including the -1 that
    /// NumberToYear uses for "no tens", returns an empty string.
    /// </summary>
    public static string GetDecimal(int no)
    {
        switch (no)
        {
            case 2: return ("Twenty"); 
            case 3: return ("Thirty");
            case 4: return ("Forty");
            case 5: return ("Fifty");
            case 6: return ("Sixty");
            case 7: return ("Seventy");
            case 8: return ("Eighty");
            case 9: return ("Ninety");
        }
        return "";
    }
    /// <summary>
    /// The string is encoded as ASCII, so each non-ASCII character is hashed as '?'.
    /// </summary>
    public static string GetHash(string s)
    {
        MD5 sec = new MD5CryptoServiceProvider();
        ASCIIEncoding enc = new ASCIIEncoding();
        byte[] bt = enc.GetBytes(s);

        return convertString(sec.ComputeHash(bt));
    }
    /// <summary>
    /// Covers 1 through 19 only; 0 and anything else return an empty string, so callers can append
    /// a unit that may be zero.
    /// </summary>
    public static string GetNumber(int no)
    {
        switch (no)
        {
            case 1: return("One");
            case 2: return("Two");
            case 3:	return("Three");
            case 4:	return("Four");
			case 5:	return("Five");
			case 6:	return("Six");
			case 7:	return("Seven");
			case 8:	return("Eight");
			case 9:	return("Nine");
			case 10:return("Ten"); 
			case 11:return("Eleven");
			case 12:return("Twelve");
			case 13:return("Thirteen");
			case 14:return("Fourteen");
			case 15:return("Fifteen");
			case 16:return("Sixteen");
			case 17:return("Seventeen");
			case 18:return("Eighteen") ;
			case 19:return("Nineteen");
        }
        return "";
    }
    /// <summary>
    /// Builds four lowercase letters, then a four-digit number, then two uppercase letters.
    /// </summary>
    public string GetPassword()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(RandomString(4, true));
        builder.Append(RandomNumber(1000, 9999));
        builder.Append(RandomString(2, false));
        return builder.ToString();
    }
    /// <summary>
    /// Checks the first 10 characters as day/month/year. The DateTime constructor throws for an
    /// impossible day or month, and StringToInt turns non-numeric parts into 0, which also makes
    /// the constructor throw; either case yields false.
    /// </summary>
    public static bool IsDate(string sDate)
    {
        bool bIsDate = false;

        if (sDate.Trim() != "" && sDate.Length >= 10)
        {
            string sValidDate = sDate.Substring(0, 10);
            string[] arrDate = sValidDate.Split(new char[] { '/' });

            if (arrDate.GetLength(0) != 3)
                return bIsDate;

            try
            {
                DateTime test = new DateTime(StringToInt(arrDate[2]), StringToInt(arrDate[1]), StringToInt(arrDate[0]));
                bIsDate = true;
            }
            catch 
            {
                bIsDate = false;
            }

        }
        return bIsDate;
    }
    public static bool IsDecimal(string Value)
    {
        decimal pVal;

        return decimal.TryParse(Value, out pVal);


    }
    /// <summary>
    /// Compares form names case-insensitively and gives focus to the first matching MDI child.
    /// </summary>
    public static bool isFormAlreadyOpen(string sFormName, Form frmMDIForm)
    {
        foreach (Form frm in frmMDIForm.MdiChildren)
        {
            if (frm.Name.ToLower() == sFormName.ToLower())
            {
                frm.Focus();
                return true;
            }
        }
        return false;
    }
    public static bool isGetBarCode(char pressedKey)
    {
        return pressedKey == (char)Keys.Enter;
    }
    public static bool isGetBarCode(Keys pressedKey)
    {
        return pressedKey == Keys.Enter;
    }
    public static string NumberToMonth(int no)
    {
        switch (no)
        {
            case 1: return ("January");
            case 2: return ("February");
            case 3: return ("March");
            case 4: return ("April"); 
            case 5: return ("May"); 
            case 6: return ("June");
            case 7: return ("July");
            case 8: return ("August");
            case 9: return ("September");
            case 10: return ("October"); 
            case 11: return ("November"); 
            case 12: return ("December"); 
        }
        return "";
    }
    /// <summary>
    /// Splits values above 19 into tens and units: 45 gives "Forty Five", while 30 gives "Thirty "
    /// with a trailing space because the unit word is empty.
    /// </summary>
    public static string NumberToString(int number)
    {
        if (number > 19)
        {
            int ten = number / 10;
            int unit = number % 10;
            return (GetDecimal(ten) + " " + GetNumber(unit));
        }
        return GetNumber(number);
    }
    
    /// <summary>
    /// Only a century of 19 gives "Nineteen"; every other century is spelled "Two Thousand". For
    /// example, 1985 gives "Nineteen Eighty Five". For 2007, ten stays -1, so the result is "Two
    /// Thousand  Seven" with an empty tens word.
    /// </summary>
    public static string NumberToYear(int no)
    {
        int unit = 0;
        int ten = -1;
        int hundred = no / 100;

        no = no % 100;
        if (no > 19)
        {
            ten = no / 10;
            unit = no % 10;
        }	
		else
		{
			unit = no;
		}

        if (hundred == 19)
        {
            return "Nineteen " + GetDecimal(ten) + " " + GetNumber(unit);
        }
        return "Two Thousand " + GetDecimal(ten) + " " + GetNumber(unit);		
    }

    public static void PlaySound(string dotWavFilePath)
    {
        new SoundPlayer(dotWavFilePath).Play();
    }

	public int RandomNumber(int min, int max)
	{
        byte[] bytes = new byte[4];
        random.GetBytes(bytes);
        // Dividing the 32-bit value by 2^32 gives a fraction in [0, 1), so the result runs from
        // min up to max - 1. The long arithmetic keeps max - min from overflowing int.
        return (int)(min + (long)((max - (long)min) * (BitConverter.ToUInt32(bytes, 0) / 4294967296.0)));
	}
    private string RandomString(int size, bool lowerCase)
    {
        StringBuilder builder = new StringBuilder();
 
        for (int i = 0; i < size; i++)
        {
            // 26 letters in the alfabet, ascii + 65 for the capital letters
            char ch = Convert.ToChar(RandomNumber(65, 65 + 26));
            builder.Append(ch);
        }
        if (lowerCase)
            return builder.ToString().ToLower();

        return builder.ToString();
    }
    public static string ReverseString(string strString)
    {
        int strLength = strString.Length;
        char[] charArray = new char[strLength];

        for (int i = 0; i < strLength; i++)
        {
            charArray[i] = strString[strLength - 1 - i];
        }
        return new String(charArray);
    }
	/// <summary>
	/// A parameterless SmtpClient takes its host and credentials from the application
	/// configuration. The method returns either the exception message or a fixed success text, so
	/// callers have to compare strings to tell the two apart.
	/// </summary>
	public string SendMail(string To, string From, string Subject, string Body)
    {
       
		try
		{
		    
			MailMessage msg = new MailMessage(From, To, Subject, Body);
			new SmtpClient().Send(msg);
				
		}
		catch(Exception ex)
		{
			return ex.Message;
		}
		return "Mail Sent Sussecfully!!";
    }
    public static decimal StringToDecimal(string Value)
    {
        if (Value != "")
        {
            // Allows only digits, '.' and '-'. Anything else returns 0, but strings like "1-2"
            // pass this check and still make Convert.ToDecimal throw.
            foreach (char ch in Value)
            {
                if ((ch < 48 || ch > 57) && ch != '.' && ch != '-')
                    return 0;
            }
            return Convert.ToDecimal(Value);
        }
        return (0);
    }
    /// <summary>
    /// Trims first, then returns 0 for empty input or any character other than a digit or '-'.
    /// </summary>
    public static int StringToInt(string Value)
    {
        Value = Value.Trim();
        if (Value == "")
        {
            return 0;
        }
        else 
        {
            foreach (Char ch in Value)
            {
                if ((ch < 48 || ch > 57) && ch != '-')
                {
                    return 0;
                }
            }
            return Convert.ToInt32(Value);
        }
    }
    /// <summary>
    /// Returns "" when the start is past the end, and clamps the length so the result stops at the
    /// end of the string.
    /// </summary>
    public static string SubString(string str, int nStartPos, int nLength)
    {
        if(nStartPos > str.Length -1)
            return "";

        if (nStartPos+nLength > str.Length)
            return str.Substring(nStartPos);


        return str.Substring(nStartPos, nLength);
    }
	#endregion

    #region Property List
    /// <summary>
    /// Static, so one value is shared by all callers across the application.
    /// </summary>
    private static Exception _LastException;
    public static Exception LastException
    {
        get { return _LastException; }
        set
        {
            if (!Object.ReferenceEquals(value, _LastException))
            {
                _LastException = value;
            }
        }
    }
    #endregion

    /// <summary>
    /// Performs the same day/month swap as DateToMDY.
    /// </summary>
    public static string DateToDMY(string dt)
    {
        string[] myStrings = dt.Split(new char[] { '/' });

        string str= dt.Replace('/', ' ');
        if (str.Trim()== "")
            return ("");
        return (myStrings[1] + "/" + myStrings[0] + "/" + myStrings[2]);
    }
    public static DataTable FilterRecords(DataTable dtRecords, string filterCondition)
    {
        // Clone copies only the schema, and ImportRow then copies each matching row into the new
        // table, so the source table is left unchanged.
        DataTable dtResult = dtRecords.Clone();
        DataRow[] foundRows = dtRecords.Select(filterCondition);
        foreach (DataRow drR in foundRows)
            dtResult.ImportRow(drR);
        return dtResult;
    }
    public static DataTable FilterRecords(DataTable dtRecords, string filterCondition, string sortExpression)
    {
        DataTable dtResult = dtRecords.Clone();
        DataRow[] foundRows = dtRecords.Select(filterCondition, sortExpression);
        foreach (DataRow drR in foundRows)
            dtResult.ImportRow(drR);
        return dtResult;
    }
    /// <summary>
    /// Produces a fragment ready for SQL text: a quoted month/day/year literal, or the bare word
    /// NULL when the input is empty or the text "Null".
    /// </summary>
    public static string ConvertMdyWithNull(string dmy)
    {
        if (!string.IsNullOrEmpty(dmy) && dmy != "Null")
        {
            string[] myStrings = dmy.Split(new char[] { '/' });
            string str = myStrings[1] + "/" + myStrings[0] + "/" + myStrings[2];
            return ("'"+str +"'");
        }
        else
          return ("NULL");
    }
    public static string ConvertMdyWithNull(string dmy, string Hr, string Min)
    {
        if (!string.IsNullOrEmpty(dmy) && dmy != "Null")
        {
            // The time is appended before splitting, so it ends up attached to the year part,
            // giving "b/a/c HH:MM".
            string[] myStrings = (dmy + " " + Hr + ":" + Min).Split(new char[] { '/' });
            string str = myStrings[1] + "/" + myStrings[0] + "/" + myStrings[2];
            return ("'" + str + "'");
        }
        else
            return ("NULL");
    }
    public static string ConvertBlankDateToNull(string MDY)
    {
        if (string.IsNullOrEmpty(MDY) || MDY == "Null")
            return ("NULL");
        else
            return ("'" + MDY + "'");
    }
    /// <summary>
    /// Clamps CompareDate to the range from FromDate to ToDate. A date inside the range is returned
    /// as is; a date after FromDate but outside the range must lie past ToDate, so ToDate is
    /// returned; anything else returns FromDate. The original string is returned rather than a
    /// reformatted one.
    /// </summary>
    public static string CheckDateWithInFinYear(string FromDate, string ToDate, string CompareDate) {
        if (Convert.ToDateTime(FromDate).CompareTo(Convert.ToDateTime(CompareDate)) <= 0 && Convert.ToDateTime(ToDate).CompareTo(Convert.ToDateTime(CompareDate)) >= 0)
            return CompareDate;
        else if (Convert.ToDateTime(FromDate).CompareTo(Convert.ToDateTime(CompareDate)) < 0)
            return ToDate;
        else
            return FromDate;
    }
  
    /// <summary>
    /// The sort expression uses DataView syntax, such as "Name DESC", and ToTable returns a new
    /// sorted copy.
    /// </summary>
    public static DataTable SortDataTable(DataTable dt, string field)
    {
        DataView dv = new DataView(dt);
        dv.Sort = field;
        return dv.ToTable();

    }
}
