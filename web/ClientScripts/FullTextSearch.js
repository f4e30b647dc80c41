// Full-text search box: Enter starts the search; the button is enabled only while a text is typed.
function DoSearchingForFullText(buttonId) {
	var e = window.event;
	if (e && e.keyCode == 13) { e.returnValue = false; document.getElementById(buttonId).click(); }
}
function DisableSearchingForFullText(textBox, buttonId) {
	document.getElementById(buttonId).disabled = textBox.value.replace(/\s/g, '').length == 0;
}
