<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.ResearchContractListControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SLCNewVersion.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<cc:Panel id="FunctionPanel" runat="server">
	<script type="text/javascript">
	function ConfirmDeletion() { return confirm('<%= ASPNetPortal._.__["PHARMA_ResearchContractList_ConfirmDeletion"] %>'); }
	</script>
	<cc:ImageButtonExtended id="ButtonNewContract" runat="server" Text="PHARMA_ResearchContractList_New" EnabledImageUrl="~/images/slc_new.gif" />
	<cc:ImageButtonExtended id="ButtonEditContract" runat="server" Text="PHARMA_ResearchContractList_Edit" EnabledImageUrl="~/images/slc_detail.gif" />
	<cc:ImageButtonExtended id="ButtonDeleteContract" runat="server" Text="PHARMA_ResearchContractList_Delete" EnabledImageUrl="~/images/slc_delete.gif" />
</cc:Panel>
<crm:SLC id="ListContractsSLC" runat="server" DataKeyField="PrimaryKey" MaximumOfSelectedItems="1">
	<Columns>
		<cc:TrimmedHyperLinkColumn DataTextField="ContractName" DataNavigateUrlField="UrlToContract" HeaderText="PHARMA_ResearchContractList_Name" />
		<asp:TemplateColumn Visible="false"><ItemTemplate><asp:Label id="pk" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "PrimaryKey") %>' /></ItemTemplate></asp:TemplateColumn>
		<asp:ButtonColumn CommandName="Delete" Text="X" />
	</Columns>
</crm:SLC>
