/*
 * Shows one workflow process, picked by the "Process" request parameter: its state, dates,
 * template and original document link, plus a list of its per-user steps. It also enables or
 * disables the Start, Stop, Cancel, Publish and Omit buttons from the current user's role and the
 * process state. On the first request UpdateControls fills everything. On postback Page_Load only
 * reloads wfProc and rebinds the list, so click handlers and GetDataRow have current data. Each
 * handler rechecks rights, calls WFEngine, then refreshes through UpdateControls, except Cancel,
 * which redirects.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Collections;

using ASPNetPortal;
using ASPNetPortal.Components.WebControls;
using ASPNetPortal.UserControls;
using ASPNetPortal.DesktopModules;
using ASPNetPortal.Components.WorkFlow;
using ASPNetPortal.Components.WorkFlow.Entities;
using ASPNetPortal.Components.WorkFlow.DataLayer;

using Coral.Components;

namespace ASPNetPortal.DesktopModules.WorkFlow
{
	public class WFStateControl : CRMWebControl
	{
		#region Web form defined controls
		protected ButtonExtended ButtonStart;
		protected ButtonExtended ButtonStop;
		protected ButtonExtended ButtonCancel;
		protected ButtonExtended ButtonPublish;
		protected System.Web.UI.WebControls.HyperLink LinkOriginalDocument;
		protected Label LabelTemplate;
		protected Label LabelState;
		protected Label LabelStarted;
		protected Label LabelDeadline;
		protected Dorledex.Components.UserControls.SuperListingControl slcStatesList;
		protected LinkButton btnOmit;
		protected Components.WebControls.Panel FunctionPanel;
		#endregion

		#region Private fields
		/// <summary>
		/// Set on every request by Page_Load or UpdateControls; Load runs before postback event
		/// handlers, so the handlers can read both fields.
		/// </summary>
		protected int processID;
		protected WFProc wfProc;
		#endregion

		#region Page events
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
				UpdateControls();
		
			else {
				// Without this reload wfProc would be null in the click handlers, and the list
				// would have no DataSource array for GetDataRow to search.
				processID = Convert.ToInt32(Request["Process"]);
				wfProc = new WFProc(ASPNetPortal.Components.WorkFlow.DataLayer.WFDataServices.GetWFProc(processID));
				// update the list of actual states
				WFProcUser[] procUsers = WFProcUser.InstancesFromTable(WFDataServices.GetWFProcUsers(processID));
				slcStatesList.DataSource = procUsers;
				slcStatesList.DataBind();
			}
		}

		private void UpdateControls() {
			processID = Convert.ToInt32 (Request["Process"]);
			wfProc = new WFProc(ASPNetPortal.Components.WorkFlow.DataLayer.WFDataServices.GetWFProc(processID));
			// display proper values
			// original document
			DocumentDB documentDB = new DocumentDB();
			DataRow documentRow = documentDB.GetSingleDocument(wfProc.IdDocument);
			
			LabelState.Text = wfProc.GetStateName();
			
			// MinValue and MaxValue both mean "no date" here and produce an empty label.
			LabelStarted.Text =  (wfProc.Started != DateTime.MaxValue) && (wfProc.Started != DateTime.MinValue) ? wfProc.Started.ToShortDateString() : "";
			LabelDeadline.Text = (wfProc.DeadLine != DateTime.MaxValue) && (wfProc.DeadLine != DateTime.MinValue) ? wfProc.DeadLine.ToShortDateString() : "";
            
			// Concatenating with "" turns the column into a string, so a DBNull field shows as
			// empty text.
			LinkOriginalDocument.Text = (documentRow == null ? "" : "" + documentRow["FileFriendlyName"]);
			LinkOriginalDocument.NavigateUrl = (documentRow == null ? "" : "" + documentRow["FileNameUrl"]);

			// The template label is only set when the process has a positive template id;
			// otherwise it keeps its markup text.
			if (wfProc.IdTemplate > 0) {
				WFTempl wfTempl = new WFTempl(ASPNetPortal.Components.WorkFlow.DataLayer.WFDataServices.GetWFTempl(wfProc.IdTemplate));
				this.LabelTemplate.Text = wfTempl.Name;
			}

			// update the list of actual states
			WFProcUser[] procUsers = WFProcUser.InstancesFromTable(WFDataServices.GetWFProcUsers(processID));
			slcStatesList.DataSource = procUsers;
			slcStatesList.DataBind();

			//client script for omit button enabling (selected row event) 
			Page.RegisterClientScriptBlock("EnableOmitBtn","<script>\r\n"
								 + @"					function EnableOmitBtnFunction(SLCObject, callerObject) 
														{
															var bEnable = callerObject.attributes[""EnableOmitBtn""].value == ""1"";
															
															" + btnOmit.UniqueID.Replace(":","_") + @".disabled = !bEnable; 
														}
													</script>");
			// The step with order 1 decides the Omit button's state on page load. If there is no
			// such step, enableOmitButton is false and the startup script writes "disabled =
			// true". The script finds the button by its UniqueID with ':' replaced by '_', the
			// same name the client function above uses.
			WFProcUser procUserRoot = WFEngine.GetWFProcUserByOrder(procUsers, 1);
			bool enableOmitButton = procUserRoot != null ? WFEngine.OmitWFUserEnabled(procUserRoot) : false;
			//button enabling on page load
			Page.RegisterStartupScript("","<script>\r\n" + @"
								 " + btnOmit.UniqueID.Replace(":","_") + ".disabled = " + (! enableOmitButton).ToString().ToLower() + @";
								</script>");
			
			bool isAdministrator = PortalSecurity.IsInRole("WFAdmins");
			bool isCreator = PortalSecurity.UserId == wfProc.IdCreator;
			bool isPublisher = PortalSecurity.UserId == wfProc.IdPublisher;

			bool publishingRequired = WFEngine.PublishingRequired(wfProc, procUsers);
			
			// Start requires an administrator or the creator, and a state of Inactive or
			// SleepingAfterDeadline. For example, the creator sees it disabled while the process
			// is InProgress.
			ButtonStart.Disabled = !(isAdministrator || isCreator) || (wfProc.State != WFProcState.Inactive && wfProc.State != WFProcState.SleepingAfterDeadline);
			// Stop needs an administrator and an InProgress process, and stays disabled while
			// publishing is pending.
			ButtonStop.Disabled = !(isAdministrator && wfProc.State == WFProcState.InProgress) || publishingRequired;
			// Cancel is only for administrators, and only when the process is
			// SleepingAfterDeadline.
			ButtonCancel.Disabled = !(isAdministrator && wfProc.State == WFProcState.SleepingAfterDeadline);
			// Publish is open to administrators or the designated publisher, but only while
			// WFEngine reports that publishing is required.
			ButtonPublish.Disabled = !(isAdministrator || isPublisher) || !publishingRequired;
			
			// The process name is escaped so it can sit inside the single-quoted confirm prompt.
			ButtonStart.ClientSideFunction = "confirm('Potvrďte spuštění procesu " + Dorledex.Core.JScriptUtils.ConvertToJScriptString(wfProc.ProcName) + "')";
			ButtonStop.ClientSideFunction = "confirm('Potvrďte zastavení procesu " + Dorledex.Core.JScriptUtils.ConvertToJScriptString(wfProc.ProcName) + "')";
			ButtonCancel.ClientSideFunction = "confirm('Potvrďte zrušení procesu "  + Dorledex.Core.JScriptUtils.ConvertToJScriptString(wfProc.ProcName) + " a odstranění procesních verzí dokumentu.')";
			
			// The publish prompt wording depends on whether the flow is ordered.
			if(!wfProc.FlowOrdered)
				ButtonPublish.ClientSideFunction = "confirm('Bude publikována poslední verze dokumentu')";
			else
				ButtonPublish.ClientSideFunction = "confirm('Potvrďte, že byla publikována poslední verze dokumentu')";
		}

		#endregion

		#region SuperListingControl events
		// job for superlisting custom columns
		private object slcStatesList_PropertyNotFound(object source, SuperListingControlPropertyNotFoundEventArgs e) {
			string propName = e.PropertyName;
			WFProcUser procUser = e.DataSourceObjectItem as WFProcUser;

			// Supplies the computed columns. Both "done" columns stay blank ("" or "-") when the
			// step does not require that action or is still Waiting. Dates equal to MaxValue
			// return null, and unknown names return an empty string.
			switch (propName)
			{
				case "ModDocDoneText":
					return procUser.ModDocReq && procUser.State != WFProcUserState.Waiting ? WFProcUser.GetCSBoolTag(procUser.ModDocDone) : "";
				case "AckTaskDoneText":
					return procUser.AckTaskReq && procUser.State != WFProcUserState.Waiting ? WFProcUser.GetCSBoolTag(procUser.AckTaskDone) : "-";
				case "ActualEndDateText":
					return procUser.ActualEndDate == DateTime.MaxValue ? null : procUser.ActualEndDate.ToShortDateString();
				case "PlannedEndDateText":
					return procUser.PlannedEndDate == DateTime.MaxValue ? null : procUser.PlannedEndDate.ToShortDateString();
                default:
					return string.Empty;
			}
		}

		private void slcStatesList_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.DataItem != null) 
			{
				string cssClass = string.Empty;
				int itemIndex = e.Item.DataSetIndex;
				// The first cell holds the step's primary key as text. It is parsed and matched
				// against the bound array to get the full WFProcUser.
				WFProcUser procUser = GetDataRow(Convert.ToInt32(e.Item.Cells[0].Text));
        switch (procUser.State) 
				{
					case WFProcUserState.Waiting :
						cssClass = "WFProcUserStateWaiting";
						break;
					case WFProcUserState.DoneInTerm :
						cssClass = "WFProcUserStateDoneInTerm";
						break;
					case WFProcUserState.DoneAfterTerm:
						cssClass = "WFProcUserStateDoneAfterTerm";
						break;
					case WFProcUserState.SkippedByAdmin:
						cssClass = "WFProcUserStateSkippedByAdmin";
						break;
				}
		
				//this time we don't care about button Edit, 
				//we just want to set up the row style
				e.Item.CssClass = cssClass;
				// The state's CSS class is also kept as an attribute on the row. EnableOmitBtn is
				// set to "1" or "0" per row and read by EnableOmitBtnFunction when the row is
				// selected.
				e.Item.Attributes.Add("OrigCssClass", cssClass);
				
				//button enabling depending on state
				e.Item.Attributes.Add("EnableOmitBtn", WFEngine.OmitWFUserEnabled(procUser)? "1" : "0");
			}
		}

		/// <summary>
		/// Returns an individual process user of the list's data source
		/// using the Primary key field as a criterion.
		/// </summary>
		/// <param name="idPrimaryKey">Value to appear in the primary key field</param>
		/// <returns>WFProcUser of the selected record, or null if not found.</returns>
		private WFProcUser GetDataRow(int idPrimaryKey)
		{
			// The cast assumes DataSource is the WFProcUser array bound in Page_Load or
			// UpdateControls. The search is linear, and null comes back when no key matches.
			foreach (WFProcUser e in (WFProcUser[]) this.slcStatesList.DataSource)
				if (e.IdPrimaryKey == idPrimaryKey)
					return e;
			
			return null;
		}
		#endregion

		#region UI event handlers
		private void ButtonCancel_ServerClick(object sender, System.EventArgs e)
		{
			// Each handler repeats the role condition used to enable its button and returns
			// without doing anything when it is not met.
			if (!PortalSecurity.IsInRole("WFAdmins"))
				return;
			WFEngine.CancelWFProcess (wfProc);
			Hashtable Parameters = new Hashtable();
			// Once cancelled, the process page is left, and the user is sent to the workflow list
			// with no parameters.
			Redirect(typeof(Dorledex.DesktopModules.WorkFlow.WFList), Parameters);
		}

		private void ButtonPublish_ServerClick(object sender, System.EventArgs e)
		{
			if (!(PortalSecurity.IsInRole("WFAdmins") || PortalSecurity.UserId == wfProc.IdPublisher))
				return;
			WFEngine.DoPublish (wfProc);
			UpdateControls();
		}

		private void ButtonStart_ServerClick(object sender, System.EventArgs e)
		{
			if (!(PortalSecurity.IsInRole("WFAdmins") || PortalSecurity.UserId == wfProc.IdCreator))
				return;
			WFProcUser[] procUsers = WFProcUser.InstancesFromTable(WFDataServices.GetWFProcUsers(processID));

			// A sleeping process is resumed and an inactive one is started with its steps; in any
			// other state nothing runs, but the controls are still refreshed.
			if (wfProc.State == WFProcState.SleepingAfterDeadline)
				WFEngine.CarryOnWFProcess (wfProc);
			else if (wfProc.State == WFProcState.Inactive)
			{
				WFProcUser[] wfProcUsers = WFProcUser.InstancesFromTable(ASPNetPortal.Components.WorkFlow.DataLayer.WFDataServices.GetWFProcUsers(wfProc.IdPrimKey));

				WFEngine.RunWFProcess (wfProc, wfProcUsers);
			}
			
			UpdateControls();
		}

		private void ButtonStop_ServerClick(object sender, System.EventArgs e)
		{
			if (!PortalSecurity.IsInRole("WFAdmins"))
				return;
			WFEngine.StopWFProcess(wfProc);
			UpdateControls();
		}

		private void btnOmit_Click(object sender, System.EventArgs e)
		{
			if (!PortalSecurity.IsInRole("WFAdmins"))
				return;
			// The selected row id of the list is taken as the step to skip in the current process.
			WFEngine.OmitCurrentUser(wfProc, Convert.ToInt32(slcStatesList.SelectedId));
			UpdateControls();
		}
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent wires the load, list and button handlers before base.OnInit. It also
		/// adds FunctionPanel to the list's OtherFunctions once and makes row selection call
		/// EnableOmitBtnFunction on the client.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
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
			
			slcStatesList.PropertyNotFound += new SuperListingControlPropertyNotFoundEventHandler(slcStatesList_PropertyNotFound);
			slcStatesList.ItemDataBound += new DataGridItemEventHandler(slcStatesList_ItemDataBound);

			((HtmlButton)ButtonCancel).ServerClick += new EventHandler(ButtonCancel_ServerClick);
			((HtmlButton)ButtonPublish).ServerClick += new EventHandler(ButtonPublish_ServerClick);
			((HtmlButton)ButtonStart).ServerClick += new EventHandler(ButtonStart_ServerClick);
			((HtmlButton)ButtonStop).ServerClick += new EventHandler(ButtonStop_ServerClick);
			btnOmit.Click += new System.EventHandler(btnOmit_Click);

			ControlCollection otherFunctions = slcStatesList.OtherFunctions.Controls;
			if (otherFunctions.Count == 0)
				otherFunctions.Add(FunctionPanel);
			slcStatesList.DHTMLItemSelectedEventHandler = "EnableOmitBtnFunction";
		}
		#endregion
	}

}
