// Client part of the listing grid (SuperListingControl): row selection, hover, search keys.
var SuperListingControlClientObjectCollection = new Array();

function SuperListingControlUnknownDHTMLItemSelectedEventHandler(row, slc) {
}

function HighlightRowInSuperListingControl(e, row, css) {
	if (row.oldClassName == null)
		row.oldClassName = row.className;
	row.className = css;
}

function UnHighlightRowInSuperListingControl(row) {
	if (row.oldClassName != null)
		row.className = row.oldClassName;
	row.oldClassName = null;
}

function SuperListingControlIndexOf(ids, id) {
	for (var i = 0; i < ids.length; i++)
		if (ids[i] == id)
			return i;
	return -1;
}

// Marks a row selected or not and keeps the hidden field, the counter and the styles.
function SuperListingControlItemSelection(row, slc, selected) {
	if (row == null)
		return;
	var id = row.getAttribute('ItemRecordId');
	var index = SuperListingControlIndexOf(slc.SelectedRecordIds, id);
	if (selected && index < 0)
		slc.SelectedRecordIds.push(id);
	if (!selected && index >= 0)
		slc.SelectedRecordIds.splice(index, 1);
	row.setAttribute('IsSelected', selected ? 'true' : 'false');
	var css = selected ? slc.SelectedItemStyleCss
		: (row.getAttribute('ItemType') == ItemTypeAlternatingItem ? slc.AlternatingItemStyleCss : slc.ItemStyleCss);
	if (row.oldClassName != null)
		row.oldClassName = css;
	else
		row.className = css;
	var hidden = document.getElementsByName(slc.HTMLHiddenName);
	if (hidden.length > 0)
		hidden[0].value = slc.SelectedRecordIds.join(',');
	var label = document.getElementById(slc.NumberOfSelectedItemsMessageLabelClientId);
	if (label != null) {
		label.innerHTML = slc.NumberOfSelectedItemsMessage.replace('{0}', slc.SelectedRecordIds.length);
		label.style.display = slc.SelectedRecordIds.length > 0 ? '' : 'none';
	}
}

// Click on a row: one selected item replaces the other, more are toggled up to the maximum.
function SuperListingControlOnItemClickDHTML(row, slc, handler) {
	if (slc.MaximumOfSelectedItems == 0)
		return;
	var selected = row.getAttribute('IsSelected') == 'true';
	if (!selected && slc.MaximumOfSelectedItems == 1) {
		var table = document.getElementById(slc.DataGridTableClientId);
		var rows = table == null ? new Array() : table.rows;
		for (var i = 0; i < rows.length; i++)
			if (rows[i].getAttribute('IsSelected') == 'true')
				SuperListingControlItemSelection(rows[i], slc, false);
		slc.SelectedRecordIds = new Array();
	}
	else if (!selected && slc.MaximumOfSelectedItems > 0 && slc.SelectedRecordIds.length >= slc.MaximumOfSelectedItems)
		return;
	SuperListingControlItemSelection(row, slc, !selected);
	if (handler != null)
		handler(row, slc);
	var postBack = window['SLC_' + slc.ClientId + '_PostBack'];
	if (postBack != null)
		postBack();
}

function SuperListingControlOnItemClick(row, postBackReference, doEvents) {
	if (doEvents)
		eval(postBackReference);
}

// Enter in the search box runs the search.
function DoSearchingForSuperListingControl(textBox, buttonId) {
	var e = window.event;
	if (e != null && e.keyCode == 13) {
		var button = document.getElementById(buttonId);
		if (button != null && !button.disabled)
			button.click();
		e.returnValue = false;
		return false;
	}
	return true;
}

function DisableSearchingForSuperListingControl(textBox, buttonId) {
	var button = document.getElementById(buttonId);
	if (button != null)
		button.disabled = textBox.value.replace(/^\s+|\s+$/g, '').length == 0;
}
