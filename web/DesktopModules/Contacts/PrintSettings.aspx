<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.PrintSettings" %>
<html>
<head>
	<title><%= _["CONTACTS_PrintSettings_Title"] %></title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
<h2 class="Head"><%= _["CONTACTS_PrintSettings_Title"] %></h2>
<table class="Normal">
	<tr><td valign="top"><asp:RadioButton id="ListRadio" runat="server" GroupName="Kind" Checked="true" /><%= _["CONTACTS_PrintSettings_List"] %></td><td></td></tr>
	<tr><td valign="top"><asp:RadioButton id="RecordsRadio" runat="server" GroupName="Kind" /><%= _["CONTACTS_PrintSettings_Records"] %></td>
		<td><table id="FirmRecord" runat="server" class="Normal"><tr>
				<td><asp:CheckBox id="infoFirm" runat="server" Checked="true" /><%= _["CONTACTS_PrintSettings_InfoFirm"] %></td>
				<td><asp:CheckBox id="persons" runat="server" /><%= _["CONTACTS_PrintSettings_Persons"] %></td>
				<td><asp:CheckBox id="centers" runat="server" /><%= _["CONTACTS_PrintSettings_Centers"] %></td>
				<td><asp:CheckBox id="Projects" runat="server" /><%= _["CONTACTS_PrintSettings_Projects"] %></td></tr></table>
			<table id="PersonRecord" runat="server" class="Normal"><tr>
				<td><asp:CheckBox id="infoPerson" runat="server" Checked="true" /><%= _["CONTACTS_PrintSettings_InfoPerson"] %></td></tr></table>
			<asp:CheckBox id="Activities" runat="server" /><%= _["CONTACTS_PrintSettings_Activities"] %>
			<asp:CheckBox id="Documents" runat="server" /><%= _["CONTACTS_PrintSettings_Documents"] %>
			<asp:CheckBox id="references" runat="server" /><%= _["CONTACTS_PrintSettings_References"] %></td></tr>
	<tr><td valign="top"><asp:RadioButton id="LabelRadio" runat="server" GroupName="Kind" /><%= _["CONTACTS_PrintSettings_Labels"] %></td>
		<td><asp:RadioButton id="LabelOptionA" runat="server" GroupName="LabelOption" Checked="true" AutoPostBack="true" /><%= _["CONTACTS_PrintSettings_LabelA"] %>
			<asp:RadioButton id="LabelOptionB" runat="server" GroupName="LabelOption" AutoPostBack="true" /><%= _["CONTACTS_PrintSettings_LabelB"] %>
			<asp:CheckBox id="PrintContAddress" runat="server" /><%= _["CONTACTS_PrintSettings_ContactAddress"] %>
			<table id="TABLE5" runat="server" class="Normal" border="1"><tr><td><input type="radio" id="firstlabel1" name="LabelPositionA" value="1" runat="server" />1</td><td><input type="radio" id="firstlabel2" name="LabelPositionA" value="2" runat="server" />2</td></tr><tr><td><input type="radio" id="firstlabel3" name="LabelPositionA" value="3" runat="server" />3</td><td><input type="radio" id="firstlabel4" name="LabelPositionA" value="4" runat="server" />4</td></tr><tr><td><input type="radio" id="firstlabel5" name="LabelPositionA" value="5" runat="server" />5</td><td><input type="radio" id="firstlabel6" name="LabelPositionA" value="6" runat="server" />6</td></tr><tr><td><input type="radio" id="firstlabel7" name="LabelPositionA" value="7" runat="server" />7</td><td><input type="radio" id="firstlabel8" name="LabelPositionA" value="8" runat="server" />8</td></tr><tr><td><input type="radio" id="firstlabel9" name="LabelPositionA" value="9" runat="server" />9</td><td><input type="radio" id="firstlabel10" name="LabelPositionA" value="10" runat="server" />10</td></tr><tr><td><input type="radio" id="firstlabel11" name="LabelPositionA" value="11" runat="server" />11</td><td><input type="radio" id="firstlabel12" name="LabelPositionA" value="12" runat="server" />12</td></tr><tr><td><input type="radio" id="firstlabel13" name="LabelPositionA" value="13" runat="server" />13</td><td><input type="radio" id="firstlabel14" name="LabelPositionA" value="14" runat="server" />14</td></tr></table>
			<table id="Table6" runat="server" class="Normal" border="1"><tr><td><input type="radio" id="SecondLabel1" name="LabelPositionB" value="1" runat="server" />1</td><td><input type="radio" id="SecondLabel2" name="LabelPositionB" value="2" runat="server" />2</td><td><input type="radio" id="SecondLabel3" name="LabelPositionB" value="3" runat="server" />3</td></tr><tr><td><input type="radio" id="SecondLabel4" name="LabelPositionB" value="4" runat="server" />4</td><td><input type="radio" id="SecondLabel5" name="LabelPositionB" value="5" runat="server" />5</td><td><input type="radio" id="SecondLabel6" name="LabelPositionB" value="6" runat="server" />6</td></tr><tr><td><input type="radio" id="SecondLabel7" name="LabelPositionB" value="7" runat="server" />7</td><td><input type="radio" id="SecondLabel8" name="LabelPositionB" value="8" runat="server" />8</td><td><input type="radio" id="SecondLabel9" name="LabelPositionB" value="9" runat="server" />9</td></tr><tr><td><input type="radio" id="SecondLabel10" name="LabelPositionB" value="10" runat="server" />10</td><td><input type="radio" id="SecondLabel11" name="LabelPositionB" value="11" runat="server" />11</td><td><input type="radio" id="SecondLabel12" name="LabelPositionB" value="12" runat="server" />12</td></tr><tr><td><input type="radio" id="SecondLabel13" name="LabelPositionB" value="13" runat="server" />13</td><td><input type="radio" id="SecondLabel14" name="LabelPositionB" value="14" runat="server" />14</td><td><input type="radio" id="SecondLabel15" name="LabelPositionB" value="15" runat="server" />15</td></tr><tr><td><input type="radio" id="SecondLabel16" name="LabelPositionB" value="16" runat="server" />16</td><td><input type="radio" id="SecondLabel17" name="LabelPositionB" value="17" runat="server" />17</td><td><input type="radio" id="SecondLabel18" name="LabelPositionB" value="18" runat="server" />18</td></tr><tr><td><input type="radio" id="SecondLabel19" name="LabelPositionB" value="19" runat="server" />19</td><td><input type="radio" id="SecondLabel20" name="LabelPositionB" value="20" runat="server" />20</td><td><input type="radio" id="SecondLabel21" name="LabelPositionB" value="21" runat="server" />21</td></tr><tr><td><input type="radio" id="SecondLabel22" name="LabelPositionB" value="22" runat="server" />22</td><td><input type="radio" id="SecondLabel23" name="LabelPositionB" value="23" runat="server" />23</td><td><input type="radio" id="SecondLabel24" name="LabelPositionB" value="24" runat="server" />24</td></tr></table></td></tr>
	<tr><td valign="top"><asp:RadioButton id="RadioEnvelope" runat="server" GroupName="Kind" /><%= _["CONTACTS_PrintSettings_Envelopes"] %></td>
		<td><input type="radio" id="EnvelopeTypeA" name="EnvelopeType" runat="server" checked="true" /><%= _["CONTACTS_PrintSettings_EnvelopeA"] %>
			<input type="radio" id="EnvelopeTypeB" name="EnvelopeType" runat="server" /><%= _["CONTACTS_PrintSettings_EnvelopeB"] %>
			<asp:CheckBox id="PrintContAddressEnvelope" runat="server" /><%= _["CONTACTS_PrintSettings_ContactAddress"] %></td></tr>
</table>
<asp:Button id="PreviewButton" runat="server" CssClass="CommandButton" />
<asp:Button id="PrintButton" runat="server" CssClass="CommandButton" OnClientClick="document.getElementById('PreviewButton').click(); return false;" />
</form>
</body>
</html>
