  /*
   * Client proxy for a SOAP web service, sent over HTTP through SoapHttpClientProtocol. Each
   * remote operation has three entry points. The blocking one passes the operation name and an
   * argument array to Invoke and casts element 0 of the returned array to its result type. The
   * Begin/End pair does the same through BeginInvoke and EndInvoke. The data classes below are
   * plain public-field types that XmlSerializer writes and reads in the service namespace.
   * RegisterRequest extends CRMInfo, so a request also carries the installation fields. Warning
   * 1591, which reports missing XML doc comments, is switched off for the whole file.
   */
  #pragma warning disable 1591

namespace TALTERIA.CRM.Core.WebLookupService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members instead of into them. The
    /// binding name and namespace must agree with the service description so that requests match
    /// its operations.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://talteria.com/WebLookup/Service.asmx")]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public Service() {
            // Sets a fixed default endpoint; callers can assign Url on the instance to target
            // another server before calling an operation.
            this.Url = "http://lookup.example:2048/Service.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/WebLookup/Service.asmx/GetCurrentVersion", RequestNamespace="http://talteria.com/WebLookup/Service.asmx", ResponseNamespace="http://talteria.com/WebLookup/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RegisterLibrary GetCurrentVersion(CRMInfo crmInfo) {
            // Invoke locates the SOAP metadata by this method name, so the string must match the
            // C# method name. It throws a SoapException when the server returns a fault.
            object[] results = this.Invoke("GetCurrentVersion", new object[] {
                        crmInfo});
            // The wrapped response yields one element, the operation's return value, so index 0 is
            // always the result.
            return ((RegisterLibrary)(results[0]));
        }
        
        /// <summary>
        /// Returns at once. The callback runs when the reply arrives, and asyncState is handed back
        /// on the IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginGetCurrentVersion(CRMInfo crmInfo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCurrentVersion", new object[] {
                        crmInfo}, callback, asyncState);
        }
        
        public RegisterLibrary EndGetCurrentVersion(System.IAsyncResult asyncResult) {
            // Must receive the IAsyncResult from BeginGetCurrentVersion; it blocks until
            // completion and rethrows any fault from the call.
            object[] results = this.EndInvoke(asyncResult);
            return ((RegisterLibrary)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/WebLookup/Service.asmx/GetRegister", RequestNamespace="http://talteria.com/WebLookup/Service.asmx", ResponseNamespace="http://talteria.com/WebLookup/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RegisterResponse GetRegister(RegisterRequest request, int registerTypeCode) {
            // Arguments go into the array in the order of the method parameters; reordering them
            // would send each value under the wrong element.
            object[] results = this.Invoke("GetRegister", new object[] {
                        request,
                        registerTypeCode});
            return ((RegisterResponse)(results[0]));
        }
        
        public System.IAsyncResult BeginGetRegister(RegisterRequest request, int registerTypeCode, System.AsyncCallback callback, object asyncState) {
            // The array order must match the blocking GetRegister, because both map onto the same
            // SOAP message.
            return this.BeginInvoke("GetRegister", new object[] {
                        request,
                        registerTypeCode}, callback, asyncState);
        }
        
        public RegisterResponse EndGetRegister(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RegisterResponse)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/WebLookup/Service.asmx/GetValidCountryISOCode3s", RequestNamespace="http://talteria.com/WebLookup/Service.asmx", ResponseNamespace="http://talteria.com/WebLookup/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] GetValidCountryISOCode3s(CRMInfo crmInfo) {
            object[] results = this.Invoke("GetValidCountryISOCode3s", new object[] {
                        crmInfo});
            // The result is deserialized from the response as an array of strings and then cast
            // from object.
            return ((string[])(results[0]));
        }
        
        public System.IAsyncResult BeginGetValidCountryISOCode3s(CRMInfo crmInfo, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetValidCountryISOCode3s", new object[] {
                        crmInfo}, callback, asyncState);
        }
        
        public string[] EndGetValidCountryISOCode3s(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/WebLookup/Service.asmx/IsCountryIsoCode3Valid", RequestNamespace="http://talteria.com/WebLookup/Service.asmx", ResponseNamespace="http://talteria.com/WebLookup/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsCountryIsoCode3Valid(CRMInfo crmInfo, string countryIsoCode3) {
            // Sends both the installation data and the code to be checked in a single request.
            object[] results = this.Invoke("IsCountryIsoCode3Valid", new object[] {
                        crmInfo,
                        countryIsoCode3});
            // The value comes back boxed, so it is unboxed directly to bool.
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginIsCountryIsoCode3Valid(CRMInfo crmInfo, string countryIsoCode3, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsCountryIsoCode3Valid", new object[] {
                        crmInfo,
                        countryIsoCode3}, callback, asyncState);
        }
        
        /// <summary>
        /// Unboxes the same way as the blocking call; it rethrows the server fault if one occurred.
        /// </summary>
        public bool EndIsCountryIsoCode3Valid(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
    }
    
    /// <summary>
    /// XmlInclude lets the serializer accept a RegisterRequest wherever a CRMInfo is declared,
    /// marking it with xsi:type.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://talteria.com/WebLookup/Service.asmx")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RegisterRequest))]
    public class CRMInfo {
        
        /// <summary>
        /// A non-nullable DateTime, so it is always serialized, as DateTime.MinValue when left
        /// unset.
        /// </summary>
        public System.DateTime CRMInstalledDate;
        
        public string CRMISOCode3;
        
        public string CRMCulture;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://talteria.com/WebLookup/Service.asmx")]
    public class RegisterResponse {
        
        public string TypeName;
        
        public int TypeVersion;
        
        public string FailedUrl;
        
        /// <summary>
        /// Reports whether the code in the request was accepted by the server.
        /// </summary>
        public bool RequestedISOCode3Valid;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://talteria.com/WebLookup/Service.asmx")]
    public class RegisterLibrary {
        
        /// <summary>
        /// Both arrays travel as base64 text inside the XML and are decoded back to raw bytes on
        /// receipt.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] RawData;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] RawSymbolStore;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://talteria.com/WebLookup/Service.asmx")]
    public class RegisterRequest : CRMInfo {
        
        public string RegisterISOCode3;
        
        public string SuggestedRegisterTypeName;
        
        /// <summary>
        /// An int field is always sent; an unset suggestion goes out as 0.
        /// </summary>
        public int SuggestedRegisterVersion;
    }
}

#pragma warning restore 1591
