/*
 * Extends the portal listing grid with a default selection, client-side (DHTML) row selection and
 * a reworked PreRender. OnLoad data-binds the child tables and labels, runs the base load, then
 * SelectFirst picks the first listed row when nothing valid is selected; DataBind and the
 * unselect-all click do the same. RegisterJSScript emits the script includes and one client object
 * per instance carrying styles, ids and the selected record ids. The PreRender handler, swapped in
 * for the base one at init, reads the shared SelectedRecordsMemo and _DataSourceDataTable to set
 * button visibility, jump to the selected record's page, wire row click attributes and highlight
 * selected rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Dorledex.Core;
using Talteria.CRM.Core.Localization;

namespace Dorledex.Components.UserControls
{
	/// <summary>
	///		The class is an extension of 'ASPNetPortal.UserControls.SuperListingControl'.
	///		It is just small extension thanks to language reasons.
	/// </summary>
	[ParseChildren(true,"InnerDataGridForSuperListing")]
	public abstract class SuperListingControl : ASPNetPortal.UserControls.SuperListingControl
	{
		#region Overriden events
		/// <summary>
		/// The child tables and labels are bound before base.OnLoad, and SelectFirst runs last so
		/// it sees whatever the base load left in the data table and selection.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{			
			TableForOtherInfos.DataBind();
			
			TableForSearching.DataBind();
			TableSpecialFunctions.DataBind();
			
			LabelRecordsNotFoundMessage.DataBind();
			LabelSortAscendingMessage.DataBind();
			LabelSortDescendingMessage.DataBind();			
			LabelSearchCriteriumText.DataBind();

			base.OnLoad(e);

			SelectFirst();
		}
		
		public override void DataBind()
		{
			base.DataBind ();
			SelectFirst();
		}
		#endregion
		
		#region Customized methods
		/// <summary>
		/// Returns the client call text, passing the handler's first argument, the row element and
		/// MouseOverItemCssClass quoted in single quotes.
		/// </summary>
		protected override string HighlightRowInSuperListingControl()
		{			
			return @"HighlightRowInSuperListingControl(arguments[0], this, '" + MouseOverItemCssClass + @"');";
		}

		public void SelectFirst()
		{
			#region select first record on load as default

			// Not listed yet (the owner lists the rows later, e.g. in PreRender): a postback's selection
			// stands for the functions' handlers, and the default waits for the rows.
			if (this._DataSourceDataTable == null)
				return;
			// With no selection, the first row of DefaultView is chosen, since that follows the
			// view's sort and filter; the raw first row is the fallback when the view is empty.
			if (this.SelectedIDs.Length == 0)
			{
				if (this._DataSourceDataTable.Rows.Count > 0 || this._DataSourceDataTable.DefaultView.Count > 0)
				{
					this.SelectedRecordsMemo.Clear();
					if (this._DataSourceDataTable.DefaultView.Count > 0)
						this.SelectedRecordsMemo.Add(this._DataSourceDataTable.DefaultView[0][this.DataKeyField].ToString());
					else if (this._DataSourceDataTable.Rows.Count > 0)
						this.SelectedRecordsMemo.Add(this._DataSourceDataTable.Rows[0][this.DataKeyField].ToString());
				}
			}
			else if (this.SelectedIDs.Length > 0 && this._DataSourceDataTable.Rows.Count == 0)
				this.SelectedRecordsMemo.Clear();
			else if (this.SelectedIDs.Length > 0 && this._DataSourceDataTable.Rows.Count > 0)
			{
				// Several ids joined by commas are cut to the first one: the regex removes
				// everything from the first comma, so "12,15,20" becomes "12".
				if (this.SelectedId.IndexOf(",") > -1)
				{
					this.SelectedRecordsMemo.Clear();
					this.SelectedRecordsMemo.Add(System.Text.RegularExpressions.Regex.Replace(this.SelectedId,",.*",""));
				}

				DataRow savedRow = null;
				if (!StringFunctions.IsEmptyString(this.SelectedId))
				{
					try
					{
						// Rows.Find searches by the table's primary key and throws when the table
						// has none; that case is treated like a missing row.
						savedRow = this._DataSourceDataTable.Rows.Find(this.SelectedId);
					}
					catch 
					{
						savedRow = null;
					}
				}
			
				// A selected id no longer in the table is replaced by the first listed row, using
				// the same view-then-rows order as above.
				if (savedRow == null)
				{
					this.SelectedRecordsMemo.Clear();
					if (this._DataSourceDataTable.DefaultView.Count > 0)
						this.SelectedRecordsMemo.Add(this._DataSourceDataTable.DefaultView[0][this.DataKeyField].ToString());
					else if (this._DataSourceDataTable.Rows.Count > 0)
						this.SelectedRecordsMemo.Add(this._DataSourceDataTable.Rows[0][this.DataKeyField].ToString());
				}
			}
			#endregion
		}

        /// <summary>
        /// Set or get index of Data column for default selection
        /// </summary>
        public int NumberOfHighlightningColumn
        {
            get { return _numberOfHighlightningColumn; }
            set { _numberOfHighlightningColumn = value; }
        }

        /// <summary>  
        /// Set or get visible  Special Buttons
        /// </summary>
        public bool SpecialButtonsVisible
        {
            get { return _SpecialButtonsVisible; }
            set { _SpecialButtonsVisible = value; }
        }

        /// <summary>
        /// Set or get AdditionalItemShowPossibility
        /// </summary>
        public AdditionalItemShowPossibilityTypes AdditionalItemShowPossibility
        {
            get
            {
                return _AdditionalItemShowPossibility;
            }
            set
            {
                _AdditionalItemShowPossibility = value; 
            }
        }
    
        /// <summary>
        /// Naming JS Event Handler for clicked item
        /// </summary>
        public string DHTMLItemSelectedEventHandler
        {
            get
            {
                // Falls back to a fixed handler name when none is set, so the generated onclick
                // always names some function.
                if (StringFunctions.IsEmptyString(this._DHTMLItemSelectedEventHandler))
                    this._DHTMLItemSelectedEventHandler = "SuperListingControlUnknownDHTMLItemSelectedEventHandler";

                return this._DHTMLItemSelectedEventHandler;
            }
            set
            {
                this._DHTMLItemSelectedEventHandler = value;
            }
        }

		protected override void RegisterJSScript()
		{	
			string controlMode = string.Empty;

			// Register Default JS Functions
			string jsScript = "<script type=\"text/javascript\" src=\"" + Functions.GetCurrentFullURL + "/ClientScripts/SLC.js\"></script>";			
			// SLC.js is loaded from the site's current URL and registered under one key, so
			// several instances on a page include it once.
			this.Page.RegisterClientScriptBlock( "SLC", jsScript );
			
			if (this.TableForSearching.Visible)
			{
				// The search box calls the client search and enable helpers with the search
				// button's client id on each key press.
				this.TextBoxSearchCriterias.Attributes["onkeydown"] = string.Format(
						@"DoSearchingForSuperListingControl(this,'{0}');",
						this.ImageButtonExtendedSearch.ClientID
						);

				this.TextBoxSearchCriterias.Attributes["onkeyup"] = string.Format(
						@"DisableSearchingForSuperListingControl(this,'{0}');",
						this.ImageButtonExtendedSearch.ClientID
						);
			}

			if( Enabled )
			{				
				// Register DHTMLToolTip JS Function
				jsScript = "<script type=\"text/javascript\" src=\"" + Functions.GetCurrentFullURL + "/ClientScripts/DHTMLToolTip.js\"></script>";			
				this.Page.RegisterClientScriptBlock( "DHTMLToolTip", jsScript );
				// Only the DHTML selection mode is supported here; with it off, an enabled control
				// throws instead of rendering.
				if (!this.IsDHTMLItemSelectingEnabled)
					throw new Exception("No js support now, sorry, DIY");

				controlMode += "var ItemTypeItem = '" + ListItemType.Item.ToString() + "';";
				controlMode += "var ItemTypeAlternatingItem = '" + ListItemType.AlternatingItem.ToString() + "';\n";

				jsScript = @"
					<script type='text/javascript'>
					// <![CDATA[
					<!--
					" + controlMode + @"
					// ]]>
					// -->
					</script>";
                // The key includes the mode flag, so the ItemType constants are emitted once per
                // page for each mode.
                this.Page.RegisterClientScriptBlock("SuperListingControlSelectingFunctions"+this.IsDHTMLItemSelectingEnabled.ToString(), jsScript);

				string defaultSelectedRows = string.Empty;
				// Builds a quoted, comma-separated list for the client array; ids 3 and 7 give
				// '3','7', with each id escaped for JavaScript strings.
				foreach ( string id in this.SelectedIDs )
				{
					if ( defaultSelectedRows.Length != 0 )
						defaultSelectedRows += ",";
					defaultSelectedRows += ( "\'" + Functions.RepairInvalidCharactersInJSStrings( id ) + "\'" );
				}				
			
				string defaultSelectedRow = string.Empty;
				// When a highlight column is set (not -1) and the grid has rows, the first grid
				// item is deselected and then selected on the client, giving a default highlight.
				if (this.NumberOfHighlightningColumn != -1 && this.DataGridForSuperListing.Items.Count > 0)
				{
					defaultSelectedRow = "\r\n"
						+ "              SuperListingControlItemSelection( document.getElementById( '{0}' ), {1}, false );\r\n"
						+ "              SuperListingControlItemSelection( document.getElementById( '{0}' ), {1}, true );\r\n" 
						+ "              ";
					defaultSelectedRow = string.Format(defaultSelectedRow, 
						this.DataGridForSuperListing.Items[0].ClientID, 
						this.SuperListingClientScriptObjectName);
				}

				// Register Personal JS Variables, Event Handlers			
				jsScript = @"
				<script type='text/javascript'>
				// <![CDATA[
				<!--
					var " + this.SuperListingClientScriptObjectName + @" = new Object();
					" + this.SuperListingClientScriptObjectName + @".MaximumOfSelectedItems = " + this.MaximumOfSelectedItems + @";
					" + this.SuperListingClientScriptObjectName + @".HTMLHiddenName = '" + this.SuperListingControlSelectionHiddenNamePrefix + @"';
					" + this.SuperListingClientScriptObjectName + @".SelectedItemStyleCss = '" + this.DataGridForSuperListing.SelectedItemStyle.CssClass + @"';
					" + this.SuperListingClientScriptObjectName + @".ItemStyleCss = '" + this.DataGridForSuperListing.ItemStyle.CssClass + @"';
					" + this.SuperListingClientScriptObjectName + @".AlternatingItemStyleCss = '" + this.DataGridForSuperListing.AlternatingItemStyle.CssClass + @"';
					" + this.SuperListingClientScriptObjectName + @".DataGridTableClientId = '" + this.DataGridForSuperListing.ClientID + @"';
					" + this.SuperListingClientScriptObjectName + @".SelectedRecordIds = new Array(" + defaultSelectedRows + @");
					" + this.SuperListingClientScriptObjectName + @".Id = '" + this.ID + @"';
					" + this.SuperListingClientScriptObjectName + @".ClientId = '" + this.ClientID + @"';
					" + this.SuperListingClientScriptObjectName + @".NumberOfSelectedItemsMessage = '" + Functions.RepairInvalidCharactersInJSStrings( this.NumberOfSelectedItemsMessage ) + @"';
					" + this.SuperListingClientScriptObjectName + @".NumberOfSelectedItemsMessageLabelClientId = '" + this.LabelExtendedNumberOfSelectedItems.ClientID + @"';
					" + this.SuperListingClientScriptObjectName + @".NumberOfHighlightningColumn = " + this.NumberOfHighlightningColumn + @";
                    SuperListingControlClientObjectCollection.push(" + this.SuperListingClientScriptObjectName + @");
                    "
					+ defaultSelectedRow
					+ @"
				// ]]>
				// -->
				</script>
				";
				// The key includes the control's ClientID, so each instance registers its own
				// client object, which is pushed onto SuperListingControlClientObjectCollection.
				this.Page.RegisterStartupScript( "ClientSLCObject_" + this.ClientID, @jsScript );
			}
		}
		#endregion

		#region Eventhandlers
		protected override void OnInit(EventArgs e) 
		{
			base.OnInit( e );
			
			InitializeComponent();

			// RegisterJSScript throws when this flag is off and the control is enabled, so it is
			// set on every init.
			IsDHTMLItemSelectingEnabled = true;
            this.HideTopPanelWhenNoControlsAreFound = false;
		}

		/// <summary>
		/// Removing the base PreRender handler before adding this one makes the grid run only the
		/// DHTML version.
		/// </summary>
		private void InitializeComponent() 
		{    
			this.DataGridForSuperListing.PreRender -= new System.EventHandler(base.DataGridForSuperListing_PreRender);
			this.DataGridForSuperListing.PreRender += new System.EventHandler(this.DataGridForSuperListingDHTML_PreRender);
			this.ImageButtonExtendedUnSelectAllItems.Click += new System.Web.UI.ImageClickEventHandler(this.ImageButtonExtendedUnSelectAllItems_Click);
		}

		/// <summary>
		/// The method handles special preparation of items (rows) 
		/// of DataGrid for SuperListingSControl in registration mode 
		/// (based on type of importing data objects)
		/// </summary>
		private void DataGridForSuperListingDHTML_PreRender(Object sender, EventArgs e)
		{
			// The export button is enabled only when the data table has rows; a failed export
			// registers its alert once per page.
			this.CheckExistenceOfSelectedItems();
			
			if(this.IsExportEnabled)
				this.ExportToCSVImageButtonExtended.Enabled = this._DataSourceDataTable != null && this._DataSourceDataTable.Rows.Count > 0;
			
			this.ExportToCSVImageButtonExtended.Visible = this.IsExportEnabled;
			if(this.ExportToCSVImageButtonExtended.Visible == false)
				this.TableCellBuiltInFunctions.CssClass = string.Empty;
			
			if(ExportData)
				if(!this.ExportToCSV())
				{
					string keyClient = @"
						<script type=""text/javascript"">
						<!--
						// <![CDATA[
						alert('" + Translator.ReturnLocString("DataNotPossibleExport") + @"');
						// ]]>
						//-->
						</script>
						";					
					if(this.Page.IsClientScriptBlockRegistered("ExportFailed") == false)
						this.Page.RegisterClientScriptBlock("ExportFailed", keyClient);					
				}

			// Swap and delete start hidden. Swap needs swap listeners and exactly two selected
			// records; delete needs a delete handler and at least one selection, and gets a
			// confirm prompt when BeforeDeleteMessage is not blank.
			ImageButtonExtendedSwapItems.Visible = false;
			ImageButtonExtendedDeleteSelectedItems.Visible = false;

			if (hasItemsSwappingEventListeners && this.SelectedRecordsMemo.Count == 2) 
				this.ImageButtonExtendedSwapItems.Visible = true;

			if (!IsItemsDeletingNull && this.SelectedRecordsMemo.Count > 0)
			{
				this.ImageButtonExtendedDeleteSelectedItems.Visible = true;
				if (base.BeforeDeleteMessage != null && base.BeforeDeleteMessage.Trim().Length > 0)
					this.ImageButtonExtendedDeleteSelectedItems.Attributes["onclick"] = @"return confirm('" + Functions.RepairInvalidCharactersInJSStrings(base.BeforeDeleteMessage) + @"');";
			}
        
			DataGridForSuperListing.PagerStyle.Visible = true;

			// Select-all is hidden once every row in the view is selected, e.g. 5 selected of 5
			// listed.
			if (this.SelectedRecordsMemo.Count == this._DataSourceDataTable.DefaultView.Count)
				ImageButtonExtendedSelectAllItems.Visible = false;
			else 
				ImageButtonExtendedSelectAllItems.Visible = true;

			// NOTE: default button configuration can be overriden by user
			ImageButtonExtendedUnSelectAllItems.Visible = true;
			
			// MaximumOfSelectedItems 0 means no selection, so both buttons are hidden. -1 means
			// unlimited: with nothing selected only select-all shows. Any other limit hides
			// select-all and hides unselect-all while nothing is selected.
			switch (MaximumOfSelectedItems)
			{
				case 0:				
					ImageButtonExtendedSelectAllItems.Visible = false;
					ImageButtonExtendedUnSelectAllItems.Visible = false;
					break;
				case -1:
					if (this.SelectedRecordsMemo.Count == 0)
					{
						ImageButtonExtendedUnSelectAllItems.Visible = false;
						ImageButtonExtendedSelectAllItems.Visible = true;
					} 
					break;
				default:					
					if (this.SelectedRecordsMemo.Count == 0)
						ImageButtonExtendedUnSelectAllItems.Visible = false;
					ImageButtonExtendedSelectAllItems.Visible = false;
					break;
			}
            			
			TableForPaging.Visible = true;

            // The paging table is hidden for a single page only when
            // HidePagingControlsOnSinglePage is set.
            if( ( HidePagingControlsOnSinglePage ) && GetNumberOfPages == 1
					)
				TableForPaging.Visible = false;

			if (this.SelectedRecordsMemo != null)
			{
				if (this.SelectedRecordsMemo.IsPagingRequied)
				{
					if (this.SelectedRecordsMemo.Count > 0)
					{
						// Only the first selected id decides the page; its row must still exist in
						// the table, otherwise the selection is cleared.
						string criterium = this.SelectedRecordsMemo.IDs[0];
						DataRow row = this._DataSourceDataTable.Rows.Find(criterium);
						if (row != null)
						{
							// NOTE: paging must be implemented now, thanks to slow switching
							for (int i = 0; i < this._DataSourceDataTable.DefaultView.Count; i++)
							{
								// NOTE: must be count, because lines number of selected record in collection "DataSourceDataTable" 
								// isn't the same as in collection ".DefaultView" 
								if (String.Compare(this._DataSourceDataTable.DefaultView[i][this.DataKeyField].ToString(), criterium, false) == 0)
								{
									// The position in DefaultView gives the page, e.g. position 23
									// with PageSize 10 gives page 2.
									int pageNumber = Convert.ToInt32(Math.Floor((double)i/(double)DataGridForSuperListing.PageSize));
									if (pageNumber < 0)
										pageNumber = 0;
	
									base.DoPaging(@"MoveToPageIndex",pageNumber);
									break;
								}
							}

							string[] ids = this.SelectedRecordsMemo.IDs;
							this.SelectedRecordsMemo.Clear();
							this.SelectedRecordsMemo.Add(ids);
						}
						else
							this.SelectedRecordsMemo.Clear();
					}
				}

				if (this.SelectedRecordsMemo.Count > 0)
				{
					LabelExtendedNumberOfSelectedItems.Visible = true;
					LabelExtendedNumberOfSelectedItems.Text = string.Format(NumberOfSelectedItemsMessage, this.SelectedRecordsMemo.Count);
				}
				else
					LabelExtendedNumberOfSelectedItems.Visible = false;

				// In DHTML mode the label is always rendered but hidden with display:none when
				// empty, so the client object, which holds its client id, can show it later.
				if (this.IsDHTMLItemSelectingEnabled)
				{
					LabelExtendedNumberOfSelectedItems.Visible = true;
					if (this.SelectedRecordsMemo.Count == 0)
						LabelExtendedNumberOfSelectedItems.Attributes["style"] = "display:none;";
				}

                // Highlight selected Items!

				foreach ( DataGridItem row in DataGridForSuperListing.Items )
				{
						// The record id is read from the primary column's cell text and compared
						// with SelectedRecordsMemo below.
						string rowId = row.Cells[IndexOfPrimaryDataGridColumn].Text;

						if (this.MaximumOfSelectedItems != 0)
						{
							Control CheckBox = row.Cells[IndexOfSelectDataGridColumn].Controls[0];
                            if( CheckBox != null && Enabled ) 
							{
								// A click may act when the row is already selected, when the limit
								// is not reached, or when the limit is -1; with a limit of 2 and 2
								// selected, an unselected row gets false.
								bool doOnClickFieldTableEvents = 
									( this.SelectedRecordsMemo.Contains( rowId )
									|| this.MaximumOfSelectedItems > this.SelectedRecordsMemo.Count )
									|| this.MaximumOfSelectedItems == -1 ;
						
								if( !IsDHTMLItemSelectingEnabled )
									row.Attributes["onclick"] = @"SuperListingControlOnItemClick(this,""" + 
										this.Page.GetPostBackEventReference(CheckBox, "SuperListingControlOnItemClick") +
										@""","+doOnClickFieldTableEvents.ToString().ToLower()+@");";
								else
								{
									// DHTML rows carry ItemType, IsSelected and the escaped
									// ItemRecordId as attributes for the client handler named by
									// DHTMLItemSelectedEventHandler.
									row.Attributes["onclick"] = @"SuperListingControlOnItemClickDHTML(this," + this.SuperListingClientScriptObjectName + @"," + this.DHTMLItemSelectedEventHandler + @");";
							
									row.Attributes["ItemType"] = row.ItemType.ToString();
									row.Attributes["IsSelected"] = this.SelectedRecordsMemo.Contains(rowId).ToString().ToLower();
									row.Attributes.Add("ItemRecordId", Functions.RepairInvalidCharactersInJSStrings(rowId));
								}
							}
						}

						// AdditionalItemShowPossibility All adds the extra item for every row;
						// Selected adds it only inside the selected-row branch below.
						if( AdditionalItemShowPossibility == AdditionalItemShowPossibilityTypes.All )
							this.CreateAdditionalItem(rowId, row);					

						if (SelectedRecordsMemo.Contains(rowId))
						{
							// All else will be be colored thanks a special CSS class
							foreach( TableCell cell in row.Cells )
								cell.ApplyStyle(DataGridForSuperListing.SelectedItemStyle);
							
							// Without DHTML, selected rows lose their hover handlers so the
							// selected style stays visible.
							if (Enabled && !IsDHTMLItemSelectingEnabled)
							{
								row.Attributes.Remove("onmouseover");
								row.Attributes.Remove("onmouseout");
							}

							if( AdditionalItemShowPossibility == AdditionalItemShowPossibilityTypes.Selected )
								this.CreateAdditionalItem(rowId, row);					
						}
				}
            }

			// With several pages all navigation is enabled, then first and previous are disabled
			// on page 0, and next and last on the final page; one page disables all.
			if( GetNumberOfPages > 1 )
			{
                DropDownListGoToPageNumber.SelectedIndex = DataGridForSuperListing.CurrentPageIndex;

                ImageButtonMoveToFirstPage.Enabled = true;
				ImageButtonMoveToPreviousPage.Enabled = true;
				ImageButtonMoveToNextPage.Enabled = true;
				ImageButtonMoveToLastPage.Enabled = true;
				DropDownListGoToPageNumber.Enabled = true;

				if (DataGridForSuperListing.CurrentPageIndex == 0)
				{
					ImageButtonMoveToFirstPage.Enabled = false;
					ImageButtonMoveToPreviousPage.Enabled = false;
				}
				else if (DataGridForSuperListing.CurrentPageIndex == DataGridForSuperListing.PageCount-1)
				{
					ImageButtonMoveToNextPage.Enabled = false;
					ImageButtonMoveToLastPage.Enabled = false;				
				}
			}
			else
			{
				ImageButtonMoveToFirstPage.Enabled = false;
				ImageButtonMoveToPreviousPage.Enabled = false;
				ImageButtonMoveToNextPage.Enabled = false;
				ImageButtonMoveToLastPage.Enabled = false;
				DropDownListGoToPageNumber.Enabled = false;
            }

			if (SearchingCapability.SearchCriterias.Length > 0)
			{
				LabelNumberOfFoundRecords.Visible = true;
				LabelNumberOfFoundRecords.Text = string.Format(NumberOfFoundRecordsMessage, this._DataSourceDataTable.DefaultView.Count);
			}
	
			LabelNumberOfRecords.Text = string.Format(this.NumberOfAllRecordsMessage, this.NumberOfItems);

			base.FillPagingDropDown();
           
			// The search box gets back the originally searched text when it differs, ignoring
			// case; the search button is disabled for blank text.
			if (ShowSearchingCapability)
			{				
				if (this.SearchingCapability != null && String.Compare(TextBoxSearchCriterias.Text, SearchingCapability.OriginalSearchedString, true) != 0)
				{
					TextBoxSearchCriterias.Text = SearchingCapability.OriginalSearchedString;
                   ImageButtonExtendedShowAllEntries.Visible = true;
				} 
	
				TextBoxSearchCriterias.Text = TextBoxSearchCriterias.Text.Trim();
				ImageButtonExtendedSearch.Enabled = true;
				if (TextBoxSearchCriterias.Text.Length == 0)
					ImageButtonExtendedSearch.Enabled = false;
			}
			
			base.DisableAllControls();
			
			// Searching is hidden when no search was made, no other search functions exist, and
			// the list is empty or fits on one page.
			if (StringFunctions.IsEmptyString(SearchingCapability.OriginalSearchedString) && ShowSearchingCapability
				&& 
				((this.NumberOfItems == 0) || 
				(AllowPaging &&
				GetNumberOfPages == 1))
				)
				if (PanelSearchingOtherFunctions.Controls.Count == 0 )
					ShowSearchingCapability = false;

			// The grid's top pager row is shown only when some non-literal built-in function
			// control is visible, or hidden outright for an empty grid when
			// HideTopPanelWhenNoControlsAreFound is set.
			if (DataGridForSuperListing.Controls.Count > 0 && !ShowSearchingCapability)
			{
				Table table = DataGridForSuperListing.Controls[0] as Table;
				if (table != null)
				{
					DataGridItem topItem = table.Controls[0] as DataGridItem;
					if (topItem != null && topItem.ItemType == ListItemType.Pager
						&& TableCellOtherFunctions.Controls.Count == 0)
					{
						if (DataGridForSuperListing.Items.Count == 0 && this.HideTopPanelWhenNoControlsAreFound)
							topItem.Visible = false;
						else
						{
							bool visible = false;

							foreach( Control control in TableCellBuiltInFunctions.Controls )
								if( !( control is LiteralControl ) )
									visible |= control.Visible;

							topItem.Visible = visible;
						}
					}
				}
			}
			// With SpecialButtonsVisible false, which is the default, delete, unselect-all and
			// select-all end hidden whatever was decided above.
			if(!SpecialButtonsVisible){
				ImageButtonExtendedDeleteSelectedItems.Visible=false;
				ImageButtonExtendedUnSelectAllItems.Visible=false;
				ImageButtonExtendedSelectAllItems.Visible=false;
			}
		}
		#endregion
		
		#region Overriden eventhandlers for controls
		protected override void ImageButtonExtendedUnSelectAllItems_Click(System.Object sender, System.Web.UI.ImageClickEventArgs e)
		{		
			base.ImageButtonExtendedUnSelectAllItems_Click(sender, e);
			
			// SelectFirst runs after the base click, so when no ids remain selected and rows are
			// listed, the first row becomes selected again.
			SelectFirst();
		}
		#endregion
		#region Private variables
		/// <summary>
		/// -1 means no default client highlight is emitted by RegisterJSScript.
		/// </summary>
		private int _numberOfHighlightningColumn = -1;
        private bool _SpecialButtonsVisible = false;
		private AdditionalItemShowPossibilityTypes _AdditionalItemShowPossibility = AdditionalItemShowPossibilityTypes.Selected;
		private string _DHTMLItemSelectedEventHandler = string.Empty;
		#endregion
		#region Public types
		/// <summary>
		/// Chooses whether PreRender adds the additional item to every row or only to selected
		/// rows; Selected is the default.
		/// </summary>
		public enum AdditionalItemShowPossibilityTypes
		{
			All,
			Selected
		}
		#endregion
    }
}
