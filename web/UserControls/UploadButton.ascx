<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.UserControls.UploadButton" %>
<input id="RealFile" type="file" runat="server" size="50" />
<asp:CheckBox id="Upload" runat="server" Text='<%# ASPNetPortal._.__["COMPONENTS_UploadButton_Upload"] %>' />
<asp:Label id="InvalidCharsErrorMessage" runat="server" CssClass="NormalRed" Visible="false" Text='<%# ASPNetPortal._.__["COMPONENTS_UploadButton_InvalidChars"] %>' />
<asp:CustomValidator id="CustomValidatorUpload" runat="server" Display="Dynamic" CssClass="NormalRed" OnServerValidate="ServerCheckinValidation" />
