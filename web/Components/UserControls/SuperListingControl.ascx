<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.Components.UserControls.SuperListingControl" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<asp:Table id="TableForSearching" runat="server" EnableViewState="false" CssClass="SLCTop" Width="100%" CellPadding="0" CellSpacing="0">
	<asp:TableRow>
		<asp:TableCell Wrap="false">
			<asp:Label id="LabelSearchCriteriumText" runat="server" Text='<%# Talteria.CRM.Core.Localization.Translator.ReturnLocString("SLC_SearchCriteriumText") %>' />
			<asp:TextBox id="TextBoxSearchCriterias" runat="server" CssClass="NormalTextBox" />
			<cc:ImageButtonExtended id="ImageButtonExtendedSearch" runat="server" Text="&raquo;" EnabledImageUrl="~/images/slc_search.gif" />
			<cc:ImageButtonExtended id="ImageButtonExtendedShowAllEntries" runat="server" Visible="false" Text="x" EnabledImageUrl="~/images/slc_showall.gif" />
			<asp:Label id="LabelNumberOfFoundRecords" runat="server" Visible="false" CssClass="Normal" />
			<asp:Panel id="PanelSearchingOtherFunctions" runat="server" />
		</asp:TableCell>
		<asp:TableCell id="TableCellBuiltInFunctions" runat="server" CssClass="SLCBuiltInFunctions" HorizontalAlign="Right" Wrap="false">
			<cc:ImageButtonExtended id="ImageButtonExtendedSelectAllItems" runat="server" Text="+" EnabledImageUrl="~/images/slc_selectall.gif" />
			<cc:ImageButtonExtended id="ImageButtonExtendedUnSelectAllItems" runat="server" Text="-" EnabledImageUrl="~/images/slc_unselectall.gif" />
			<cc:ImageButtonExtended id="ImageButtonExtendedSwapItems" runat="server" Text="&harr;" EnabledImageUrl="~/images/slc_swap.gif" />
			<cc:ImageButtonExtended id="ImageButtonExtendedDeleteSelectedItems" runat="server" Text="X" EnabledImageUrl="~/images/slc_delete.gif" />
			<cc:ImageButtonExtended id="ExportToCSVImageButtonExtended" runat="server" Text="CSV" EnabledImageUrl="~/images/slc_csv.gif" />
			<cc:ImageButtonExtended id="ImageButtonExtendedPrint" runat="server" Text="Print" EnabledImageUrl="~/images/slc_print.gif" />
		</asp:TableCell>
	</asp:TableRow>
</asp:Table>
<asp:Table id="TableSpecialFunctions" runat="server" Width="100%" CellPadding="0" CellSpacing="0">
	<asp:TableRow>
		<asp:TableCell>
			<cc:LabelExtended id="LabelExtendedNumberOfSelectedItems" runat="server" CssClass="Normal" />
		</asp:TableCell>
		<asp:TableCell id="TableCellOtherFunctions" runat="server" HorizontalAlign="Right" Wrap="false" />
	</asp:TableRow>
</asp:Table>
<asp:PlaceHolder id="PlaceHolderDataGrid" runat="server" />
<asp:Table id="TableForOtherInfos" runat="server" Width="100%" CellPadding="0" CellSpacing="0">
	<asp:TableRow>
		<asp:TableCell>
			<asp:Label id="LabelRecordsNotFoundMessage" runat="server" CssClass="Normal" Visible="false" />
			<asp:Label id="LabelSortAscendingMessage" runat="server" Visible="false" Text='<%# Talteria.CRM.Core.Localization.Translator.ReturnLocString("SLC_SortAscendingMessage") %>' />
			<asp:Label id="LabelSortDescendingMessage" runat="server" Visible="false" Text='<%# Talteria.CRM.Core.Localization.Translator.ReturnLocString("SLC_SortDescendingMessage") %>' />
			<asp:Label id="LabelNumberOfRecords" runat="server" CssClass="Normal" />
		</asp:TableCell>
	</asp:TableRow>
</asp:Table>
<asp:Table id="TableForPaging" runat="server" CellPadding="0" CellSpacing="0">
	<asp:TableRow>
		<asp:TableCell Wrap="false">
			<asp:ImageButton id="ImageButtonMoveToFirstPage" runat="server" CommandName="MoveToFirstPage" AlternateText="|&lt;" ImageUrl="~/images/PortalCss/spacer.gif" />
			<asp:ImageButton id="ImageButtonMoveToPreviousPage" runat="server" CommandName="MoveToPreviousPage" AlternateText="&lt;" ImageUrl="~/images/PortalCss/spacer.gif" />
			<asp:DropDownList id="DropDownListGoToPageNumber" runat="server" AutoPostBack="true" CssClass="NormalTextBox" />
			<asp:ImageButton id="ImageButtonMoveToNextPage" runat="server" CommandName="MoveToNextPage" AlternateText="&gt;" ImageUrl="~/images/PortalCss/spacer.gif" />
			<asp:ImageButton id="ImageButtonMoveToLastPage" runat="server" CommandName="MoveToLastPage" AlternateText="&gt;|" ImageUrl="~/images/PortalCss/spacer.gif" />
		</asp:TableCell>
	</asp:TableRow>
</asp:Table>
