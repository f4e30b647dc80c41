/*
 * Static helpers for portal pages: rebuilding the URL without one query key, sending mail with an
 * event-log fallback, building the stylesheet link, picking banners by layout, mapping physical
 * paths to ~/ paths, listing files into a DataSet, tab titles, exception formatting, error mails
 * and drop-down selection. They keep no state of their own. Mail settings come from
 * ExtendedConfigurationSettings.AppSettings, and several helpers read HttpContext.Current, so
 * those need a live request. SendErrorMail builds its body with UnrollException.
 * GetFilesFromDirectories fills URLFromRoot through ConvertPhysicalPathToVirtual.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.Configuration;
using System.Web.Mail;
using System.Web.Caching;
using System.Data;
using System.Xml.XPath;
using System.IO;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Text.RegularExpressions;

using log4net;

using ASPNetPortal;

using Dorledex.Core;

using Talteria.CRM.Core.Services;
using Dorledex;

using DTO = Talteria.CRM.Core.Entities;

namespace Coral.Components
{
    public class Functions
    {
        #region Request Functions

        /// <summary>
        /// Rebuilds the request path plus every query pair except ClearControlStateBeforLoad,
        /// URL-encoding each key and value. For example,
        /// /Page.aspx?ClearControlStateBeforLoad=1&amp;tabid=3&amp;x=y becomes
        /// /Page.aspx?tabid=3&amp;x=y. With no other keys, only the path is returned.
        /// </summary>
        public static string GetUrlWithoutClearControlStateIdentifier(HttpRequest request)
        {
            string result = request.Path;
            string separator = "?";

            // Counts kept pairs rather than loop positions, so a skipped first key still leaves
            // the first kept pair preceded by ? and later ones by &.
            int attrFts = 0;
            for (int indexURLParam = 0; indexURLParam < request.QueryString.Keys.Count; indexURLParam++)
            {
                if (request.QueryString.Keys[indexURLParam] != "ClearControlStateBeforLoad") // Search in the current key for a the trace identifier
                {
                    attrFts++;
                    if (attrFts > 1)
                        separator = "&";

                    // QueryString[indexURLParam] reads by position, so it gives the value
                    // belonging to the key at the same index.
                    result = result +
                            separator +
                            ASPNetPortal.Portal.Current.Server.UrlEncode(request.QueryString.Keys[indexURLParam]) +
                            "=" +
                            ASPNetPortal.Portal.Current.Server.UrlEncode(request.QueryString[indexURLParam]);
                }
            }
            return result;
        }

        #endregion

        #region Mail functions

        // Simple mail function use to quickly send messages
        public static void SendMail(string From, string To, string Subject, string MessageBody)
        {
            // The message gets its To address in TransferWithMail; an empty To sends nothing and
            // logs the body instead.
            MailMessage mM = new MailMessage();
            mM.From = From;
            mM.Subject = Subject;
            mM.Body = MessageBody;

            Functions.TransferWithMail("", To, mM);
        }

        // Function to set properties to shoot a mail
        public static void TransferWithMail(string Url, string Recepient, MailMessage errorMessage)
        {
            TransferWithMail(Url, Recepient, errorMessage, false);
        }

        /// <summary>
        /// Sends only when Recepient is non-empty, reading the SMTP server from MailSmtpServer on
        /// each call. An empty recipient writes the body to the event log under source Portal as an
        /// error entry.
        /// </summary>
        private static void TransferWithMail(string Url, string Recepient, MailMessage errorMessage, bool redirect)
        {
            if (Recepient != "")
            {
                errorMessage.To = "" + Recepient;

                // Set properties for sending the mail
                SmtpMail.SmtpServer = Core.ExtendedConfigurationSettings.AppSettings["MailSmtpServer"];

                // Send the mail
                SmtpMail.Send(errorMessage);
            }
            else
            {
                EventLog log = new EventLog();
                log.Source = "Portal";
                log.WriteEntry("Unable to send a mail, writing here:\n" + errorMessage.Body, EventLogEntryType.Error);
            }
        }

        // Get the email address from the user, using its user name
        public static string GetEmailAddressFromUser()
        {
            return GetEmailAddressFromUser(HttpContext.Current.User.Identity.Name);
        }

        // Get the email address from the user, using its login name
        public static string GetEmailAddressFromUser(string userLoginName)
        {
            // The address returned is the user's InternalEmail field.
            DTO.User user = UserServices.GetUserByLoginName(userLoginName);

            return user.InternalEmail;
        }

        #endregion

        #region CSS Functions

        /// <summary>
        /// Passes null settings, so this always yields the link to the default
        /// /Style/PortalCss.aspx.
        /// </summary>
        public static string GetHtmlCssLinkTag
        {
            get { return GetHtmlCssLink(null); }
        }

        /// <summary>
        /// Null settings, no active tab or an empty CssClass fall back to /Style/PortalCss.aspx.
        /// Otherwise each ~/ becomes /, so ~/Style/Blue.css becomes /Style/Blue.css. The path is
        /// appended to MSIEControls.Functions.GetCurrentFullURL inside a LINK tag.
        /// </summary>
        public static string GetHtmlCssLink(PortalSettings portalSettings)
        {
            string cssLink;

            //for files outside of portal web, ej. confirm registration
            if (portalSettings == null || portalSettings.ActiveTab == null)
                cssLink = "/Style/PortalCss.aspx";
            else
            {
                cssLink = portalSettings.ActiveTab.CssClass;

                if (StringFunctions.IsEmptyString(cssLink))
                    cssLink = "/Style/PortalCss.aspx";
                else
                    cssLink = cssLink.Replace("~/", "/");
            }

            return string.Format(
                "<LINK rel=\"stylesheet\" href=\"{0}\" type=\"text/css\">",
                MSIEControls.Functions.GetCurrentFullURL + cssLink);
        }

        #endregion

        #region Layout Functions

        /// <summary>
        /// Layouts 1 and 2 get the tall HomePage banner; any other number gets the low InfoPage
        /// banner.
        /// </summary>
        public static string GetDefaultBannerForLayout(int layout)
        {
            return (IsHeightLayout(layout)) ? "~/data/UploadedImages/Banners/BannerHeight/HomePage.jpg" : "~/data/UploadedImages/Banners/BannerLow/InfoPage.jpg";
        }

        public static bool IsHeightLayout(int layout)
        {
            switch(layout)
            {
                case 1:
                case 2:
                    return true;
                default:
                    return false;
            }
        }

        #endregion

        #region Path / Files

        /// <summary>
        /// Lower-cases the application root from MapPath and replaces it in physicalPath, matching
        /// case-sensitively, so the path should already be lower case. Example: root c:\site and
        /// path c:\site\data\a.jpg give ~\\data\a.jpg, then ~//data/a.jpg, then ~/data/a.jpg. Null
        /// input, an empty root or a path outside the root returns null.
        /// </summary>
        public static string ConvertPhysicalPathToVirtual(string physicalPath)
        {
            if (physicalPath != null)
            {
                string completePhysicalRoot = HttpContext.Current.Server.MapPath(HttpContext.Current.Request.ApplicationPath).ToLower();

                // If the physicalPath contains the completePhysicalRoot
                // Converts the completePhysicalRoot to a virtual path only
                if (physicalPath.IndexOf(completePhysicalRoot) >= 0 && completePhysicalRoot.Length != 0)
                    return physicalPath.Replace(completePhysicalRoot, "~\\").Replace("\\", "/").Replace("//", "/");
            }

            return null;
        }

        // Gets a DataSet with the files in a directory whose name match with the searchPattern
        // It is suitable to use the resulting DataSet as source for a DataGrid
        public static DataSet GetFilesFromDirectories(string[] folderPath, string searchPattern)
        {
            // Stays null, and is returned as null, until some folder exists; the table is created
            // once and rows from every existing folder go into it.
            DataSet ds = null;

            // searchPattern is a regular expression, and an empty pattern matches every file name.
            if (searchPattern == null)
                searchPattern = "";

            foreach (string currentFolderPath in folderPath)
            {
                DirectoryInfo folder = new DirectoryInfo(currentFolderPath);

                if (folder.Exists)
                {
                    if (ds == null)
                    {
                        ds = new DataSet();

                        DataTable dt = new DataTable("Files");
                        dt.Columns.Add("Name", typeof(string));
                        dt.Columns.Add("Extension", typeof(string));
                        dt.Columns.Add("Length", typeof(long));
                        dt.Columns.Add("DirectoryName", typeof(string));
                        dt.Columns.Add("DirectoryPath", typeof(string));
                        dt.Columns.Add("URLFromRoot", typeof(string));
                        dt.Columns.Add("FilePath", typeof(string));
                        dt.Columns.Add("CreationTime", typeof(DateTime));
                        dt.Columns.Add("LastAccessTime", typeof(DateTime));
                        dt.Columns.Add("LastWriteTime", typeof(DateTime));

                        ds.Tables.Add(dt);
                    }

                    // GetFiles lists only the files directly in the folder, not those in
                    // subfolders.
                    foreach (FileInfo file in folder.GetFiles())
                    {
                        if (Regex.IsMatch(file.Name, searchPattern))
                        {
                            // Lower-cased so ConvertPhysicalPathToVirtual can match its
                            // lower-cased root; the FilePath column keeps the original case.
                            string filePath = file.FullName.ToLower();

                            DataRow dr = ds.Tables[0].NewRow();
                            dr["Name"] = file.Name;
                            dr["Extension"] = file.Extension;
                            dr["Length"] = file.Length;
                            dr["DirectoryName"] = folder.Name;
                            dr["DirectoryPath"] = folder.FullName;
                            dr["URLFromRoot"] = ConvertPhysicalPathToVirtual(filePath);
                            dr["FilePath"] = file.FullName;
                            dr["CreationTime"] = file.CreationTime;
                            dr["LastAccessTime"] = file.LastAccessTime;
                            dr["LastWriteTime"] = file.LastWriteTime;

                            ds.Tables[0].Rows.Add(dr);
                        }
                    }
                }
            }

            return ds;
        }

        #endregion

        #region Tab Functions

        /// <summary>
        /// Returns the name of the first tab in the request's PortalSettings.DesktopTabs whose id
        /// matches, or an empty string when none does.
        /// </summary>
        public static string GetTabTitle(int tabId)
        {
            PortalSettings portalSettings = (PortalSettings)HttpContext.Current.Items["PortalSettings"];

            foreach (TabStripDetails portalTab in portalSettings.DesktopTabs)
                if (tabId == portalTab.TabId)
                    return portalTab.TabName;

            return "";
        }

        #endregion

        #region Exception functions
        /// <summary>
        /// Formats one exception's message and full type name under a heading. Header 1 gives
        /// "First InnerError Message"; any other value gives just "Error Message". SendErrorMail
        /// passes the nesting level, so only the first inner exception gets the prefix.
        /// </summary>
        public static string UnrollException(Exception myError, int header)
        {
            string result = "";
            string subject = "";

            switch (header)
            {
                case 1:
                    subject = "First Inner";
                    break;
            }
            subject = subject + "Error Message";

            result = @"
								{0}
								{1}
								{2}
				";
            result = String.Format(result, subject, myError.Message, myError.GetType().FullName);
            return result;
        }

        // Function to give html formated exceptions
        public static string UnrollExceptionHtml(Exception myError, int header)
        {
            string result = "";
            string subject = "";

            switch (header)
            {
                case 1:
                    subject = "First Inner";
                    break;
            }
            subject = subject + "Error Message";

            // {0} is the heading, {1} the message on a yellow row and {2} the full type name;
            // doubled quotes are verbatim-string escapes.
            result = @"
					<table width=""100%"" cellpading=""0"" cellspacing=""0"">
						<tr >
							<td class=""header"">
								{0}
							</td>
						</tr>
						<tr bgcolor=""yellow"">
							<td class=""message"">
								{1}
							</td>
						</tr>
						<tr>
							<td class=""header"">
								ErrorType
							</td>
						</tr>
						<tr>
							<td class=""message"">{2}
							</td>
						</tr>
						<tr>
							<td><hr></td>
						</tr>
					</table>
				";
            result = String.Format(result, subject, myError.Message, myError.GetType().FullName);
            return result;
        }

        // Sends a mail to the developers with the details of an error and its inner errors
        public static void SendErrorMail(Exception myError)
        {
            HttpContext context = HttpContext.Current;
            // Without a current HttpContext, the method returns before building or sending
            // anything.
            if (context == null)
                return;

            HttpRequest request = context.Request;
            string errorText = "Error in Path :" + request.Path;
            errorText = errorText + "\n\n Error Raw Url :" + request.RawUrl;
            errorText = errorText + "\n\n Error Url Referrer:" + request.UrlReferrer;

            // The mail is built and sent only when SuppressErrors is non-empty; concatenating with
            // "" turns a missing setting into an empty string.
            if ("" + Core.ExtendedConfigurationSettings.AppSettings["SuppressErrors"] != "")
            {
                // Walks the InnerException chain, level 0 for the thrown error and 1 for its first
                // inner one, appending each block and a separator line.
                for (int level = 0; myError != null; myError = myError.InnerException, level++)
                {
                    errorText += UnrollException(myError, level);
                    errorText += "\n\n-----------------------------------------------------------------------------";
                }

                // Replaces the colon so that host:8080 appears as host_8080 in the subject.
                string host = request.ServerVariables["HTTP_HOST"].Replace(':', '_');

                MailMessage errorMessage = new MailMessage();
                // The sender is the login name after its first backslash, plus @ and MailDomain. A
                // name with no backslash is used whole, since IndexOf returns -1 and the substring
                // starts at 0.
                errorMessage.From = context.User.Identity.Name.Substring(context.User.Identity.Name.IndexOf('\\') + 1) + "@" + Core.ExtendedConfigurationSettings.AppSettings["MailDomain"];
                errorMessage.Subject = "Portal " + host + " Error";
                errorMessage.Body = errorText;
                errorMessage.To = Core.ExtendedConfigurationSettings.AppSettings["DeveloperMail"];

                SmtpMail.SmtpServer = Core.ExtendedConfigurationSettings.AppSettings["MailSmtpServer"];
                SmtpMail.Send(errorMessage);
            }
        }
        #endregion

		public static string GetCurrentFullURL
        {
            get
            {
                HttpRequest Request = HttpContext.Current.Request;

                string result = Request.Url.GetLeftPart(UriPartial.Authority) + ((Request.ApplicationPath.Length == 1) ? string.Empty : Request.ApplicationPath);

				return result;
            }
        }

        // Select the item in the provided dropDownList that contains the value searched
        public static bool SelectItemInDropDownListByValue(DropDownList dropDownList, string selectedValueInDropDownList)
        {
            // FindByValue needs an exact value match; with no match the current selection is left
            // as it was and false is returned.
            ListItem selectedItem = dropDownList.Items.FindByValue(selectedValueInDropDownList);
            if (selectedItem != null)
            {
                int itemIndex = dropDownList.Items.IndexOf(selectedItem);
                dropDownList.SelectedIndex = itemIndex;

                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
