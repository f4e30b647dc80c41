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
                // The application root as a lowercased physical path; the match below
                // ignores case, so a physicalPath in other casing is still converted.
                string webappPhysicalPath
                    = context.Server.MapPath
                        (context.Request.ApplicationPath).ToLower();
                // Example: "c:\\site\\docs\\a.pdf" with root "c:\\site\\" becomes "~/docs/a.pdf";
                // the doubled slash left by the replacement is collapsed.
                int rootIndex = physicalPath.IndexOf(webappPhysicalPath, StringComparison.OrdinalIgnoreCase);
                if (rootIndex >= 0
                            && webappPhysicalPath.Length > 0)
                    return
                        physicalPath.Remove(rootIndex, webappPhysicalPath.Length).Insert(rootIndex, "~\\").Replace("\\", "/").
                        Replace("//", "/");
            }

            // Reached on null input or when the path lies outside the application.
            return null;
        }  
    }

}
