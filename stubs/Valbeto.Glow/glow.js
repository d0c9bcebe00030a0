// Stand-in for Valbeto.Glow's client plug-ins, on Debian's jQuery UI: sortable lists, drag
// handles and the look-up text box's suggestions.
(function ($) {
	var sortable = $.fn.sortable;

	// The lists of one call are joined, so that an item can be dragged from one into another; an
	// ordered list's hidden value (its ids as JSON, which the form posts) follows each change.
	// Method calls go to jQuery UI's sortable as they are.
	$.fn.sortable = function (options) {
		if (typeof options === 'string')
			return sortable.apply(this, arguments);
		var lists = this, update = options.update;
		return sortable.call(lists, $.extend({}, options, {
			connectWith: lists,
			handle: lists.find(options.handle).length ? options.handle : false,
			update: function () {
				var list = $(this);
				list.filter('ul').next('input[type=hidden]').val(JSON.stringify(list.children('li').map(function () { return $(this).attr('data-ids').split(','); }).get()));
				if (update)
					update.apply(this, arguments);
			}
		}));
	};

	// Marks the handle that a sortable item is dragged by.
	$.fn.draghandle = function () {
		return this.css('cursor', 'move');
	};

	// The look-up text box: the typed text goes to its data-onlookup function, which may ask the
	// holder's callback (box.lookUp); the answer goes to its data-oncallback function, which shows
	// it (box.suggest); a picked suggestion is added to the box and to its raw value.
	$(function () {
		$('[data-onlookup]').each(function () {
			var element = $(this), text = element.children('input[type=text]'), raw = element.children('input[type=hidden]'),
				suggestions = $('<span class="suggestions"></span>').insertAfter(text).hide();

			function call(name, argument) {
				var handler = window[element.attr(name)];
				if (handler)
					handler(box, argument);
			}

			var box = {
				text: function (value) { return text.val(value); },
				lookUp: function (value) {
					WebForm_DoCallback(element.attr('data-callbackid'), value, function (result) { call('data-oncallback', result); }, null, null, true);
				},
				// items: [{ value, suggestedHtml, selectedHtml }]; null hides the suggestions
				suggest: function (items, noMatchText) {
					suggestions.empty().toggle(items != null);
					if (items && !items.length)
						$('<span class="nomatch"></span>').text(noMatchText).appendTo(suggestions);
					$.each(items || [], function (i, item) {
						$('<a href="#" class="suggestion"></a>').html(item.suggestedHtml).appendTo(suggestions).on('click', function (e) {
							e.preventDefault();
							box.select(item);
						});
					});
				},
				select: function (item) {
					raw.val(raw.val() ? raw.val() + element.attr('data-delimiter') + item.value : item.value);
					element.children('.novalue').remove();
					$('<span class="selected"></span>').html(item.selectedHtml).appendTo(element);
					call('data-onchange');
				}
			};

			text.on('input', function () {
				call(text.val() ? 'data-onlookup' : 'data-onclear', text.val());
			});
		});
	});
})(jQuery);
