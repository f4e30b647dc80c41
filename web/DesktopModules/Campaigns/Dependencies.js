// The dependencies browser: four lists filled through WebService/Dependencies.asmx (SOAP). A click on an
// item shows what the other lists hold linked to it; a search fills all four; the view is saved per user.
var Dependencies_Lists = ['firms', 'persons', 'activities', 'businessOpportunities'];
var Dependencies_Names = ['Firms', 'Persons', 'Activities', 'BusinessOpportunities'];
var Dependencies_Singular = ['Firm', 'Person', 'Activity', 'BusinessOpportunity'];
var Dependencies_Columns = [['Name', 'ICO', 'City', 'Phone'], ['Name', 'FirmName', 'Phone', 'Email'],
	['Date', 'Text', 'TypeName', 'CustomerName'], ['Name', 'PhaseName', 'ExpectedReceipts', 'CustomerName']];
var Dependencies_Filters = [];

function Dependencies_Escape(text) {
	return String(text).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;');
}

// calls a web method with the parameters (name, value; an array of filters as DataFilter elements)
function Dependencies_Call(method, parameters) {
	var body = '';
	for (var i = 0; i < parameters.length; i += 2) {
		var value = parameters[i + 1];
		if (value instanceof Array) {
			var filters = '';
			for (var j = 0; j < value.length; j++) {
				filters += '<DataFilter>';
				for (var field in value[j])
					filters += '<' + field + '>' + Dependencies_Escape(value[j][field]) + '</' + field + '>';
				filters += '</DataFilter>';
			}
			value = filters;
		} else value = Dependencies_Escape(value);
		body += '<' + parameters[i] + '>' + value + '</' + parameters[i] + '>';
	}
	var request = new XMLHttpRequest();
	request.open('POST', Dependencies_ServiceUrl, false);
	request.setRequestHeader('Content-Type', 'text/xml; charset=utf-8');
	request.setRequestHeader('SOAPAction', '"http://tempuri.org/' + method + '"');
	request.send('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/"><soap:Body>'
		+ '<' + method + ' xmlns="http://tempuri.org/">' + body + '</' + method + '></soap:Body></soap:Envelope>');
	return request.responseXML;
}

function Dependencies_Fill(index) {
	var filter = Dependencies_Filters[index];
	var method = filter.Operation == 'SearchBind' ? 'Search' + Dependencies_Names[index]
		: filter.Operation == 'ItemClick' ? 'Get' + Dependencies_Names[index] + 'For' + Dependencies_Singular[Dependencies_Lists.indexOf(filter.ClickOn)]
		: 'Get' + Dependencies_Names[index];
	var xml = Dependencies_Call(method, filter.Operation == 'SearchBind' ? ['key', filter.Param, 'start', 0]
		: filter.Operation == 'ItemClick' ? ['id', filter.Param, 'start', 0] : ['par', '', 'start', 0]);
	var items = xml.getElementsByTagName(Dependencies_Singular[index]);
	var html = '';
	for (var i = 0; i < items.length; i++) {
		var id = items[i].getElementsByTagName('Id')[0].textContent;
		html += '<tr style="cursor: pointer" onclick="Dependencies_ItemClick(' + index + ', \'' + id + '\')">';
		for (var c = 0; c < Dependencies_Columns[index].length; c++) {
			var cell = items[i].getElementsByTagName(Dependencies_Columns[index][c])[0];
			html += '<td>' + Dependencies_Escape(cell ? cell.textContent : '') + '</td>';
		}
		html += '</tr>';
	}
	document.getElementById('Dependencies_' + Dependencies_Lists[index]).innerHTML = html;
}

function Dependencies_Set(index, operation, clickOn, param) {
	Dependencies_Filters[index] = { EntityType: Dependencies_Lists[index], Operation: operation, ClickOn: clickOn, Param: param,
		From: 0, FuncName: '', SearchKey: operation == 'SearchBind' ? param : '', NotInit: false };
	Dependencies_Fill(index);
}

function Dependencies_Save() {
	Dependencies_Call('SaveState', ['filter', Dependencies_Filters]);
}

function Dependencies_Init() {
	for (var i = 0; i < 4; i++) {
		var saved = Dependencies_SavedState[i];
		if (saved) Dependencies_Set(i, saved[1], saved[2], saved[3]);
		else Dependencies_Set(i, 'BindAll', '', '');
	}
}

function Dependencies_ItemClick(index, id) {
	for (var i = 0; i < 4; i++)
		if (i != index) Dependencies_Set(i, 'ItemClick', Dependencies_Lists[index], id);
	Dependencies_Save();
}

function Dependencies_Search() {
	var key = encodeURIComponent(document.getElementById('DependenciesSearchKey').value);
	for (var i = 0; i < 4; i++) Dependencies_Set(i, 'SearchBind', '', key);
	Dependencies_Save();
}

function Dependencies_Export() {
	var xml = Dependencies_Call('ExportData', ['filter', Dependencies_Filters]);
	window.open(xml.getElementsByTagName('ExportDataResult')[0].textContent);
}

// puts the firms and persons shown aside for the import that the form's post then does
function Dependencies_CreateCampaign() {
	Dependencies_Call('CreateCampaign', ['filter', Dependencies_Filters]);
	return true;
}
