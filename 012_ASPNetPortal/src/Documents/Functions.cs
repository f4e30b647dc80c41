using System;
using System.Web;

namespace Documents
{
    //--------------------------------------------------------------------------------
    public class Functions
    {
        //change Physical Path To Virtual
        public static string ConvertPhysicalPathToVirtual(string physicalPath)
        {
            if (physicalPath != null)
            {
                HttpContext context = HttpContext.Current;
                // The application root as a lowercased physical path; the match below is
                // case-sensitive, so a physicalPath in other casing is not converted.
                string webappPhysicalPath
                    = context.Server.MapPath
                        (context.Request.ApplicationPath).ToLower();
                // Example: "c:\\site\\docs\\a.pdf" with root "c:\\site\\" becomes "~/docs/a.pdf";
                // the doubled slash left by the replacement is collapsed.
                if (physicalPath.IndexOf(webappPhysicalPath) >= 0
                            && webappPhysicalPath.Length > 0)
                    return
                        physicalPath.Replace(webappPhysicalPath, "~\\").Replace("\\", "/").
                        Replace("//", "/");
            }

            // Reached on null input or when the path lies outside the application.
            return null;
        }  
    }

}
