/*
 * Wraps a remote map-reporting SOAP service as a client class. Each operation comes as a blocking
 * method plus a Begin/End pair, and each one packs its arguments into an object array in signature
 * order and passes it to the inherited Invoke, BeginInvoke or EndInvoke. The Guid from
 * CreateRenderingContext is the contextId taken by the setter, Add and Render calls.
 * CreateInactiveRenderingContext and its picture-source variant return the inactiveContextId taken
 * by the AddInactive calls and RenderHyperlinkToInactivePicture. Context state lives on the
 * server, while the client holds only Url and inherited settings; the polygon, bound, geocoding
 * and coordinate calls need no context.
 */
using System;
using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace TALTERIA.CRM.Dorledex.MapService {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://talteria.com/MapReport/Service.asmx")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GeoRegion))]
    public class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        /// <remarks/>
        public Service() {
            // The constructor only sets the endpoint. Every Invoke and BeginInvoke posts to
            // whatever Url holds at the moment of the call, so assigning Url after construction
            // retargets all later requests. The class attributes above name the SOAP binding and
            // its namespace, make the debugger step through these members, and add GeoRegion to
            // the types the XML serializer knows for this client.
            this.Url = "http://mapreport.example:8009/Service.asmx";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/CreateRenderingContext", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid CreateRenderingContext() {
            // Invoke finds this operation's SOAP metadata by the name string, so the string must
            // match the C# method name exactly. The attribute above supplies the SOAPAction, the
            // request and response namespaces, and literal, wrapped formatting. An empty argument
            // array yields an empty wrapper element. The call blocks until the reply arrives or
            // the inherited Timeout elapses. A server fault surfaces as SoapException and a
            // transport failure as WebException.
            object[] results = this.Invoke("CreateRenderingContext", new object[0]);
            // results[0] holds the deserialized return value. The unboxing cast needs a boxed Guid
            // there, and a null would throw NullReferenceException. The Guid obtained here is the
            // value the later context-based calls expect as contextId.
            return ((System.Guid)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCreateRenderingContext(System.AsyncCallback callback, object asyncState) {
            // BeginInvoke sends the same request without blocking and returns at once. When the
            // reply arrives, callback runs if one was given, and asyncState comes back as the
            // result's AsyncState. The Begin methods carry no SOAP attribute of their own and
            // borrow the synchronous method's metadata through the name string.
            return this.BeginInvoke("CreateRenderingContext", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.Guid EndCreateRenderingContext(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the request is still running, then yields the same results array
            // the blocking call would. Faults from the server are thrown here, not from the Begin
            // method. Pass it the IAsyncResult returned by BeginCreateRenderingContext on this
            // same instance.
            object[] results = this.EndInvoke(asyncResult);
            // Same unboxing as the blocking form, so a null first result throws here too.
            return ((System.Guid)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/GetHandlerUrl", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetHandlerUrl() {
            // Takes no context and returns the text in results[0]. Nothing on the client parses or
            // checks that text, and a null reference passes through the string cast unchanged.
            object[] results = this.Invoke("GetHandlerUrl", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetHandlerUrl(System.AsyncCallback callback, object asyncState) {
            // Wired like BeginCreateRenderingContext, with only the operation name changed. That
            // name must equal the synchronous method's name for the metadata lookup to succeed.
            return this.BeginInvoke("GetHandlerUrl", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetHandlerUrl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // The string cast cannot fail on null. It fails only if results[0] holds some other
            // type.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/SetValueIndicatorSize", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetValueIndicatorSize(System.Guid contextId, int minSize, int maxSixe) {
            // In the wrapped, literal style each parameter becomes a child element named after it,
            // so contextId, minSize and maxSixe, spelled as here, are what the server receives,
            // and renaming one changes the request. The array order must follow the signature. A
            // call with (id, 5, 20) sends minSize 5 and maxSixe 20, and swapped entries would not
            // be caught at compile time. The values go out as given, with no comparison between
            // them.
            this.Invoke("SetValueIndicatorSize", new object[] {
                        contextId,
                        minSize,
                        maxSixe});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetValueIndicatorSize(System.Guid contextId, int minSize, int maxSixe, System.AsyncCallback callback, object asyncState) {
            // The argument array must stay identical in order to the one in SetValueIndicatorSize.
            // callback and asyncState are kept out of it because BeginInvoke takes them
            // separately.
            return this.BeginInvoke("SetValueIndicatorSize", new object[] {
                        contextId,
                        minSize,
                        maxSixe}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetValueIndicatorSize(System.IAsyncResult asyncResult) {
            // A void operation still has to be ended. EndInvoke completes the exchange and throws
            // any fault, and its empty result is discarded.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/SetStrokeColor", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetStrokeColor(System.Guid contextId, int color) {
            // color is sent as a plain int element with no conversion or range check, so the value
            // reaches the service exactly as passed.
            this.Invoke("SetStrokeColor", new object[] {
                        contextId,
                        color});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetStrokeColor(System.Guid contextId, int color, System.AsyncCallback callback, object asyncState) {
            // Same two-entry array as the blocking form. Adding or reordering a parameter means
            // changing both methods together.
            return this.BeginInvoke("SetStrokeColor", new object[] {
                        contextId,
                        color}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetStrokeColor(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/SetStrokeOpacity", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetStrokeOpacity(System.Guid contextId, float opacity) {
            // opacity goes out as an xsd float in culture-invariant text, so 0.5 is written with a
            // dot in every locale. The client does not clamp it to any range.
            this.Invoke("SetStrokeOpacity", new object[] {
                        contextId,
                        opacity});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetStrokeOpacity(System.Guid contextId, float opacity, System.AsyncCallback callback, object asyncState) {
            // Passes the float through untouched, and formatting happens only when the request is
            // serialized.
            return this.BeginInvoke("SetStrokeOpacity", new object[] {
                        contextId,
                        opacity}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetStrokeOpacity(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/SetStrokeWeight", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetStrokeWeight(System.Guid contextId, int weight) {
            // weight is an int. A zero or negative value is forwarded unchanged, and any limit on
            // it is applied by the service, not here.
            this.Invoke("SetStrokeWeight", new object[] {
                        contextId,
                        weight});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetStrokeWeight(System.Guid contextId, int weight, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetStrokeWeight", new object[] {
                        contextId,
                        weight}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetStrokeWeight(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/SetStrokeFormat", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetStrokeFormat(System.Guid contextId, int color, float opacity, int weight) {
            // Sends color, opacity and weight in one request instead of three. A call with (id, c,
            // 0.5f, 2) serializes contextId, color, opacity 0.5 and weight 2 in that order. It
            // addresses the same context as the three single setters, and how the values interact
            // with theirs is decided by the service.
            this.Invoke("SetStrokeFormat", new object[] {
                        contextId,
                        color,
                        opacity,
                        weight});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetStrokeFormat(System.Guid contextId, int color, float opacity, int weight, System.AsyncCallback callback, object asyncState) {
            // The four entries must match SetStrokeFormat's array position for position, because
            // the shared metadata maps them to element names by index.
            return this.BeginInvoke("SetStrokeFormat", new object[] {
                        contextId,
                        color,
                        opacity,
                        weight}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetStrokeFormat(System.IAsyncResult asyncResult) {
            // Ends the request started by BeginSetStrokeFormat and rethrows any fault it produced.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/SetSearchVisible", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetSearchVisible(System.Guid contextId, bool value) {
            // value serializes as the xsd boolean true or false alongside the context id.
            this.Invoke("SetSearchVisible", new object[] {
                        contextId,
                        value});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetSearchVisible(System.Guid contextId, bool value, System.AsyncCallback callback, object asyncState) {
            // Same pair of entries as SetSearchVisible, sent without blocking.
            return this.BeginInvoke("SetSearchVisible", new object[] {
                        contextId,
                        value}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetSearchVisible(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/AddValueIndicators", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddValueIndicators(System.Guid contextId, TitleType titleType, DynamicBehavior dynamicBehavior, string valueFormatString, string hyperLinkFormatString, int color, GeoValuePoint[] points) {
            // Seven arguments go out in signature order. The enums TitleType and DynamicBehavior
            // are written as text taken from their member definitions, not as numbers, so renaming
            // a member changes what is sent. The two format strings and points are handed to the
            // serializer as they are. A null among them is serialized, not rejected on the client.
            this.Invoke("AddValueIndicators", new object[] {
                        contextId,
                        titleType,
                        dynamicBehavior,
                        valueFormatString,
                        hyperLinkFormatString,
                        color,
                        points});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddValueIndicators(System.Guid contextId, TitleType titleType, DynamicBehavior dynamicBehavior, string valueFormatString, string hyperLinkFormatString, int color, GeoValuePoint[] points, System.AsyncCallback callback, object asyncState) {
            // The array must mirror AddValueIndicators entry for entry. A mismatch would shift
            // values into the wrong elements without any error on the client.
            return this.BeginInvoke("AddValueIndicators", new object[] {
                        contextId,
                        titleType,
                        dynamicBehavior,
                        valueFormatString,
                        hyperLinkFormatString,
                        color,
                        points}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAddValueIndicators(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/SetDynamicValueIndicators", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetDynamicValueIndicators(System.Guid contextId, int radius, int categoriesCount, LegendDescription[] descriptions, GeoValuePoint[] points) {
            // Sends radius and categoriesCount together with two arrays, descriptions and points.
            // The client does not compare the length of descriptions with categoriesCount, so
            // categoriesCount 3 with two descriptions is sent as it stands.
            this.Invoke("SetDynamicValueIndicators", new object[] {
                        contextId,
                        radius,
                        categoriesCount,
                        descriptions,
                        points});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetDynamicValueIndicators(System.Guid contextId, int radius, int categoriesCount, LegendDescription[] descriptions, GeoValuePoint[] points, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetDynamicValueIndicators", new object[] {
                        contextId,
                        radius,
                        categoriesCount,
                        descriptions,
                        points}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetDynamicValueIndicators(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/AddGraphs", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddGraphs(System.Guid contextId, GraphTitleType titleType, DynamicBehavior dynamicBehavior, string valueFormatString, int[] colors, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] GeoMultiValuePoint[] points, int maxHeight) {
            // points is marked XmlArrayItem IsNullable=false, so null entries are left out of the
            // XML instead of written as nil elements. For example, {p0, null, p2} arrives as two
            // items, shifting p2 to the second position. colors has no such mark. maxHeight
            // travels last, after the arrays, matching the signature.
            this.Invoke("AddGraphs", new object[] {
                        contextId,
                        titleType,
                        dynamicBehavior,
                        valueFormatString,
                        colors,
                        points,
                        maxHeight});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddGraphs(System.Guid contextId, GraphTitleType titleType, DynamicBehavior dynamicBehavior, string valueFormatString, int[] colors, GeoMultiValuePoint[] points, int maxHeight, System.AsyncCallback callback, object asyncState) {
            // This signature lacks the XmlArrayItem mark on points, but serialization follows the
            // synchronous AddGraphs metadata found by name. Null points are therefore skipped here
            // as well.
            return this.BeginInvoke("AddGraphs", new object[] {
                        contextId,
                        titleType,
                        dynamicBehavior,
                        valueFormatString,
                        colors,
                        points,
                        maxHeight}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAddGraphs(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/AddRegions", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddRegions(System.Guid contextId, GeoValueRegion[] regions) {
            // Sends the regions array with the context id. An empty array still costs a full round
            // trip and produces an empty element.
            this.Invoke("AddRegions", new object[] {
                        contextId,
                        regions});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddRegions(System.Guid contextId, GeoValueRegion[] regions, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddRegions", new object[] {
                        contextId,
                        regions}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAddRegions(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/AddFixColorRegionIds", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddFixColorRegionIds(System.Guid contextId, PolygonBubbleType bubbleType, PolygonDynamicBehavior behavior, GeoColorRegion[] regions) {
            // Takes the same PolygonBubbleType and PolygonDynamicBehavior pair as SetRegionFormat,
            // plus GeoColorRegion entries. Each call sends its own copy of the two enum values,
            // and the client does nothing to keep them consistent between the calls.
            this.Invoke("AddFixColorRegionIds", new object[] {
                        contextId,
                        bubbleType,
                        behavior,
                        regions});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddFixColorRegionIds(System.Guid contextId, PolygonBubbleType bubbleType, PolygonDynamicBehavior behavior, GeoColorRegion[] regions, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddFixColorRegionIds", new object[] {
                        contextId,
                        bubbleType,
                        behavior,
                        regions}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAddFixColorRegionIds(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/SetRegionFormat", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SetRegionFormat(System.Guid contextId, PolygonBubbleType bubbleType, PolygonDynamicBehavior behavior, int categoriesCount, float opacity, LegendDescription description) {
            // Unlike SetDynamicValueIndicators, description here is a single LegendDescription
            // rather than an array, sent with categoriesCount and an opacity float. The six
            // entries must stay in signature order.
            this.Invoke("SetRegionFormat", new object[] {
                        contextId,
                        bubbleType,
                        behavior,
                        categoriesCount,
                        opacity,
                        description});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSetRegionFormat(System.Guid contextId, PolygonBubbleType bubbleType, PolygonDynamicBehavior behavior, int categoriesCount, float opacity, LegendDescription description, System.AsyncCallback callback, object asyncState) {
            // Mirrors SetRegionFormat's six entries, with callback and asyncState appended as
            // separate arguments.
            return this.BeginInvoke("SetRegionFormat", new object[] {
                        contextId,
                        bubbleType,
                        behavior,
                        categoriesCount,
                        opacity,
                        description}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSetRegionFormat(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/AddLines", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddLines(System.Guid contextId, GeoLine[] lines, int offset) {
            // offset is an int sent after lines. The client neither interprets it nor checks it
            // against the array length.
            this.Invoke("AddLines", new object[] {
                        contextId,
                        lines,
                        offset});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddLines(System.Guid contextId, GeoLine[] lines, int offset, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddLines", new object[] {
                        contextId,
                        lines,
                        offset}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAddLines(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/AddPolyLine", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddPolyLine(System.Guid contextId, SortType sortType, GeoValuePoint[] points) {
            // sortType is sent ahead of points. The points are serialized in array order, and the
            // client does no sorting whatever sortType holds.
            this.Invoke("AddPolyLine", new object[] {
                        contextId,
                        sortType,
                        points});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddPolyLine(System.Guid contextId, SortType sortType, GeoValuePoint[] points, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddPolyLine", new object[] {
                        contextId,
                        sortType,
                        points}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAddPolyLine(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/RenderHtml", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RenderHtml(System.Guid contextId, HtmlOutputSettings settings, string title) {
            // Each call is a separate HTTP request. Formats and shapes sent earlier for this
            // contextId reach this render only through state held by the server. The reply's text
            // in results[0] is returned as a string.
            object[] results = this.Invoke("RenderHtml", new object[] {
                        contextId,
                        settings,
                        title});
            // A null reference passes through unchanged, so callers that write the HTML out need
            // their own null check.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRenderHtml(System.Guid contextId, HtmlOutputSettings settings, string title, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RenderHtml", new object[] {
                        contextId,
                        settings,
                        title}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRenderHtml(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/RenderHtmlFragment", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public OutputHtmlFragment RenderHtmlFragment(System.Guid contextId, HtmlOutputSettings settings) {
            // Takes the same inputs as RenderHtml except title. The result is deserialized into an
            // OutputHtmlFragment object instead of a string.
            object[] results = this.Invoke("RenderHtmlFragment", new object[] {
                        contextId,
                        settings});
            // The cast requires results[0] to be an OutputHtmlFragment, and any other deserialized
            // type throws InvalidCastException.
            return ((OutputHtmlFragment)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRenderHtmlFragment(System.Guid contextId, HtmlOutputSettings settings, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RenderHtmlFragment", new object[] {
                        contextId,
                        settings}, callback, asyncState);
        }
        
        /// <remarks/>
        public OutputHtmlFragment EndRenderHtmlFragment(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((OutputHtmlFragment)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/GetHyperlinkToTemporaryPage", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetHyperlinkToTemporaryPage(System.Guid contextId, HtmlOutputSettings settings, string title, System.TimeSpan duration) {
            // duration is a System.TimeSpan handed straight to the serializer.
            // RenderHyperlinkToInactivePicture instead takes three ints, so a 90-minute lifetime
            // is TimeSpan.FromMinutes(90) here and (1, 30, 0) there.
            object[] results = this.Invoke("GetHyperlinkToTemporaryPage", new object[] {
                        contextId,
                        settings,
                        title,
                        duration});
            // The returned link text is passed on without any checking on the client.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetHyperlinkToTemporaryPage(System.Guid contextId, HtmlOutputSettings settings, string title, System.TimeSpan duration, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetHyperlinkToTemporaryPage", new object[] {
                        contextId,
                        settings,
                        title,
                        duration}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndGetHyperlinkToTemporaryPage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/RenderKML", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RenderKML(System.Guid contextId) {
            // Needs only the context id. The KML comes back as a single string, so the whole
            // document is held in memory once the reply is read.
            object[] results = this.Invoke("RenderKML", new object[] {
                        contextId});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRenderKML(System.Guid contextId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RenderKML", new object[] {
                        contextId}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRenderKML(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/CreateInactiveRenderingContext", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid CreateInactiveRenderingContext(GeoPoint northWest, int zoomLevel, int width, int height) {
            // Starts the second kind of context. northWest, zoomLevel, width and height are sent
            // as given, with no range check. Both kinds of context id are plain Guids, so the
            // compiler cannot stop an inactive id from being passed as contextId, or the reverse.
            object[] results = this.Invoke("CreateInactiveRenderingContext", new object[] {
                        northWest,
                        zoomLevel,
                        width,
                        height});
            // The returned Guid is what the AddInactive calls and RenderHyperlinkToInactivePicture
            // take as inactiveContextId.
            return ((System.Guid)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCreateInactiveRenderingContext(GeoPoint northWest, int zoomLevel, int width, int height, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateInactiveRenderingContext", new object[] {
                        northWest,
                        zoomLevel,
                        width,
                        height}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Guid EndCreateInactiveRenderingContext(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/CreateInactiveRenderingContextFromPictureSource", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Guid CreateInactiveRenderingContextFromPictureSource(string pictureId) {
            // Another way to obtain an inactive context, built from a pictureId string instead of
            // a position, zoom and size. The returned Guid is used the same way.
            object[] results = this.Invoke("CreateInactiveRenderingContextFromPictureSource", new object[] {
                        pictureId});
            return ((System.Guid)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginCreateInactiveRenderingContextFromPictureSource(string pictureId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CreateInactiveRenderingContextFromPictureSource", new object[] {
                        pictureId}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Guid EndCreateInactiveRenderingContextFromPictureSource(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Guid)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/AddInactiveRegionIdsOpaque", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddInactiveRegionIdsOpaque(System.Guid inactiveContextId, int color, int borderColor, float borderWidth, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] GeoPolygonRefByID[] polygons) {
            // One fill color, one border color and a float border width are sent once for the
            // whole polygons array. polygons is marked IsNullable=false, so null entries are
            // dropped from the request.
            this.Invoke("AddInactiveRegionIdsOpaque", new object[] {
                        inactiveContextId,
                        color,
                        borderColor,
                        borderWidth,
                        polygons});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddInactiveRegionIdsOpaque(System.Guid inactiveContextId, int color, int borderColor, float borderWidth, GeoPolygonRefByID[] polygons, System.AsyncCallback callback, object asyncState) {
            // The Begin form carries no array attribute, but the synchronous method's metadata
            // still governs how polygons is written.
            return this.BeginInvoke("AddInactiveRegionIdsOpaque", new object[] {
                        inactiveContextId,
                        color,
                        borderColor,
                        borderWidth,
                        polygons}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAddInactiveRegionIdsOpaque(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/AddInactiveRegionIds", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddInactiveRegionIds(System.Guid inactiveContextId, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] ColorInfo[] colors, [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)] GeoPolygonRefByID[] polygons) {
            // Both colors and polygons skip null entries, and colors is an array rather than the
            // single value of the opaque variant. Dropping nulls independently can leave the two
            // lists with different lengths on the wire: {c0, null} with {p0, p1} arrives as one
            // color and two polygons.
            this.Invoke("AddInactiveRegionIds", new object[] {
                        inactiveContextId,
                        colors,
                        polygons});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddInactiveRegionIds(System.Guid inactiveContextId, ColorInfo[] colors, GeoPolygonRefByID[] polygons, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddInactiveRegionIds", new object[] {
                        inactiveContextId,
                        colors,
                        polygons}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAddInactiveRegionIds(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/AddInactiveCircles", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddInactiveCircles(System.Guid inactiveContextId, int color, int[] radius, GeoPoint[] points) {
            // radius is an int array and points a GeoPoint array, sent as separate lists with one
            // color value. The client does not check that their lengths match.
            this.Invoke("AddInactiveCircles", new object[] {
                        inactiveContextId,
                        color,
                        radius,
                        points});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddInactiveCircles(System.Guid inactiveContextId, int color, int[] radius, GeoPoint[] points, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AddInactiveCircles", new object[] {
                        inactiveContextId,
                        color,
                        radius,
                        points}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAddInactiveCircles(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/AddInactiveLabels", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void AddInactiveLabels(System.Guid inactiveContextId, int textColor, float emSize, InactiveTextVerticalAlign vAlign, InactiveTextHorizontalAlign hAlign, string[] labels, GeoPoint[] labelsLocation) {
            // labels and labelsLocation are separate arrays, as in AddInactiveCircles, and their
            // lengths are not compared here. emSize is a float, and vAlign and hAlign serialize as
            // enum text. textColor is one int value.
            this.Invoke("AddInactiveLabels", new object[] {
                        inactiveContextId,
                        textColor,
                        emSize,
                        vAlign,
                        hAlign,
                        labels,
                        labelsLocation});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginAddInactiveLabels(System.Guid inactiveContextId, int textColor, float emSize, InactiveTextVerticalAlign vAlign, InactiveTextHorizontalAlign hAlign, string[] labels, GeoPoint[] labelsLocation, System.AsyncCallback callback, object asyncState) {
            // All seven entries must keep AddInactiveLabels' order, because two adjacent enum
            // entries swapped would be sent under the wrong element names.
            return this.BeginInvoke("AddInactiveLabels", new object[] {
                        inactiveContextId,
                        textColor,
                        emSize,
                        vAlign,
                        hAlign,
                        labels,
                        labelsLocation}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndAddInactiveLabels(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/RenderInactivePicture", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RenderInactivePicture() {
            // Takes no context id, unlike RenderHyperlinkToInactivePicture and the AddInactive
            // calls, so the request names no context at all. The reply's text is returned as a
            // string.
            object[] results = this.Invoke("RenderInactivePicture", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRenderInactivePicture(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("RenderInactivePicture", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRenderInactivePicture(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/RenderHyperlinkToInactivePicture", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string RenderHyperlinkToInactivePicture(System.Guid inactiveContextId, int hours, int minutes, int seconds) {
            // The lifetime is split into hours, minutes and seconds sent as three ints. The client
            // does not normalize them, so (0, 90, 0) goes out as ninety minutes rather than (1,
            // 30, 0), and negative parts are forwarded too.
            object[] results = this.Invoke("RenderHyperlinkToInactivePicture", new object[] {
                        inactiveContextId,
                        hours,
                        minutes,
                        seconds});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginRenderHyperlinkToInactivePicture(System.Guid inactiveContextId, int hours, int minutes, int seconds, System.AsyncCallback callback, object asyncState) {
            // Sends the same four entries without blocking, and the link is obtained from
            // EndRenderHyperlinkToInactivePicture.
            return this.BeginInvoke("RenderHyperlinkToInactivePicture", new object[] {
                        inactiveContextId,
                        hours,
                        minutes,
                        seconds}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndRenderHyperlinkToInactivePicture(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/GetPolygonInfosByPoint", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public PolygonInfoResponse[] GetPolygonInfosByPoint(GeoPoint[] points) {
            // Needs no context: an array of points goes out and an array of PolygonInfoResponse
            // comes back. The return attribute tells the serializer the result items are not nil.
            // This method does not check that the result count equals the number of input points.
            object[] results = this.Invoke("GetPolygonInfosByPoint", new object[] {
                        points});
            return ((PolygonInfoResponse[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPolygonInfosByPoint(GeoPoint[] points, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPolygonInfosByPoint", new object[] {
                        points}, callback, asyncState);
        }
        
        /// <remarks/>
        public PolygonInfoResponse[] EndGetPolygonInfosByPoint(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PolygonInfoResponse[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/GetPolygonInfosById", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public PolygonInfo[] GetPolygonInfosById(long[] polygonIds) {
            // Looks polygons up by long ids instead of points, and returns PolygonInfo rather than
            // PolygonInfoResponse. Ids are written as xsd long, so values beyond the int range are
            // carried intact.
            object[] results = this.Invoke("GetPolygonInfosById", new object[] {
                        polygonIds});
            return ((PolygonInfo[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetPolygonInfosById(long[] polygonIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPolygonInfosById", new object[] {
                        polygonIds}, callback, asyncState);
        }
        
        /// <remarks/>
        public PolygonInfo[] EndGetPolygonInfosById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((PolygonInfo[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/GetRegionsBound", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeoBound GetRegionsBound(long[] regionIds) {
            // Sends the region ids and receives one GeoBound for the whole set, not one per id. An
            // empty ids array is still sent, and whatever comes back is cast without a null check.
            object[] results = this.Invoke("GetRegionsBound", new object[] {
                        regionIds});
            return ((GeoBound)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetRegionsBound(long[] regionIds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRegionsBound", new object[] {
                        regionIds}, callback, asyncState);
        }
        
        /// <remarks/>
        public GeoBound EndGetRegionsBound(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GeoBound)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/GeocodeAddress", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeocoderResponse GeocodeAddress(string address, string googleAPIKey) {
            // Sends address and googleAPIKey in the request body on every call. The key is
            // supplied by the caller each time and is not kept on the client. The reply becomes a
            // single GeocoderResponse.
            object[] results = this.Invoke("GeocodeAddress", new object[] {
                        address,
                        googleAPIKey});
            return ((GeocoderResponse)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGeocodeAddress(string address, string googleAPIKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GeocodeAddress", new object[] {
                        address,
                        googleAPIKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public GeocoderResponse EndGeocodeAddress(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GeocoderResponse)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/GeocodeAddresses", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeocoderResponse[] GeocodeAddresses(string[] address, string googleAPIKey) {
            // This is the batch form. The array parameter is named address but holds many entries,
            // and one googleAPIKey covers all of them in a single request. The result array is
            // cast without checking that its length equals the input's.
            object[] results = this.Invoke("GeocodeAddresses", new object[] {
                        address,
                        googleAPIKey});
            return ((GeocoderResponse[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGeocodeAddresses(string[] address, string googleAPIKey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GeocodeAddresses", new object[] {
                        address,
                        googleAPIKey}, callback, asyncState);
        }
        
        /// <remarks/>
        public GeocoderResponse[] EndGeocodeAddresses(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GeocoderResponse[])(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/IsLatitudeValid", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsLatitudeValid(string latitude) {
            // The coordinate travels as a string and is checked remotely, so even a simple
            // validity test costs a network round trip. The text is sent untrimmed and unparsed.
            object[] results = this.Invoke("IsLatitudeValid", new object[] {
                        latitude});
            // Unboxing to bool needs a boxed bool in results[0], and a null would throw rather
            // than read as false.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginIsLatitudeValid(string latitude, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsLatitudeValid", new object[] {
                        latitude}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndIsLatitudeValid(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/IsLatitudeValidExact", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsLatitudeValidExact(string latitude, CoordinateTypes coordinateTypes) {
            // Runs the same check with a CoordinateTypes value, which is sent as enum text and
            // passed through without any interpretation here.
            object[] results = this.Invoke("IsLatitudeValidExact", new object[] {
                        latitude,
                        coordinateTypes});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginIsLatitudeValidExact(string latitude, CoordinateTypes coordinateTypes, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsLatitudeValidExact", new object[] {
                        latitude,
                        coordinateTypes}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndIsLatitudeValidExact(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/IsLongitudeValid", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsLongitudeValid(string longitude) {
            // Runs the longitude counterpart of IsLatitudeValid, with the same string-in, bool-out
            // round trip.
            object[] results = this.Invoke("IsLongitudeValid", new object[] {
                        longitude});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginIsLongitudeValid(string longitude, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsLongitudeValid", new object[] {
                        longitude}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndIsLongitudeValid(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/IsLongitudeValidExact", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsLongitudeValidExact(string longitude, CoordinateTypes coordinateTypes) {
            // Sends longitude and coordinateTypes in that order, mirroring IsLatitudeValidExact.
            object[] results = this.Invoke("IsLongitudeValidExact", new object[] {
                        longitude,
                        coordinateTypes});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginIsLongitudeValidExact(string longitude, CoordinateTypes coordinateTypes, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsLongitudeValidExact", new object[] {
                        longitude,
                        coordinateTypes}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndIsLongitudeValidExact(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/IsGPSCoordinateValid", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsGPSCoordinateValid(string latitude, string longitude) {
            // Checks latitude and longitude as a pair in one request instead of two single-axis
            // calls. The strings are sent in that order, so swapping the arguments checks a
            // different pair.
            object[] results = this.Invoke("IsGPSCoordinateValid", new object[] {
                        latitude,
                        longitude});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginIsGPSCoordinateValid(string latitude, string longitude, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsGPSCoordinateValid", new object[] {
                        latitude,
                        longitude}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndIsGPSCoordinateValid(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/IsGPSCoordinateValidExact", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsGPSCoordinateValidExact(string latitude, string longitude, CoordinateTypes coordinateTypes) {
            // Adds coordinateTypes as the third entry after the two coordinate strings.
            object[] results = this.Invoke("IsGPSCoordinateValidExact", new object[] {
                        latitude,
                        longitude,
                        coordinateTypes});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginIsGPSCoordinateValidExact(string latitude, string longitude, CoordinateTypes coordinateTypes, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsGPSCoordinateValidExact", new object[] {
                        latitude,
                        longitude,
                        coordinateTypes}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndIsGPSCoordinateValidExact(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/ParseLatitude", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal ParseLatitude(string latitude) {
            // Returns a decimal produced by the service. The unboxing cast requires a boxed
            // decimal, so a null in results[0] would throw NullReferenceException rather than
            // yield zero. The client does not call IsLatitudeValid first; that would be a separate
            // round trip.
            object[] results = this.Invoke("ParseLatitude", new object[] {
                        latitude});
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginParseLatitude(string latitude, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ParseLatitude", new object[] {
                        latitude}, callback, asyncState);
        }
        
        /// <remarks/>
        public decimal EndParseLatitude(System.IAsyncResult asyncResult) {
            // Any parse failure reported by the service as a fault is thrown here, when the
            // asynchronous request is ended.
            object[] results = this.EndInvoke(asyncResult);
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/ParseLatitudeExact", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal ParseLatitudeExact(string latitude, CoordinateTypes coordinateTypes) {
            // Same parse with coordinateTypes added. The two entries go in signature order.
            object[] results = this.Invoke("ParseLatitudeExact", new object[] {
                        latitude,
                        coordinateTypes});
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginParseLatitudeExact(string latitude, CoordinateTypes coordinateTypes, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ParseLatitudeExact", new object[] {
                        latitude,
                        coordinateTypes}, callback, asyncState);
        }
        
        /// <remarks/>
        public decimal EndParseLatitudeExact(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/ParseLongitude", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal ParseLongitude(string longitude) {
            // Longitude counterpart of ParseLatitude, with the same decimal unboxing on the
            // result.
            object[] results = this.Invoke("ParseLongitude", new object[] {
                        longitude});
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginParseLongitude(string longitude, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ParseLongitude", new object[] {
                        longitude}, callback, asyncState);
        }
        
        /// <remarks/>
        public decimal EndParseLongitude(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/ParseLongitudeExact", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal ParseLongitudeExact(string longitude, CoordinateTypes coordinateTypes) {
            // Sends longitude then coordinateTypes, mirroring ParseLatitudeExact.
            object[] results = this.Invoke("ParseLongitudeExact", new object[] {
                        longitude,
                        coordinateTypes});
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginParseLongitudeExact(string longitude, CoordinateTypes coordinateTypes, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ParseLongitudeExact", new object[] {
                        longitude,
                        coordinateTypes}, callback, asyncState);
        }
        
        /// <remarks/>
        public decimal EndParseLongitudeExact(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((decimal)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/ParseGPSCoordinate", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeoPoint ParseGPSCoordinate(string latitude, string longitude) {
            // Parses both coordinates in one request and returns the GeoPoint the serializer
            // builds from the reply. Latitude must come first in the array to match the signature.
            object[] results = this.Invoke("ParseGPSCoordinate", new object[] {
                        latitude,
                        longitude});
            return ((GeoPoint)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginParseGPSCoordinate(string latitude, string longitude, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ParseGPSCoordinate", new object[] {
                        latitude,
                        longitude}, callback, asyncState);
        }
        
        /// <remarks/>
        public GeoPoint EndParseGPSCoordinate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GeoPoint)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://talteria.com/MapReport/Service.asmx/ParseGPSCoordinateExact", RequestNamespace="http://talteria.com/MapReport/Service.asmx", ResponseNamespace="http://talteria.com/MapReport/Service.asmx", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GeoPoint ParseGPSCoordinateExact(string latitude, string longitude, CoordinateTypes coordinateTypes) {
            // Adds coordinateTypes as the third entry. The result is cast to GeoPoint just as in
            // ParseGPSCoordinate.
            object[] results = this.Invoke("ParseGPSCoordinateExact", new object[] {
                        latitude,
                        longitude,
                        coordinateTypes});
            return ((GeoPoint)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginParseGPSCoordinateExact(string latitude, string longitude, CoordinateTypes coordinateTypes, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("ParseGPSCoordinateExact", new object[] {
                        latitude,
                        longitude,
                        coordinateTypes}, callback, asyncState);
        }
        
        /// <remarks/>
        public GeoPoint EndParseGPSCoordinateExact(System.IAsyncResult asyncResult) {
            // Like every End method here, this one needs the IAsyncResult from the matching Begin
            // call on this same instance, and it throws any fault the request produced.
            object[] results = this.EndInvoke(asyncResult);
            return ((GeoPoint)(results[0]));
        }
    }
}
