/*
 * Handles the dialog shown when a business opportunity changes phase. The opportunity is loaded in
 * the constructor from the query string, and its phase state is read on every load. Save then
 * branches on that state: a realized phase can create a project and send notification mails, and a
 * cancelled phase stores the cancellation reason and can disable the opportunity's activities. A
 * task can be created in either case, and contract user fields are saved when the license allows.
 * Pre-render registers client script that shows or hides the task and project tables and switches
 * their validators on or off to match the checkboxes.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNetPortal;
using ASPNetPortal.Components;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Invoicing.Services;
using Dorledex.Components;
using Dorledex.Projects.Entities;
using Dorledex.Projects.Services;
using CustomisationDesktopModules = Dorledex.DesktopModules.Customization;
using NullableTypes = Ojb.Net.Facade.NullableTypes;

namespace ASPNetPortal.DesktopModules.Activities
{
	/// <summary>
	/// Summary description for BusinessOpportunityPhaseChangedControl.
	/// </summary>
	public abstract class BusinessOpportunityPhaseChangedControl : PortalModuleControl
	{
    protected System.Web.UI.WebControls.TextBox Description;
    protected System.Web.UI.WebControls.Button ButtonSave;
    protected System.Web.UI.WebControls.DropDownList Reason;
    protected Dorledex.DesktopModules.Customization.UserFieldLoaderControl UserFieldContractName;
    protected Dorledex.DesktopModules.Customization.UserFieldLoaderControl UserFieldDivision;
    protected Dorledex.DesktopModules.Customization.UserFieldLoaderControl UserFieldContractInvoicingAmount;
    protected Dorledex.DesktopModules.Customization.UserFieldLoaderControl UserFieldContractInvoicing;
    protected Dorledex.DesktopModules.Customization.UserFieldLoaderControl UserFieldContractAmount;
    protected Dorledex.DesktopModules.Customization.UserFieldLoaderControl UserFieldContractRisk;
    protected Dorledex.DesktopModules.Customization.UserFieldLoaderControl UserFieldContractEndWorkDate;
    protected Dorledex.DesktopModules.Customization.UserFieldLoaderControl UserFieldContractStartWorkDate;
    protected Dorledex.DesktopModules.Customization.UserFieldLoaderControl UserFieldContractEndDate;
    protected Dorledex.DesktopModules.Customization.UserFieldLoaderControl UserFieldContractStartDate;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Br1;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Br2;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Br3;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Br4;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Br5;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Br6;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Br7;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Br8;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Br9;
    protected System.Web.UI.HtmlControls.HtmlGenericControl Br10;
    protected System.Web.UI.HtmlControls.HtmlTable TableTask;
    protected System.Web.UI.WebControls.CheckBox CheckBoxCreateTask;
    protected System.Web.UI.WebControls.CheckBox CheckBoxCancelActivities;
    protected System.Web.UI.WebControls.Label LabelDeadLine;
    protected System.Web.UI.WebControls.Label LabelContractInfo;
    protected Ixleria.Torlafen.Activities.Web.DaySelector DaySelectorDeadLine;
    protected ASPNetPortal.Components.WebControls.TextAreaControl TextAreaControlTaskText;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqTaskText;
    protected System.Web.UI.WebControls.RequiredFieldValidator reqTaskTextStar;
    protected ASPNetPortal.Components.UserControls.LabelEdit NameLabelEdit;
    protected ASPNetPortal.Components.UserControls.LabelEdit BudgetLabelEdit;
    protected System.Web.UI.WebControls.Label LabelBudget;
    protected System.Web.UI.WebControls.Label LabelName;
    protected System.Web.UI.WebControls.DropDownList DropDownListGroups;
    protected System.Web.UI.HtmlControls.HtmlTable TableProject;
    protected System.Web.UI.WebControls.CheckBox CheckBoxCreateProject;

		/// <summary>
		/// Opportunity being edited, resolved once per request in the constructor and shared by
		/// every handler; Page_Load, FillDropDowns, the save paths and the user-field loaders all
		/// read or write this one instance.
		/// </summary>
		private readonly IBusinessOpportunity bo;
		/// <summary>
		/// Phase state copied from the opportunity on each load, including postbacks, so
		/// ButtonSave_Click can pick its branch; it keeps the enum default when no opportunity was
		/// found.
		/// </summary>
		protected BusinessOpportunityPhase.States phaseState;
		/// <summary>
		/// Row holding the primary group selector; Page_Load shows it only when the opportunity
		/// primary group license option is present.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableRow tdPrimaryGroup;


		public BusinessOpportunityPhaseChangedControl()
		{
			// Prefixing "0" makes a missing parameter parse as 0 and leaves numbers unchanged,
			// e.g. "12" becomes "012" and parses to 12; any non-digit text still makes int.Parse
			// throw a FormatException.
			int ID = int.Parse("0" + System.Web.HttpContext.Current.Request.QueryString["id_BusinessOpportunity"]);
			this.bo = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(ID);
		}


		#region Page Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The state is only copied when an opportunity was found.
			if (this.bo != null)
				this.phaseState = this.bo.Phase.State;
			// Dropdowns, description and budget are filled only on the first request; on postback
			// the posted values and view state are kept.
			if (!Page.IsPostBack)
			{
				this.FillDropDowns();
				this.Description.Text = this.bo.CancelationReasonText;
				this.BudgetLabelEdit.Text = this.bo.ExpectedCosts.ToString();
			}
	
			// Evaluated on every request, so the row's visibility follows the current license and
			// not view state.
			bool opportunityPrimaryGroupEnabled = Talteria.CRM.Core.Licensing.License.CustomizationLevel2.Contains(Talteria.CRM.Core.Licensing.License.EnumCustomizationLevel2.OpportunityPrimaryGroupEnabled);
			tdPrimaryGroup.Visible = opportunityPrimaryGroupEnabled;
        }
		#endregion

		#region Methods
		#region OnPreRender
		protected override void OnPreRender(EventArgs e)
		{
			// Registered first so the clickCheck function exists before the onclick attributes
			// added below can call it.
			this.registerJS();
      string ClientIDs;

      Talteria.CRM.Core.Entities.Feature opportunityReasons = Talteria.CRM.Core.Entities.FeatureCollection.Instance[Talteria.CRM.Core.Entities.FeatureType.BusinessOpportunityReasons];
      // The createTaskChecked and reasonIDs script variables are only emitted while the
      // opportunity reasons feature is enabled.
      if(opportunityReasons.IsEnabled)
      {
         string enabled = opportunityReasons.IsEnabled?"1":"0";
			
			// Writes the reason feature's Id_Reason parameter into a JavaScript string literal.
			ClientIDs = @"
			<script  language=""javascript"">
        var createTaskChecked = " + enabled + @";
        var reasonIDs = '" + opportunityReasons["Id_Reason"].Value + @"';
      </script>";

			 // The "phasetype" key means the page emits this block at most once, even if
			 // pre-render runs for several instances.
			 Page.RegisterClientScriptBlock("phasetype",ClientIDs);
          
          System.Collections.ICollection collection = Talteria.CRM.Core.Entities.FeatureCollection.Instance[Talteria.CRM.Core.Entities.FeatureType.BusinessOpportunityReasons].Parameters;
          }
		
			#region AddAttributes
		// Passes the server-generated client IDs so the script finds the checkbox and its table
		// whatever naming container the control sits in.
		CheckBoxCreateTask.Attributes.Add("onclick", "clickCheck('" + CheckBoxCreateTask.ClientID + "','" + TableTask.ClientID + "')");
		// Hidden on the server as well, so after a postback with the box unchecked the table
		// starts hidden without waiting for a click.
		if(!CheckBoxCreateTask.Checked)
			 TableTask.Style.Add("display","none");
			
		CheckBoxCreateProject.Attributes.Add("onclick", "clickCheck('" + CheckBoxCreateProject.ClientID + "','" + TableProject.ClientID + "')");
		if(!CheckBoxCreateProject.Checked)
			 TableProject.Style.Add("display","none");
			#endregion

      // The button caption is localized on every render, so a language change applies at once.
      ButtonSave.Text = Talteria.CRM.Core.Localization.Translator.ReturnLocString("Activities_BOPhaseChanged_Save");
    }
		#endregion


		/// <summary>
		/// Binds both dropdowns; it is called only on the first request because DataBind would
		/// reset the user's selection.
		/// </summary>
		private void FillDropDowns()
		{
			DataTable cancelationReasons = BusinessOpportunityServices.GetBOCancelationReasons();

			this.Reason.DataSource = cancelationReasons;
			this.Reason.DataTextField = "Value";
			this.Reason.DataValueField = "id_item";
			this.Reason.DataBind();

			// Concatenating with an empty string turns the stored reason id into text for a value
			// match, so the opportunity's saved reason is preselected.
			Dorledex.Components.Functions.SelectItemInDropDownListByValue(this.Reason, this.bo.CancelationReasonId+"");

			
			// Guarded because the group list may be missing from the markup.
			if (DropDownListGroups != null)
			{
				DropDownListGroups.DataSource = InvoiceServices.GetAllGroups();
				DropDownListGroups.DataTextField = "PGName";
				DropDownListGroups.DataValueField = "PGId";
				DropDownListGroups.DataBind();
				// Inserted after DataBind, which would otherwise clear it; this blank entry with
				// value "0" is what CreateProject parses when no group is picked.
				DropDownListGroups.Items.Insert(0, new ListItem("","0"));
			}
		}



		#region RegisterJS

		/// <summary>
		/// Emits the client functions that toggle the task and project tables. String.Format fills
		/// the placeholders: {0} is the task checkbox, {1} to {3} are the deadline, task text and
		/// task star validators, {4} is the project checkbox, and {5} and {6} are the name and
		/// budget validators. Literal JavaScript braces are doubled so Format leaves them as single
		/// braces. Validators are switched through ValidatorEnable only when the ASP.NET client
		/// validation script has defined it, and on window load setCheckBox brings them into line
		/// with the checkboxes' current state.
		/// </summary>
		private void registerJS()
		{
			string scriptString = @"
			<script  language=""javascript"">
			<!--
			  function clickCheck(check,div)
        {{
					var checkbox = document.all[check];
					var table = document.all[div];
					if(checkbox.checked)
          {{
						table.style.display = 'inline';
            if(check == '{0}')
            {{
              SetRequiredForTask(true);
            }}
            else if(check == '{4}')
            {{
              SetRequiredForProject(true);
            }}
					}}
					else
          {{
						table.style.display = 'none';
            if(check == '{0}')
            {{
              SetRequiredForTask(false);
            }}
            else if(check == '{4}')
            {{
              SetRequiredForProject(false);
            }}
					}}
				}}
        
        function SetRequiredForTask(isEnabled)
        {{
          var validatorsArray = new Array();
                          
          validatorsArray[0] = '{1}';
          validatorsArray[1] = '{2}';
          validatorsArray[2] = '{3}';
          
          if((typeof(ValidatorEnable) != 'undefined') && (typeof(ValidatorEnable) == 'function'))
          {{
            for(i = 0; i < validatorsArray.length; i++)
            {{                                                      
              var oValidator = document.getElementById(validatorsArray[i]);

              if(oValidator)
              {{
                ValidatorEnable(oValidator, isEnabled);
              }}                            
            }}
          }}
        }}

        function SetRequiredForProject(isEnabled)
        {{
          var validatorsArray = new Array();
                          
          validatorsArray[0] = '{5}';
          validatorsArray[1] = '{6}';
          if((typeof(ValidatorEnable) != 'undefined') && (typeof(ValidatorEnable) == 'function'))
          {{
            for(i = 0; i < validatorsArray.length; i++)
            {{                                                      
              var oValidator = document.getElementById(validatorsArray[i]);

              if(oValidator)
              {{
                ValidatorEnable(oValidator, isEnabled);
              }}                            
            }}
          }}
        }}
			
				function setCheckBox()
        {{
					var check = document.all['{0}'];
					var checkProject = document.all['{4}'];

          if(check != null)
          {{
					  SetRequiredForTask(check.checked);					
          }}

          if(checkProject != null)
          {{
            SetRequiredForProject(checkProject.checked);					
          }}
				}}
		
				window.attachEvent('onload',setCheckBox);

        -->
				</script>
				";

			// Reads client IDs here in pre-render, after the controls are in the page hierarchy,
			// so the IDs match what is rendered.
			scriptString = String.Format(scriptString, CheckBoxCreateTask.ClientID, DaySelectorDeadLine.txtDate.RequiredField.ClientID, reqTaskText.ClientID, reqTaskTextStar.ClientID,CheckBoxCreateProject.ClientID,NameLabelEdit.RequiredField.ClientID,BudgetLabelEdit.RequiredField.ClientID);

			// The "clickCheck" key keeps the block from being registered twice on one page.
			this.Page.RegisterClientScriptBlock("clickCheck", scriptString);
		}
		#endregion


		#region CreateTask
		/// <summary>
		/// Creates a task of the default task activity type for the opportunity's customer, owned
		/// by the current user.
		/// </summary>
		private void CreateTask()
		{
			int taskKind;
			// Null date passed for every date argument except the deadline.
			NullableDateTime deadLine = new NullableDateTime(null);

			// Looks up the default activity type for the task kind; the result is passed to the
			// Task constructor.
			taskKind = ActivityTypeServices.GetActivityDefaultByKind(Activity.Kinds.Task);

			NullableDateTime dtDeadLine;
      // An empty day selector gives a null deadline, not a default date.
      if(DaySelectorDeadLine.SelectedDate.IsNull)
        dtDeadLine = new NullableDateTime(null);
      else
			  dtDeadLine = new NullableDateTime(DaySelectorDeadLine.SelectedDate.GetDateTime);
						
			// The task text is trimmed, so leading or trailing blank lines are not stored.
			ITask task = new Task(TextAreaControlTaskText.Text.Trim(), null, null, taskKind, -1, new NullableGuid(bo.CustomerId), NullableGuid.Null, deadLine, dtDeadLine, 0, deadLine, deadLine, deadLine, Task.Priorities.normal);

      task.OwnerId = PortalSecurity.UserId;
					
			TaskServices.CreateTask(task);
		}
		#endregion

		#region CreateProject
		/// <summary>
		/// Saves a new active project linked to the opportunity, then sends the notification mails.
		/// The team leader mails run inside try, and the maintenance mail runs in finally, so it is
		/// attempted even when a leader mail throws. If the finally mail also fails, its exception
		/// replaces the one from the try block.
		/// </summary>
		private void CreateProject()
		{
			Dorledex.Projects.Entities.Project project = new Dorledex.Projects.Entities.Project();

			NullableTypes::NullableGuid customerID = new NullableTypes::NullableGuid(bo.CustomerId);
			// With the blank group entry selected, this gives 0.
			int primaryGroupID = int.Parse(this.DropDownListGroups.SelectedItem.Value);
			// decimal.Parse uses the current culture and throws on empty or non-numeric budget
			// text, before anything is persisted.
			decimal budget = decimal.Parse(this.BudgetLabelEdit.Text);
			string name = this.NameLabelEdit.Text;

			project.IsActive = true;
			project.IdCustomer = customerID;
			project.CustomerName = bo.CustomerName;
			project.IdBusinessman = ASPNetPortal.PortalSecurity.UserId;
			project.IdProjectType = ProjectTypesServices.GetDefaultProjectTypeId();		
			project.Name = name;
			project.Description = String.Empty;
			project.IdBusinessOpportunity = bo.PrimaryKey;
			project.BusinessOpportunityName = bo.Name;
			project.IdPrimaryGroup = primaryGroupID;
			project.Budget = budget;
			project.ModifiedDate = DateTime.Now;
			project.ModifiedBy = PortalSecurity.UserEmail;

			// Persisted before any mail is built, so a mail failure does not undo the saved
			// project, and project.IdProject is read afterwards for the links.
			project.Persist();

			try
			{
				ILeader[] leaders = LeadersServices.GetAllActiveProjectLeaders();

				// The project link is built from the current site URL and the project id after
				// saving.
				string projectURL = Functions.GetCurrentFullURL + "/DesktopModules/SEP/ProjectDetail.aspx?id_Project=" + project.IdProject.ToString()+ "&tabid=5000&highlightedId=5000&mid=-1";

				// Without active project leaders no leader mail is built, but the finally block
				// still sends the maintenance mail.
				if(leaders.Length > 0)
				{
					// One message object is reused for every leader; only To changes per send, so
					// all leaders get the same body.
					Mail mailTL = new Mail();

					mailTL.Subject = this._["PROJ_ProjectEdit_Mail_Subject"];
					mailTL.From= System.Configuration.ConfigurationSettings.AppSettings["ProjectMailSenderTL"];
					mailTL.BodyContentPath = Server.MapPath(Functions.GetCurrentEmailTemplatesFolder + "/NewProjectCreatedForTeamLeaders.htm");
            
					mailTL.BodyContentDynamicValues.Add("{FirmURL}", Contacts.ShowFirmDetail.GetRedirectURL((Guid)customerID));
					mailTL.BodyContentDynamicValues.Add("{ProjectURL}",projectURL);
					mailTL.BodyContentDynamicValues.Add("{ProjectName}",name);
					mailTL.BodyContentDynamicValues.Add("{FirmName}",project.CustomerName);
					mailTL.BodyContentDynamicValues.Add("{Budget}",project.Budget);
					mailTL.BodyContentDynamicValues.Add("{Businessman}",project.BusinessmanUserFriendlyName);
					mailTL.BodyContentDynamicValues.Add("{ProjectType}",project.ProjectType);

					mailTL.BodyContentDynamicValues.Add("{NewProjectTitle}", _["PROJ_ProjectEdit_Mail_Subject"]);
					mailTL.BodyContentDynamicValues.Add("{NewProjectText}", _["EmailTemplates_NewProject_Text"]);
					mailTL.BodyContentDynamicValues.Add("{NewProjectBudget}", _["EmailTemplates_NewProject_Budget"]);
					mailTL.BodyContentDynamicValues.Add("{NewProjectBusinessman}", _["EmailTemplates_NewProject_Businessman"]);
					mailTL.BodyContentDynamicValues.Add("{NewProjectProjectType}", _["EmailTemplates_NewProject_ProjectType"]);

					mailTL.BodyContentDynamicValues.Add("{NewProjectFirmName}", _["EmailTemplates_NewProject_FirmName"]);

					foreach(ILeader leader in leaders)
					{
						string email = leader.InternalEmail;
						// Leaders with an empty internal email or the fixed placeholder value are
						// skipped, not sent to.
						if(!(Functions.IsEmptyString(email))&&(email != "neznámý"))
						{
							mailTL.To = email;
			
							// The first failed send stops the loop; leaders later in the array get
							// no mail, and the first recorded error becomes the inner exception.
							if(!mailTL.SendMail())
								throw new Exception(_["PROJ_ProjectEdit_Mail_ErrorExceptionTL"], mailTL.OccuredErrors[0]);
						}
					}
				}
			}
			finally
			{
				// The maintenance recipient and sender come from the
				// ProjectMailRecipientAbraMaintenance and ProjectMailSenderAbraMaintenance app
				// settings.
				Mail mail = new Mail(this._["PROJ_ProjectEdit_Mail_Subject"], System.Configuration.ConfigurationSettings.AppSettings["ProjectMailRecipientAbraMaintenance"], System.Configuration.ConfigurationSettings.AppSettings["ProjectMailSenderAbraMaintenance"], Server.MapPath(Functions.GetCurrentEmailTemplatesFolder + "/NewProjectCreated.htm"));
        
				mail.BodyContentDynamicValues.Add("{ProjectName}",name);
				mail.BodyContentDynamicValues.Add("{ProjectId}",project.IdProject);
                
				mail.BodyContentDynamicValues.Add("{NewProject_CreateTitle}",this._["PROJ_ProjectEdit_Mail_Subject"]);
				mail.BodyContentDynamicValues.Add("{NewProjectContent1}",this._["EmailTemplates_NewProject_Content1"]);
				mail.BodyContentDynamicValues.Add("{NewProjectContent2}",this._["EmailTemplates_NewProject_Content2"]);
				mail.BodyContentDynamicValues.Add("{NewProjectContent3}",this._["EmailTemplates_NewProject_Content3"]);
				            
				// A failed send names the configured recipient in the localized message and passes
				// the first recorded error as the inner exception.
				if(!mail.SendMail())
					throw new Exception(this._["PROJ_ProjectEdit_Mail_ErrorException_part1"] + System.Configuration.ConfigurationSettings.AppSettings["ProjectMailRecipientAbraMaintenance"] + this._["PROJ_ProjectEdit_Mail_ErrorException_part2"], mail.OccuredErrors[0]);
			}
		}
		#endregion
		#endregion

		#region Events
		/// <summary>
		/// Runs after Page_Load, so phaseState is already set from the opportunity. Only the
		/// realized and cancelled states have specific work; every other state goes straight to the
		/// task and user-field steps.
		/// </summary>
		private void ButtonSave_Click(object sender, System.EventArgs e)
		{
			switch (this.phaseState)
			{
				case BusinessOpportunityPhase.States.Realized:
					// The project is only created when the box is ticked; its validators are
					// active on the client only in that case.
					if(this.CheckBoxCreateProject.Checked)
						CreateProject();
					break;
				case BusinessOpportunityPhase.States.Cancelled:
					if (this.bo != null)
					{
						// Reads the selected reason's id_item value; a non-numeric value makes
						// Convert.ToInt32 throw before anything is saved.
						this.bo.CancelationReasonId = Convert.ToInt32(this.Reason.SelectedItem.Value);
						this.bo.CancelationReasonText = this.Description.Text.Trim();
						BusinessOpportunityServices.UpDateBusinessOpportunity(this.bo);
						
					}
					if (this.CheckBoxCancelActivities.Checked)
					{
						// Runs after the opportunity update, so the cancellation is stored before
						// its activities are disabled.
						ActivityServices.DisableActivitiesAfterBOCancelation(this.bo.PrimaryKey);
					}
					break;
			}

			// Task creation does not depend on the phase state.
			if(this.CheckBoxCreateTask.Checked)
				CreateTask();

			// The same license check as in OnInit, so only fields that were loaded are saved back.
			if (Talteria.CRM.Core.Licensing.License.CustomizationLevel2.Contains(Talteria.CRM.Core.Licensing.License.EnumCustomizationLevel2.ActivityContracts))
			{
				this.UserFieldContractAmount.SaveUserField(this.bo);
				this.UserFieldContractEndDate.SaveUserField(this.bo);
				this.UserFieldContractEndWorkDate.SaveUserField(this.bo);
				this.UserFieldContractInvoicing.SaveUserField(this.bo);
				this.UserFieldContractInvoicingAmount.SaveUserField(this.bo);
				this.UserFieldContractName.SaveUserField(this.bo);
				this.UserFieldContractRisk.SaveUserField(this.bo);
				this.UserFieldContractStartDate.SaveUserField(this.bo);
				this.UserFieldContractStartWorkDate.SaveUserField(this.bo);

				this.UserFieldDivision.SaveUserField(this.bo);
			}

			// Registered last, so the window closes only when every step above finished without
			// throwing.
			this.Page.RegisterStartupScript("CloseWindow",
			@"
        <script>
          window.close();
        </script>
        ");
		}
		#endregion


		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load and Click handlers are attached
		/// before the base class raises Init handling; the user fields are loaded here, before
		/// Load.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit (e);

			// Binding each input to its label lets the input's validation and display refer to
			// that label.
			this.DaySelectorDeadLine.AttachedLabel = this.LabelDeadLine;
			this.NameLabelEdit.AttachedLabel = this.LabelName;
			this.BudgetLabelEdit.AttachedLabel = this.LabelBudget;

			this.LabelName.Text = this._["PROJ_ProjectEdit_Name"]; 
			this.LabelBudget.Text = this._["PROJ_ProjectEdit_Budget"];
      this.BudgetLabelEdit.ErrorMessage = this._["PROJ_ProjectEdit_ErrMessage_Budget"];
      this.NameLabelEdit.ErrorMessage = this._["PROJ_ProjectEdit_ErrMessage_Name"];
      this.reqTaskText.ErrorMessage = this._["Activities_BOPhaseChanged_TaskTextErrorMessage"];

			//Customization
			if (Talteria.CRM.Core.Licensing.License.CustomizationLevel2.Contains(Talteria.CRM.Core.Licensing.License.EnumCustomizationLevel2.ActivityContracts))
			{
				if( this.UserFieldContractName != null)
					this.UserFieldContractName.GetUserField(this.bo, Ixleria.Core.ExternalTypes.Activity);
				
				// Read after the first load of the contract name field, so the value reflects the
				// stored contract name for this opportunity.
				string contractName = this.UserFieldContractName.ValueLabel.Text;

				// A stored contract name for a non-administrator shows the info label and line
				// breaks and sets every contract field to the enabled mode with description and
				// label; otherwise all of them get the disabled mode with description.
				if (!Functions.IsEmptyString(contractName) && !PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Administrators))
				{
					this.LabelContractInfo.Visible = true;

					this.Br1.Visible = this.Br2.Visible = this.Br3.Visible = this.Br4.Visible = this.Br5.Visible = this.Br6.Visible = this.Br7.Visible = this.Br8.Visible = this.Br9.Visible = this.Br10.Visible = true;

					this.UserFieldContractName.DisplayMode = this.UserFieldDivision.DisplayMode = this.UserFieldContractAmount.DisplayMode = this.UserFieldContractEndDate.DisplayMode = this.UserFieldContractEndWorkDate.DisplayMode = this.UserFieldContractInvoicing.DisplayMode = this.UserFieldContractInvoicingAmount.DisplayMode = this.UserFieldContractRisk.DisplayMode = this.UserFieldContractStartDate.DisplayMode = this.UserFieldContractStartWorkDate.DisplayMode = CustomisationDesktopModules.DisplayMode.EnableWithDescriptionAndLabel;
				}
				else
				{
					this.UserFieldContractName.DisplayMode = this.UserFieldDivision.DisplayMode = this.UserFieldContractAmount.DisplayMode = this.UserFieldContractEndDate.DisplayMode = this.UserFieldContractEndWorkDate.DisplayMode = this.UserFieldContractInvoicing.DisplayMode = this.UserFieldContractInvoicingAmount.DisplayMode = this.UserFieldContractRisk.DisplayMode = this.UserFieldContractStartDate.DisplayMode = this.UserFieldContractStartWorkDate.DisplayMode = CustomisationDesktopModules.DisplayMode.DisableWithDescription;
				}
				
				// All ten fields are loaded after their display mode is set; the contract name
				// field is loaded a second time here.
				if( this.UserFieldContractName != null)
					this.UserFieldContractName.GetUserField(this.bo, Ixleria.Core.ExternalTypes.Activity);

				if( this.UserFieldDivision != null)
					this.UserFieldDivision.GetUserField(this.bo, Ixleria.Core.ExternalTypes.Activity);

				if( this.UserFieldContractAmount != null)
					this.UserFieldContractAmount.GetUserField(this.bo, Ixleria.Core.ExternalTypes.Activity);

				if( this.UserFieldContractEndDate != null)
					this.UserFieldContractEndDate.GetUserField(this.bo, Ixleria.Core.ExternalTypes.Activity);

				if( this.UserFieldContractEndWorkDate != null)
					this.UserFieldContractEndWorkDate.GetUserField(this.bo, Ixleria.Core.ExternalTypes.Activity);

				if( this.UserFieldContractInvoicing != null)
					this.UserFieldContractInvoicing.GetUserField(this.bo, Ixleria.Core.ExternalTypes.Activity);

				if( this.UserFieldContractInvoicingAmount != null)
					this.UserFieldContractInvoicingAmount.GetUserField(this.bo, Ixleria.Core.ExternalTypes.Activity);

				if( this.UserFieldContractRisk != null)
					this.UserFieldContractRisk.GetUserField(this.bo, Ixleria.Core.ExternalTypes.Activity);

				if( this.UserFieldContractStartDate != null)
					this.UserFieldContractStartDate.GetUserField(this.bo, Ixleria.Core.ExternalTypes.Activity);

				if( this.UserFieldContractStartWorkDate != null)
					this.UserFieldContractStartWorkDate.GetUserField(this.bo, Ixleria.Core.ExternalTypes.Activity);
			}
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.ButtonSave.Click += new System.EventHandler(this.ButtonSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
