using System;

using Utility.Services;


namespace Utility
{
    /// <summary>
    /// Console entry of the contact utility: checks the command line and hands it to the services.
    /// "merge" merges the duplicate firms (/p1:ic|bn|icbn|ef, /p2:a|b, cs, nm for the report only),
    /// "createproc" or a .sql/.txt file runs the files' SQL, "updateautocategory" refreshes the
    /// auto-categories from plugins\*.dll.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            string wrong = MergeContactsService.CheckParameters(args);
            if (wrong != null)
                Console.WriteLine("Neznámý parametr: " + wrong);
            if (args.Length == 0 || wrong != null || Array.IndexOf(args, "?") >= 0 || Array.IndexOf(args, "/?") >= 0)
            {
                Console.WriteLine("Utility merge /p1:ic|bn|icbn|ef [/p2:a|b] [cs] [nm] [soubor.sql]");
                Console.WriteLine("Utility createproc soubor.sql [soubor.txt ...]");
                Console.WriteLine("Utility updateautocategory");
                return wrong == null ? 0 : 1;
            }

            try
            {
                string command = args[0].ToLower().Replace("/", "");
                if (command == "merge")
                    MergeContactsService.MergeContacts(args, MergeContactsService.GetFCRMlogName());
                else if (command == "updateautocategory")
                    AutoCategoryServices.UpdateAutoCategory();
                else
                    MergeContactsService.CreateProcedures(args, MergeContactsService.GetFCRMlogName());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
            return 0;
        }
    }
}
