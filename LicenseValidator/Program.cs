/*
 * Reads a license key from the file named by the first argument, keeps only its Base64 characters,
 * parses it into a License and returns a ReturnCodes value as the exit code. Checks run in a fixed
 * order (file, parse, expiry, start edition), so the first failing one sets the code.
 */
using System;
using System.Text;
using System.IO;

namespace LicenseValidator
{
    using System.Text;

    using Talteria.CRM.Core.Licensing;

    public class Program
	{
	    public enum ReturnCodes
	    {
	        ERROR_SUCESS = 0,
            ERROR_KEY_NOT_VALID = 1,
	        ERROR_LICENSE_TOO_OLD = 2,
	        ERROR_LICENSE_EXPIRED = 3,
            ERROR_LICENSE_IS_CRM_START = 4,
            ERROR_FILE_CANNOT_BE_OPEN = 5,
	    }

	    public static bool IsBase64Char(char c)
	    {
           return  ( c >= 'A' && c <= 'Z' ) ||
                   ( c >= 'a' && c <= 'z' ) ||
                   ( c >= '0' && c <= '9' ) ||
                   c == '+' || 
                   c == '/' || 
                   c == '=';
	    }

	    [STAThread]
		public static int Main(string[] args)
		{
		    string licenseKey = null;

		    try
		    {
                // With no argument, args[0] throws here and the result is
                // ERROR_FILE_CANNOT_BE_OPEN.
                FileInfo fi = new FileInfo(args[0]);
                using (StreamReader sr = fi.OpenText())
                {
                    licenseKey = sr.ReadToEnd();
                    sr.Close();
                }
		    }
		    catch (Exception ex)
		    {
		        return (int) ReturnCodes.ERROR_FILE_CANNOT_BE_OPEN;
		    }

		    StringBuilder sb = new StringBuilder();
		    // Drops line breaks, spaces and every other non-Base64 character, so a key wrapped
		    // over several lines still parses.
		    foreach (char c in licenseKey)
		    {
		        if (IsBase64Char(c))
		            sb.Append(c);
		    }

		    License license = null;
		    try
            {
                license = new License(null, sb.ToString(), false);
            }
            catch (Exception ex)
            {
                return (int) ReturnCodes.ERROR_KEY_NOT_VALID;
            }

		    // The expiry date is compared with local time.
		    if (license.ExpireDate < DateTime.Now)
		        return (int) ReturnCodes.ERROR_LICENSE_EXPIRED;
		    if (license.IsCRMS3Start || license.IsCRMS3StartRegistered)
		        return (int) ReturnCodes.ERROR_LICENSE_IS_CRM_START;

		    return (int) ReturnCodes.ERROR_SUCESS;
		}
	}
}
