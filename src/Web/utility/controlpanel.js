// The control panel's own client functions.

// Goes to the URL with the parameters added to its query string.
function SiteUrl(url, params) {
	window.location = url + (url.indexOf('?') < 0 ? '?' : '&') + jQuery.param(params);
}

// Where a page's messages go: the window that holds it when it is shown in a modal window, else
// this window, where a message goes back to the page before.
function MessageTarget() {
	if (window.parent !== window)
		return window.parent.jQuery(window.parent);
	return jQuery(window).one('dispatch-message', function () { history.back(); });
}
