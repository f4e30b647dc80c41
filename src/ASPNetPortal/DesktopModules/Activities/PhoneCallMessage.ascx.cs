/*
 * Records a phone message taken for a portal user, mails it to that user and saves it as an event
 * and a task. On first load, Page_Load fills the recipient list with portal users, sets the
 * accepted day to today and the hour to now, and fills the priority list. On Save, SendMail builds
 * the HTML body through GetMailContent, which also collects the optional requests and priority
 * into the eventNote field. Only when a recipient is selected does the handler go on: it may
 * create a new person, calls GetContactIDs, then saves an event for the current user and a task
 * for the recipient, both appending eventNote as plain text. PrepareDate and ConvertTime turn time
 * boxes into dates and clear the flag that the custom validator reports. Picking a caller refills
 * the phone and mail boxes, and a client script shows the new-person panel while the lookup value
 * is "new".
 */
namespace ASPNetPortal.DesktopModules.Activities
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Reflection;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using Ixleria.Torlafen.Activities.Entities;
    using Ixleria.Torlafen.Activities.Shared;
    using Ixleria.Torlafen.Activities.Web;
    using Ixleria.Torlafen.Contacts.PublicEntities;
    using Ixleria.Torlafen.Contacts.Shared;
    using ASPNetPortal;
    using Dorledex.Components;
    using Dorledex.Core;
    using Ixleria.Torlafen.Activities.Services;
    using Ixleria.Torlafen.Contacts.Services;
    using ASPNetPortal.Components;
    using Contacts;
    using DateTimeFunctions = Ixleria.Torlafen.Activities.Shared.DateTimeFunctions;
    using PortalSecurity = ASPNetPortal.PortalSecurity;

    /// <summary>
    ///		Form for recording a received phone call message.
    ///	</summary>
    public partial class PhoneCallMessage : ActivityBaseWebForm
    {
        #region variables
        protected DropDownList lbPriority;
        protected DaySelector CallAcceptedDayCalendar;
        protected Label ContactDayLabel;
        protected DropDownList ContactChooserDropDownList;
        protected Label CallerLabel;
        protected Label CallerPhoneNumberLabel;
        protected TextBox CallerPhoneNumberTextBox;
        protected Label CallerMailLabel;
        protected ASPNetPortal.Components.UserControls.LabelEdit CallerMailLabelEdit;
        protected Label RepeatCallWhenLabel;
        protected DaySelector RepeatCallWhenCalendar;
        protected Label ResponseRequestedWhenLabel;
        protected DaySelector ResponseRequestedWhenCalendar;
        protected Label MeetingRequestedWhenLabel;
        protected DaySelector MeetingRequestedWhenCalendar;
        protected Label MessageContentLabel;
        protected ASPNetPortal.Components.UserControls.LabelEdit MessageContentLabelEdit;
        protected ASPNetPortal.Components.WebControls.TextAreaControl MessageNoteTextArea;
        protected Button SaveButton;
        protected Button StornoButton;
        protected Label CallAcceptedHourLabel;
        protected ASPNetPortal.Components.UserControls.LabelEdit CallAcceptedHourLabelEdit;
        protected Label RepeatCallWhenHoursLabel;
        protected Label RepeatCallWhenHoursLabelTo;
        protected ASPNetPortal.Components.UserControls.LabelEdit RepeatCallWhenHoursLabelEdit;
        protected ASPNetPortal.Components.UserControls.LabelEdit RepeatCallWhenHoursLabelEditTo;
        protected Label ResponseRequestedWhenHoursLabel;
        protected Label ResponseRequestedWhenHoursLabelTo;
        protected ASPNetPortal.Components.UserControls.LabelEdit ResponseRequestedWhenHoursLabelEdit;
        protected ASPNetPortal.Components.UserControls.LabelEdit ResponseRequestedWhenHoursLabelEditTo;
        protected Label MeetingRequestedWhenHoursLabel;
        protected ASPNetPortal.Components.UserControls.LabelEdit MeetingRequestedWhenHoursLabelEdit;
        protected CheckBox RepeatCallCheckBox;
        protected CheckBox ResponseRequestedCheckBox;
        protected CheckBox MeetingRequestedCheckBox;
        protected TextBox MeetingRequestedWhereTextBox;
        protected ASPNetPortal.Components.WebControls.TextAreaControl MessageDetailsTextArea;
        protected CustomValidator ValidTimeImputCustomValidator;
        protected ASPNetPortal.Components.UserControls.WebServiceLookup WebServiceLookupFirms;
        public EditPersonDetailSmallControl NewPerson;
        /// <summary>
        /// Stays -1 until Page_Load sets it from the "type" request value or the default
        /// phone-message activity id; SaveAsActivityForUser passes it to the Event.
        /// </summary>
        private int activityTypeId = -1;
        /// <summary>
        /// Flag indication that all Time values in form are valid.
        /// </summary>
        private bool allTimeValuesAreValid = true;
        /// <summary>
        /// Read from the service once per page instance and used as the type of the task built in
        /// SaveAsTask.
        /// </summary>
        private int taskTypeId = Ixleria.Torlafen.Activities.Services.ActivityTypeServices.GetPhoneCallMessageTaskID();
        /// <summary>
        /// Both ids start as Null and are passed as-is to the Event and Task constructors.
        /// </summary>
        private NullableGuid contactPersonId = NullableGuid.Null;
        private NullableGuid customerId = NullableGuid.Null;
        /// <summary>
        /// Holds the id returned by NewPerson.CreatePerson when the caller lookup value is "new".
        /// </summary>
        private Guid newContactPersonId;
        /// <summary>
        /// Built as HTML by GetMailContent during SendMail and read afterwards by both save
        /// methods, so the mail must be built earlier in the same postback. A page instance serves
        /// one request, so the field starts null each time.
        /// </summary>
        private string eventNote;
        #endregion

        #region methods
        #region event handlers

        #region events

        /// <summary>
        /// Page_Load
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on every request, postbacks included, so the binding expressions on these
            // captions are evaluated each time.
            DataBindLocalizedControls();

            // Hides the person control's toolbar and has it register its validator script;
            // OnPreRender refers to that script by the name ClientID + "_SetControlValidators".
            if (NewPerson != null)
            {
                NewPerson.ToolbarVisible = false;
                NewPerson.RegisterValidatorSettingsScript = true;
            }

            #region ActivyType
            // Request["type"] searches the query string, form, cookies and server variables; a
            // value that is not a number makes Convert.ToInt32 throw.
            if (Request["type"] != null)
                this.activityTypeId = Convert.ToInt32(Request["type"]);
            else
                this.activityTypeId = ActivityTypeServices.GetPhoneCallMessageActivityID();
            #endregion

            // Lists and defaults are filled only on the first load, so postbacks keep what the
            // user entered.
            if (!Page.IsPostBack)
            {
                #region FillAll
                // Each item shows the user name, and its value starts as the user's e-mail.
                PortalUser[] portalUsers = PortalUser.GetPortalUsers(true, true);

                this.ContactChooserDropDownList.DataTextField = "UserName";
                ContactChooserDropDownList.DataValueField = "UserEmail";
                this.ContactChooserDropDownList.DataSource = portalUsers;
                this.ContactChooserDropDownList.DataBind();

                // Relies on the items being in the same order as portalUsers, one per user. It
                // appends "|" and the user id, so an item value becomes "mail|42": SendMail uses
                // part 0 and SaveAsTask parses part 1 as the executor id.
                int counter = 0;
                foreach (ListItem item in this.ContactChooserDropDownList.Items)
                {
                    item.Value = item.Value + "|" + portalUsers[counter].UserId;
                    counter++;
                }

                // The hour is formatted as HH:mm with the cs-CZ culture, e.g. "09:05", the
                // two-part form that ConvertTime splits on ':'.
                CallAcceptedDayCalendar.SelectedDate 
                    = new Ixleria.Torlafen.Contacts.Support.NullableDateTime(System.DateTime.Today);
                CultureInfo czCulture = new CultureInfo("cs-CZ");
                CallAcceptedHourLabelEdit.Text
                    = System.DateTime.Now.ToString("HH:mm", czCulture.DateTimeFormat);
                #endregion

                // Called only on first load; calling it on a postback would append the four items
                // again.
                FillPriority();
            }
        }

        /// <summary>
        /// Runs after the click handlers. The onchange call passes the panel id, the select itself,
        /// the value 'new' and the person control's validator function, so the panel and its
        /// validators toggle together. Nothing is registered unless both controls exist.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            //JS pre skrytie
            if (WebServiceLookupFirms.DropDownListWSChooser != null && NewPerson != null)
            {
                RegisterSetPersonControlDisplayModeScript();
                WebServiceLookupFirms.DropDownListWSChooser.Attributes.Add("onchange", this.ClientID + "_SetControlDisplayModeVisibility('PersonContainerCell', this, 'new', " + NewPerson.ClientID + "_SetControlValidators);");
            }
        }
        #endregion events
        #endregion event handlers
        /// <summary>
        /// AttachLabelsToLabelEditControls
        /// </summary>
        private void AttachLabelsToLabelEditControls()
        {
            // Links each input to its caption label. OnInit calls this before the handlers are
            // wired and before Load.
            WebServiceLookupFirms.AttachedLabel = CallerLabel;
            CallAcceptedDayCalendar.AttachedLabel = ContactDayLabel;
            CallerMailLabelEdit.AttachedLabel = CallerMailLabel;
            RepeatCallWhenCalendar.AttachedLabel = RepeatCallWhenLabel;
            ResponseRequestedWhenCalendar.AttachedLabel = ResponseRequestedWhenLabel;
            MeetingRequestedWhenCalendar.AttachedLabel = MeetingRequestedWhenLabel;
            MessageContentLabelEdit.AttachedLabel = MessageContentLabel;
            CallAcceptedHourLabelEdit.AttachedLabel = CallAcceptedHourLabel;
            RepeatCallWhenHoursLabelEdit.AttachedLabel = RepeatCallWhenHoursLabel;
            RepeatCallWhenHoursLabelEditTo.AttachedLabel = RepeatCallWhenHoursLabelTo;
            ResponseRequestedWhenHoursLabelEdit.AttachedLabel = ResponseRequestedWhenHoursLabel;
            ResponseRequestedWhenHoursLabelEditTo.AttachedLabel = ResponseRequestedWhenHoursLabelTo;
            MeetingRequestedWhenHoursLabelEdit.AttachedLabel = MeetingRequestedWhenHoursLabel;
        }

        /// <summary>
        /// DataBindLocalizedControls
        /// </summary>
        private void DataBindLocalizedControls()
        {
            // The drop-down lists are not in this list; Page_Load binds them only on first load,
            // so this call does not rebind the user list on postbacks.
            this.ContactDayLabel.DataBind();
            this.CallAcceptedDayCalendar.DataBind();
            this.CallerLabel.DataBind();
            this.CallerPhoneNumberLabel.DataBind();
            this.CallerMailLabel.DataBind();
            this.CallerMailLabelEdit.DataBind();
            this.RepeatCallWhenLabel.DataBind();
            this.ResponseRequestedWhenLabel.DataBind();
            this.MeetingRequestedWhenLabel.DataBind();
            this.MessageContentLabel.DataBind();
            this.MessageContentLabelEdit.DataBind();
            this.MessageNoteTextArea.DataBind();
            this.SaveButton.DataBind();
            this.StornoButton.DataBind();
            this.CallAcceptedHourLabel.DataBind();
            this.CallAcceptedHourLabelEdit.DataBind();
            this.RepeatCallWhenHoursLabel.DataBind();
            this.RepeatCallWhenHoursLabelEdit.DataBind();
            this.ResponseRequestedWhenHoursLabel.DataBind();
            this.ResponseRequestedWhenHoursLabelEdit.DataBind();
            this.MeetingRequestedWhenHoursLabel.DataBind();
            this.MeetingRequestedWhenHoursLabelEdit.DataBind();
            this.ValidTimeImputCustomValidator.DataBind();
        }

        /// <summary>
        /// SenMail()
        /// </summary>
        /// <returns>true, if mail was sended</returns>
        private bool SendMail()
        {
            // Returns false and shows the failure message when no recipient is selected. Otherwise
            // it reports success and returns true once mail.SendMail returns.
            bool retValue = false;

            if (this.ContactChooserDropDownList.SelectedItem != null)
            {
                string mailSubject = this._["phoneCallMessageMailSubject"];
                // The part before '|' of an item value such as "mail|42" is the recipient address.
                string mailToAddress = this.ContactChooserDropDownList.SelectedItem.Value.Split('|')[0];
                // The sender is the current user's address, and the body comes from
                // PhoneCallMessage.htm in the current template folder. The two placeholders below
                // are replaced with the title text and the generated content.
                Mail mail = new Mail(mailSubject, mailToAddress, Coral.Components.Functions.GetEmailAddressFromUser(), Server.MapPath(ASPNetPortal.Functions.GetCurrentEmailTemplatesFolder + "/PhoneCallMessage.htm"));
                mail.BodyContentDynamicValues.Add("{PhoneCallMessageTitle}", this._["EmailTemplates_PhoneCallMessage_Title"]);
                // GetMailContent also appends to eventNote, which the save methods read later.
                mail.BodyContentDynamicValues.Add("{Content}", GetMailContent());
                mail.SendMail();
                Dorledex.Components.Functions.RegisterInformingFunction(this, this._["phoneCallMessageMailSentSuccessfullyMessage"]);
                retValue = true;
            }
            else
                Dorledex.Components.Functions.RegisterInformingFunction(this, this._["phoneCallMessageMailFailedErrorMessage1"]);

            return retValue;
        }

        /// <summary>
        /// GetMailContent()
        /// </summary>
        /// <returns>mail content</returns>
        private string GetMailContent()
        {
            // Builds the HTML body. Text typed by the user is HTML-encoded before it is inserted;
            // only fixed tags and resource texts go in unencoded.
            string mailContent = "";

            //CallAccepted
            mailContent += "<b>" + this._["phoneCallMessageMailBodyHeader"] + " ";
            // Prints the day, month and year unpadded, separated by dots.
            mailContent += CallAcceptedDayCalendar.SelectedDate.GetDateTime.ToString("d.M.yyyy") + " ";
            mailContent += ASPNetPortal.Functions.Nz(HttpUtility.HtmlEncode(CallAcceptedHourLabelEdit.Text), "",
                true, "");
            mailContent += "</b><br />"; ;

            string caller;

            // The caller text is chosen one of three ways: lookup value "new" gives the new
            // person's last and first name; the default item or an empty value gives the
            // missing-caller text; anything else gives links built from GetSelectedContact.
            if (WebServiceLookupFirms.Value == "new")
                caller = HttpUtility.HtmlEncode(NewPerson.TextBoxPersonLastName.Text + " " + NewPerson.TextBoxPersonFirstName.Text);
            else
                if (WebServiceLookupFirms.IsDefaultItemSelected || WebServiceLookupFirms.Value == "")
                    caller = this._["EmailTemplates_PhoneCallMessage_MissingCaller"];
                else
                {
                    // Stays empty if neither a person nor a firm resolves from the lookup value.
                    caller = string.Empty;

                    // Selekcia WL
                    IBasicHeadQuarters selectedFirm;
                    IBasicPerson selectedPerson;

                    GetSelectedContact(out selectedFirm, out selectedPerson);

                    string redirectPage;
                    // A person becomes a link to the person detail page, followed in parentheses
                    // by a link to the firm when one resolves too; a firm alone becomes a single
                    // link.
                    if (selectedPerson != null)
                    {
                        redirectPage = ShowPersonDetail.GetRedirectURL(selectedPerson.Id_Contact);
                        caller = string.Format("<a href=\"{0}\">{1}</a>", HttpUtility.HtmlEncode(redirectPage), HttpUtility.HtmlEncode(selectedPerson.Name));

                        // Personi ukazujem ako linku, pripadn v zatvorkach firmu
                        if (selectedFirm != null)
                        {
                            redirectPage = ShowFirmDetail.GetRedirectURL(selectedFirm.Id_Contact);
                            caller += " ( " + string.Format("<a href=\"{0}\">{1}</a>", HttpUtility.HtmlEncode(redirectPage), HttpUtility.HtmlEncode(selectedFirm.Name)) + " )";
                        }
                    }
                    else
                        if (selectedFirm != null)
                        {
                            redirectPage = ShowFirmDetail.GetRedirectURL(selectedFirm.Id_Contact);
                            caller = string.Format("<a href=\"{0}\">{1}</a>", HttpUtility.HtmlEncode(redirectPage), HttpUtility.HtmlEncode(selectedFirm.Name));
                        }
                }

            // caller is not encoded again here because its name and URL parts were already
            // encoded.
            mailContent += "<br /><b>" + this._["phoneCallMessageCallerLabelText"] + "</b> " + caller;


            //Caller PhoneNumber
            if (CallerPhoneNumberTextBox.Text != String.Empty)
                mailContent += "<br /><b>" + this._["phoneCallMessageCallerPhoneNumberLabelText"] + "</b> " + HttpUtility.HtmlEncode(CallerPhoneNumberTextBox.Text);

            //Caller Mail
            if (CallerMailLabelEdit.Text != String.Empty)
                mailContent += "<br /><b>" + this._["phoneCallMessageCallerMailLabelText"] + "</b> <a href=\"mailto:" + HttpUtility.HtmlEncode(CallerMailLabelEdit.Text) + "\">" + HttpUtility.HtmlEncode(CallerMailLabelEdit.Text) + "</a>";

            // The request lines below are appended to the eventNote field, not directly to
            // mailContent; they reach the mail only when eventNote is added further down.
            mailContent += "<br />";
            //RepeatCallLabel
            if (RepeatCallCheckBox.Checked)
            {
                // Appends with +=; a null field concatenates as an empty string. Each checked
                // option adds a line with its label and the checked-value text.
                eventNote += "<br /><b>" + this._["phoneCallMessageRepeatCallLabelText"] +
                    "</b> " + this._["phoneCallMessageMailCheckBoxCheckedTrueValue"];

                // Date and from-to hours are added only when a date is chosen; the hour texts are
                // encoded but not parsed here.
                if (!RepeatCallWhenCalendar.SelectedDate.IsNull)
                {
                    eventNote += "<br /><b>" +
                        this._["phoneCallMessageRepeatCallWhenLabelText"] + "</b> " +
                        RepeatCallWhenCalendar.SelectedDate.GetDateTime.ToString("d.M.yyyy");
                    eventNote += " " + ASPNetPortal.Functions.Nz(HttpUtility.HtmlEncode(RepeatCallWhenHoursLabelEdit.Text), "", true, "") +
                        " - " + ASPNetPortal.Functions.Nz(HttpUtility.HtmlEncode(RepeatCallWhenHoursLabelEditTo.Text), "", true, "") + "<br />";
                }
            }

            //ResponseRequestedCheckBox
            if (ResponseRequestedCheckBox.Checked)
            {
                eventNote += "<br /><b>" + this._["phoneCallMessageResponseRequestedLabelText"] +
                    "</b> " + this._["phoneCallMessageMailCheckBoxCheckedTrueValue"];

                if (!ResponseRequestedWhenCalendar.SelectedDate.IsNull)
                {
                    eventNote += "<br /><b>" +
                        this._["phoneCallMessageResponseRequestedWhenLabelText"] + "</b> " +
                        ResponseRequestedWhenCalendar.SelectedDate.GetDateTime.ToString("d.M.yyyy");
                    eventNote += " " + ASPNetPortal.Functions.Nz(HttpUtility.HtmlEncode(ResponseRequestedWhenHoursLabelEdit.Text), "", true, "") +
                        " - " + ASPNetPortal.Functions.Nz(HttpUtility.HtmlEncode(ResponseRequestedWhenHoursLabelEditTo.Text), "", true, "") + "<br />";
                }
            }

            //MeetingRequestedLabel
            if (MeetingRequestedCheckBox.Checked)
            {
                eventNote += "<br /><b>" + this._["phoneCallMessageMeetingRequestedLabelText"] +
                    "</b> " + this._["phoneCallMessageMailCheckBoxCheckedTrueValue"];

                if (!MeetingRequestedWhenCalendar.SelectedDate.IsNull)
                {
                    eventNote += "<br /><b>" +
                        this._["phoneCallMessageMeetingRequestedWhenLabelText"] + "</b> " +
                        MeetingRequestedWhenCalendar.SelectedDate.GetDateTime.ToString("d.M.yyyy"); ;
                    // A meeting has a single hour plus a place. An empty place falls back to the
                    // phoneCallMessageMailEmptyValue text.
                    eventNote += " " + HttpUtility.HtmlEncode(MeetingRequestedWhenHoursLabelEdit.Text);

                    eventNote += "<br /><b>" +
                        this._["phoneCallMessageMeetingRequestedWhereTextBoxText"] + "</b> " +
                        ASPNetPortal.Functions.Nz(HttpUtility.HtmlEncode(MeetingRequestedWhereTextBox.Text),
                            this._["phoneCallMessageMailEmptyValue"], true, "");
                    eventNote += "<br />";
                }
            }

            // The list value (0 to 3, from FillPriority) is cast straight to Task.Priorities. ASAP
            // and High are wrapped in a red span, which both save methods strip out again.
            Task.Priorities priority = (Task.Priorities)Convert.ToInt32(lbPriority.SelectedItem.Value);
            if ((priority.Equals(Task.Priorities.ASAP)) || (priority.Equals(Task.Priorities.High)))
                eventNote += "<br /><b>Priorita: <span style='color:red;'>" + lbPriority.SelectedItem.Text + "</span></b>";
            else
                eventNote += "<br /><b>Priorita:</b> " + lbPriority.SelectedItem.Text;


            // eventNote goes into the mail here and also stays in the field for the saves.
            mailContent += eventNote;

            //MessageContentLabel
            mailContent += "<br /><br /><b>" + this._["phoneCallMessageMessageContentLabelText"] + "</b> " + HttpUtility.HtmlEncode(MessageContentLabelEdit.Text);

            //MessageDetailsLabel
            if (MessageDetailsTextArea.Text != String.Empty)
            {
                mailContent += "<br /><br /><b>" + this._["phoneCallMessageMessageDetailsLabelText"] + "</b>";
                // Newlines become <br /> only after encoding, so the added tags are not escaped.
                mailContent += "<br />" + HttpUtility.HtmlEncode(MessageDetailsTextArea.Text).Replace("\n", "<br />");
            }

            //MessageNoteLabel
            if (MessageNoteTextArea.Text != String.Empty)
            {
                mailContent += "<br /><br /><b>" + this._["phoneCallMessageNoteLabelText"] + "</b>";
                mailContent += "<br />" + HttpUtility.HtmlEncode(MessageNoteTextArea.Text).Replace("\n", "<br />");
            }

            return mailContent;
        }

        /// <summary>
        /// Parses contact IDs from control inputs and sets it to current page member variables.
        /// </summary>
        private void GetSelectedContact(out IBasicHeadQuarters firm, out IBasicPerson person)
        {
            // Value has the form "first" or "first|second". Example: "F|P" with F a firm and P a
            // person gives both. "P" with P a person gives that person. "P|X" with P a person and
            // X not a Guid gives neither, because a person is taken from the first part only when
            // there is a single part.
            firm = null;
            person = null;

            // beriem do uvahy, selekciu firmy WL
            if (!WebServiceLookupFirms.IsDefaultItemSelected && WebServiceLookupFirms.Value != string.Empty)
            {
                string[] ids = WebServiceLookupFirms.Value.Split('|');

                IBasicContact contact = null;

                if ((ids[0] != string.Empty) && (Dorledex.Core.ConvertFunctions.IsConvertibleToGuid(ids[0])))
                {
                    contact = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(new Guid(ids[0]));
                    if ((contact is IBasicPerson) && (ids.Length == 1))
                        person = contact as IPerson;
                    else if (contact is IBasicHeadQuarters)
                        firm = contact as IBasicHeadQuarters;
                }

                // A person found in the second part replaces any person set from the first part;
                // parts that are not Guids are ignored.
                if ((ids.Length > 1) && (ids[1] != string.Empty) && (Dorledex.Core.ConvertFunctions.IsConvertibleToGuid(ids[1])))
                {
                    contact = Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(new Guid(ids[1]));
                    if (contact is IBasicPerson)
                        person = contact as IBasicPerson;
                }
            }
        }

        #region SaveCurrentPageAction

        /// <summary>
        /// Saves an event owned by the current portal user, from the accepted day and hour to now.
        /// Returns null when page validation fails, and the Save handler then stops before creating
        /// the task.
        /// </summary>
        private Ixleria.Torlafen.Activities.Entities.IEvent SaveAsActivityForUser()
        {
            IEvent activities = null;
            IEvent eventToAdd = null;

            NullableDateTime endDateTime = new NullableDateTime(DateTime.Now);
            NullableDateTime startDateTime;

            //Nastavit hodnotu pre PortalSecurity.UserId
            int employeeIDCreator = PortalSecurity.UserId;
            string eventName = this._["phoneCallMessageCallMessageGiven"] + MessageContentLabelEdit.Text;
            string content = MessageDetailsTextArea.Text;
            string note = MessageNoteTextArea.Text;

            // Parsing the hour first matters: Validate below runs the custom validator, which
            // reads the flag ConvertTime has just updated.
            startDateTime = DateTimeFunctions.GetDateFromString(CallAcceptedDayCalendar.Text);
            startDateTime = PrepareDate(startDateTime, CallAcceptedHourLabelEdit);

            this.Page.Validate();
            if (this.Page.IsValid)
            {
                bool allDay = false;

                Event.EventDisplayTypes displayType = Event.EventDisplayTypes.NonWorking;
                string explanation = string.Empty;

                //in this case, values are same for people and firms
                int reminderTiming = -1;

                // Turns eventNote into plain text: <br /> becomes a newline, the bold and span
                // tags are removed, and HtmlDecode undoes the encoding. Example: "<br /><b>X</b>
                // a&amp;b" becomes "\nX a&b". The replacements are stored back into the field, but
                // the decode is not.
                if (eventNote != null)
                {
                    eventNote = eventNote.Replace("<br />", "\n");
                    eventNote = eventNote.Replace("&nbsp;", " ");
                    eventNote = eventNote.Replace("<b>", "");
                    eventNote = eventNote.Replace("</b>", "");
                    eventNote = eventNote.Replace("<span style='color:red;'>", "");
                    eventNote = eventNote.Replace("</span>", "");

                    content = content + "\n" + HttpUtility.HtmlDecode(eventNote);
                }

                eventToAdd = new Event(employeeIDCreator, eventName, content,
                    note, activityTypeId,
                    reminderTiming, customerId,
                    contactPersonId, 
                    startDateTime, endDateTime, allDay, displayType, explanation);

                activities = EventServices.CreateEvent(eventToAdd);
            }
            return activities;
        }

        /// <summary>
        /// Saves a task assigned to the chosen recipient. Every date starts empty except the
        /// callback, which this method may set from the form.
        /// </summary>
        private Ixleria.Torlafen.Activities.Entities.ITask SaveAsTask()
        {
            ITask taskExist = null;
            ITask taskToAdd = null;

            NullableDateTime endDateTime = new NullableDateTime("");
            NullableDateTime accomplishedDateTime = new NullableDateTime("");
            NullableDateTime startDateTime = new NullableDateTime("");
            NullableDateTime dueDateTime = new NullableDateTime("");
            NullableDateTime callBack = new NullableDateTime("");

            string eventName = MessageContentLabelEdit.Text;
            string content = MessageDetailsTextArea.Text;
            string note = MessageNoteTextArea.Text;
            int reminderTiming = -1;

            int executorId;
            string values;
            byte percentComplete = 0;
            Task.Priorities priority;

            // SendMail has already checked that an item is selected; part 1 of "mail|42" is the
            // executor id, 42.
            values = ContactChooserDropDownList.SelectedItem.Value;
            executorId = Convert.ToInt32(values.Split('|')[1]);

            priority = (Task.Priorities)Convert.ToInt32(lbPriority.SelectedItem.Value);

            // Repeat only: the repeat-call date and hour become the callback. Response requested,
            // with or without repeat: the response date and hour are used. Neither: the callback
            // stays empty. The meeting option never sets it.
            if (RepeatCallCheckBox.Checked && !ResponseRequestedCheckBox.Checked)
            {
                callBack = DateTimeFunctions.GetDateFromString(RepeatCallWhenCalendar.Text);
                callBack = PrepareDate(callBack, RepeatCallWhenHoursLabelEdit);
            }
            else if (!RepeatCallCheckBox.Checked && ResponseRequestedCheckBox.Checked ||
                        RepeatCallCheckBox.Checked && ResponseRequestedCheckBox.Checked)
            {
                callBack = DateTimeFunctions.GetDateFromString(ResponseRequestedWhenCalendar.Text);
                callBack = PrepareDate(callBack, ResponseRequestedWhenHoursLabelEdit);
            }

            // By now SaveAsActivityForUser has already removed the tags, so only the decode has
            // any effect; both records get the same appended text.
            if (eventNote != null)
            {
                eventNote = eventNote.Replace("<br />", "\n");
                eventNote = eventNote.Replace("&nbsp;", " ");
                eventNote = eventNote.Replace("<b>", "");
                eventNote = eventNote.Replace("</b>", "");
                eventNote = eventNote.Replace("<span style='color:red;'>", "");
                eventNote = eventNote.Replace("</span>", "");

                content = content + "\n" + HttpUtility.HtmlDecode(eventNote);
            }

            taskToAdd = new Task(executorId, eventName, content, note, taskTypeId,
                reminderTiming, customerId, contactPersonId,
                accomplishedDateTime, callBack, percentComplete, 
                startDateTime, endDateTime, dueDateTime, priority);

            // No validation runs here; the result of CreateTask is returned as-is.
            taskExist = TaskServices.CreateTask(taskToAdd);
            return taskExist;
        }

        #endregion SaveCurrentPageAction

        /// <summary>
        /// FillPriority
        /// </summary>
        private void FillPriority()
        {
            // Values 0 to 3 match the casts in GetMailContent and SaveAsTask; index 2, the Medium
            // text, is selected by default.
            lbPriority.Items.Add(new ListItem(this._["phoneCallMessagePriorityASAP"], 0.ToString()));
            lbPriority.Items.Add(new ListItem(this._["phoneCallMessagePriorityHigh"], 1.ToString()));
            lbPriority.Items.Add(new ListItem(this._["phoneCallMessagePriorityMedium"], 2.ToString()));
            lbPriority.Items.Add(new ListItem(this._["phoneCallMessagePriorityLow"], 3.ToString()));
            lbPriority.SelectedIndex = 2;
        }

        /// <summary>
        /// Attach time value from time control to given date.
        /// </summary>
        /// <param name="date">Given date to attach time to.</param>
        /// <param name="timeControl">Time control which have value in form "hh:mm".</param>
        /// <returns>Null date, if given date was null, else date with new time value.</returns>
        private NullableDateTime PrepareDate(NullableDateTime date, Control timeControl)
        {
            // Reads the public Text property by reflection, ignoring case, so any text-bearing
            // control works. If the control has no such property, GetValue on a null PropertyInfo
            // throws, the catch swallows it and the time stays empty.
            NullableDateTime preparedDate = date;
            Type ctlType = timeControl.GetType();
            string timeValue = "";

            try
            {
                PropertyInfo prop = ctlType.GetProperty("Text",
                    BindingFlags.GetProperty | BindingFlags.Instance |
                    BindingFlags.IgnoreCase | BindingFlags.Public);
                timeValue = (string)prop.GetValue(timeControl, null);
            }
            catch {}

            // A null date comes back unchanged and an empty time leaves the date as parsed;
            // otherwise the span is added, so a date at midnight plus "14:30" becomes 14:30 that
            // day.
            if (!date.IsNull)
            {
                DateTime dateTime = date.GetDateTime;
                if (timeValue != string.Empty)
                {
                    TimeSpan hourMinuteTime = this.ConvertTime(timeValue);
                    dateTime = dateTime.Add(hourMinuteTime);
                }
                preparedDate = new NullableDateTime(dateTime);
            }

            return preparedDate;
        }

        private TimeSpan ConvertTime(string time)
        {
            int hour = 0;
            int minute = 0;

            // An empty text, or one without exactly one ':', such as "1430" or "14:30:00", gives a
            // zero span and leaves the flag alone. The flag is only ever cleared, never set back
            // to true, within a request.
            if (time != string.Empty)
            {
                string[] timeComponents = time.Split(':');
                if (timeComponents.Length == 2)
                {
                    // Only an hour of 24 or more marks the form invalid. Minutes are not
                    // range-checked. A non-numeric part fails validation and yields a zero
                    // span. Example: "14:30" gives 14 h 30 min, and "25:00" gives a
                    // 1 day 1 h span with the flag cleared.
                    if (int.TryParse(timeComponents[0], out hour) && int.TryParse(timeComponents[1], out minute))
                        allTimeValuesAreValid &= (hour < 24);
                    else
                    {
                        allTimeValuesAreValid = false;
                        hour = 0;
                        minute = 0;
                    }
                }
            }

            // TimeSpan carries overflow into larger units, so "10:90" gives 11 h 30 min.
            return new TimeSpan(hour, minute, 0);
        }

        /// <summary>
        /// contactPerson redirect (and setting params)
        /// </summary>
        public static void Redirect(ASPNetPortal.PortalModuleControl control,
            Hashtable contextParams)
        {
            // Opens this form through the module control, passing the given parameters on.
            control.Redirect(typeof(PhoneCallMessage), contextParams);
        }

        

        #region event handlers
        #region events

        /// <summary>
        /// Invoked when 'Save' button is pushed.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event args.</param>
        private void SaveButton_OnClick(Object sender, EventArgs e)
        {
            //email to addressee
            bool mailSended = SendMail();

            //activityForUser
            if (mailSended)
            {
                // The mail is sent before anything is saved. The order is then: create the new
                // person if chosen, call GetContactIDs, save the event, save the task. If the
                // event or the task comes back null, the handler returns and the page stays open;
                // GoBack runs only after both succeed.
                if (WebServiceLookupFirms.Value == "new")
                {
                    newContactPersonId = NewPerson.CreatePerson(Ixleria.Torlafen.Contacts.Support.NullableGuid.Null);
                }
                GetContactIDs();

                IEvent activityForUser = SaveAsActivityForUser();
                if (activityForUser == null)
                    return;

                ITask taskForUser = SaveAsTask();
                if (taskForUser == null)
                    return;

                GoBack();
            }
        }

        /// <summary>
        /// Invoked when 'Storno' button is pushed.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event args.</param>
        private void StornoButton_OnClick(Object sender, EventArgs e)
        {
            // Leaves without sending mail or saving anything.
            GoBack();
        }

        /// <summary>
        /// Invoked when server validation for main page validator is needed.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event args.</param>
        private void ValidTimeImputCustomValidator_OnServerValidate(Object sender, ServerValidateEventArgs e)
        {
            // The flag starts true, so this passes unless ConvertTime has already rejected a time
            // earlier in the same request.
            e.IsValid = allTimeValuesAreValid;
        }

        #endregion events

        /// <summary>
        /// Registers script to main page, which notify WebServiceLookupPerson and NewPerson 
        /// that which one shoud be shown.
        /// </summary>
        private void RegisterSetPersonControlDisplayModeScript()
        {
            // The function looks up controlId. A null select disables the validators. When an
            // option is selected, the element is shown and the validators enabled if the option
            // value matches comparedValue ignoring case; otherwise the element is hidden and the
            // validators disabled. The onload hook runs it once so the first view matches the
            // current selection.
            string jsFunctionString = @"
                      <script type='text/javascript'>
                      // <![CDATA[
                      <!--
                      function " + this.ClientID + @"_SetControlDisplayModeVisibility(controlId, callerSelectControl, comparedValue, validatorsSettingsFunction)
                      {
                        var oControl = document.getElementById(controlId);  
                        //alert('Function called'); 
                        
                        if(callerSelectControl == null)
                        {
                          if(typeof(validatorsSettingsFunction) == 'function')
                          {
                            validatorsSettingsFunction(false);
                          }
                        } 
  
                        if(oControl && callerSelectControl)
                        {
                          //alert('Destination control found');
                          if(callerSelectControl.selectedIndex != -1)
                          {
                            //alert('Some item is selected');
                            var oSelOption = callerSelectControl.options[callerSelectControl.selectedIndex];
      
                            if(oSelOption)
                            {
                              //alert('Selected item found');
                              if(oSelOption.value.toLowerCase() == comparedValue.toLowerCase())
                              {
                                //alert('Selected item value is same as compared value => show destination control');
                                oControl.style.display = '';
          
                                if(typeof(validatorsSettingsFunction) == 'function')
                                {
                                  //alert('Enabling validators');
                                  validatorsSettingsFunction(true);
                                }
                              }
                              else
                              {
                                //alert('Selected item value is different from compared value => hide destination control');
                                oControl.style.display = 'none'; 
          
                                if(typeof(validatorsSettingsFunction) == 'function')
                                {
                                  //alert('Disabling validators');
                                  validatorsSettingsFunction(false);
                                }
                              }
                            }
                          }      
                        }
                      }

                      window.attachEvent('onload', function() {" +
                          this.ClientID + @"_SetControlDisplayModeVisibility('PersonContainerCell', document.getElementById('" +
                          WebServiceLookupFirms.DropDownListWSChooser.ClientID + @"'), 'new', " +
                          NewPerson.ClientID + @"_SetControlValidators);});
                      //-->
                      // ]]>
                      </script>
                      ";

            // Registered under a key built from ClientID, so the block is added only once per page
            // even if this runs more than once.
            this.Page.RegisterClientScriptBlock(this.ClientID + "_PersonControlDisplayModeScript",
                jsFunctionString);
        }

        /// <summary>
        /// This call is required by the ASP.NET Web Form Designer.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //

            this.AttachLabelsToLabelEditControls();

            // Handlers are wired here before base.OnInit; the labels are attached just before.
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            this.StornoButton.Click += new System.EventHandler(this.StornoButton_OnClick);
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_OnClick);
            this.ValidTimeImputCustomValidator.ServerValidate += new ServerValidateEventHandler(ValidTimeImputCustomValidator_OnServerValidate);
            this.WebServiceLookupFirms.SelectedIndexChanged += new EventHandler(WebServiceLookupFirms_SelectedIndexChanged);
        }

        /// <summary>
        /// Clears phone and mail first, then fills them from the firm and then from the person.
        /// Where both have a value the person's wins, and a missing value leaves the box empty or
        /// keeps the firm's.
        /// </summary>
        void WebServiceLookupFirms_SelectedIndexChanged(object sender, EventArgs e)
        {
            CallerPhoneNumberTextBox.Text = CallerMailLabelEdit.Text = string.Empty;
            IBasicPerson person;
            IBasicHeadQuarters firm;
            GetSelectedContact(out firm, out person);
            if (firm != null)
            {
                if (firm.Phone != null) CallerPhoneNumberTextBox.Text = firm.Phone.Number;
                if (firm.Email != null) CallerMailLabelEdit.Text = firm.Email.Address;
            }
            if (person != null)
            {
                if (person.Phone != null) CallerPhoneNumberTextBox.Text = person.Phone.Number;
                if (person.Email != null) CallerMailLabelEdit.Text = person.Email.Address;
            }
        }
        #endregion event handlers
        #endregion methods
    }
}
