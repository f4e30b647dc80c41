// Stores the value of a web-service control (WebServiceTextBox) by a SOAP call of the service.
function WebServiceControlStore(input, url, functionName, uniqueId, errorLabelId, onClientChange) {
	var service = url.replace(/\?wsdl$/i, '');
	var stored = false;
	try {
		// the names of the method's parameters and the namespace come from the service description
		var wsdl = window.XMLHttpRequest ? new XMLHttpRequest() : new ActiveXObject('Microsoft.XMLHTTP');
		wsdl.open('GET', url, false);
		wsdl.send(null);
		var text = wsdl.responseText;
		var ns = /targetNamespace="([^"]*)"/.exec(text)[1];
		var sequence = new RegExp('<s:element name="' + functionName + '">[\\s\\S]*?</s:sequence>').exec(text)[0];
		var names = sequence.match(/name="[^"]*"/g);
		var values = new Array(uniqueId, input.value);
		var args = '';
		for (var i = 1; i < names.length && i <= values.length; i++) {
			var name = names[i].substring(6, names[i].length - 1);
			args += '<' + name + '>' + WebServiceControlXml(values[i - 1]) + '</' + name + '>';
		}
		var body = '<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/"><soap:Body>'
			+ '<' + functionName + ' xmlns="' + ns + '">' + args + '</' + functionName + '></soap:Body></soap:Envelope>';
		var request = window.XMLHttpRequest ? new XMLHttpRequest() : new ActiveXObject('Microsoft.XMLHTTP');
		request.open('POST', service, false);
		request.setRequestHeader('Content-Type', 'text/xml; charset=utf-8');
		request.setRequestHeader('SOAPAction', '"' + ns + (ns.charAt(ns.length - 1) == '/' ? '' : '/') + functionName + '"');
		request.send(body);
		stored = request.status == 200 && request.responseText.indexOf('>true<') >= 0;
	}
	catch (e) {
		stored = false;
	}
	var label = document.getElementById(errorLabelId);
	if (label != null)
		label.style.display = stored ? 'none' : '';
	if (onClientChange.length > 0 && typeof(window[onClientChange]) == 'function')
		window[onClientChange](input);
	return stored;
}

function WebServiceControlXml(s) {
	return String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;');
}
