// Tool tips of the portal pages: shows the title text of an element in a floating box.
function showToolTip(element, text) { element.title = text; }
