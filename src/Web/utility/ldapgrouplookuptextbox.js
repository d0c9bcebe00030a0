// The LDAP group look-up box's client: its settings, which the control's script sets, and the
// functions that the look-up text box calls.
jQuery.extend(true, jQuery, { valbeto: { evolution: { widgets: { ldapGroupLookUpTextBox: {
	NoMatchText: '', MinimumCharacters: 1, MaximumResults: 0, SearchContentType: '', IncludeMappedGroups: false
} } } } });

// Asks the control's callback once enough characters are typed.
function LdapLookUpTextBox_OnLookUp(box, text) {
	if (text.length >= jQuery.valbeto.evolution.widgets.ldapGroupLookUpTextBox.MinimumCharacters)
		box.lookUp(text);
	else
		box.suggest(null);
}

// Shows the answer: a line a group, "value","suggested html","selected html" with quotes doubled.
function LdapLookUpTextBox_OnCallback(box, result) {
	var items = jQuery.map(result ? result.split('\n') : [], function (line) {
		var fields = jQuery.map(line.match(/"(?:[^"]|"")*"/g), function (field) { return field.slice(1, -1).replace(/""/g, '"'); });
		return { value: fields[0], suggestedHtml: fields[1], selectedHtml: fields[2] };
	});
	box.suggest(items, jQuery.valbeto.evolution.widgets.ldapGroupLookUpTextBox.NoMatchText);
}

// A group was picked: the typed text and the suggestions go.
function LdapLookUpTextBox_OnChange(box) {
	box.text('');
	box.suggest(null);
}

// The typed text was cleared: the suggestions go.
function LdapLookUpTextBox_OnClear(box) {
	box.suggest(null);
}
