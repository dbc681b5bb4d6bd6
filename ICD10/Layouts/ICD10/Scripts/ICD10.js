/* ICD10 web part: moves between the pages of the ICD-10 archive without leaving the web part page, by the page
   method when the part provides to nobody, else by loading the page again with ?file= so that its consumers follow.
   The pages seen (Back, Forward) are kept in a cookie. */
(function ($) {
    var START_PAGE = 'ICD-10/start.html';
    var URI_PREFIX = 'http://ontology.example/ontologies/ICD-10_2012-09-21#';
    var HISTORY_COOKIE = 'icd10_history';

    function readHistory() {
        var saved = $.cookie(HISTORY_COOKIE);
        return saved ? $.evalJSON(saved) : { pages: [], index: -1 };
    }

    function field(part, name) {
        return part.find('[id$=_' + name + ']');
    }

    // The term URI as ICD10UserControl.Page_Load builds it from a file; none for the start page.
    function termUri(file) {
        return file == START_PAGE ? '' : URI_PREFIX + file.substring(file.lastIndexOf('/') + 1, file.indexOf('.html'));
    }

    // A link's target, relative to the folder of the page shown.
    function resolve(file, href) {
        var path = file.split('/');
        path.pop();
        $.each(href.split('/'), function (i, step) {
            if (step == '..') path.pop(); else if (step != '.') path.push(step);
        });
        return path.join('/');
    }

    function show(part, file) {
        if (field(part, 'IsConnected').val() == 'True') {
            window.location.search = '?file=' + encodeURIComponent(file);
            return;
        }
        $.ajax({
            type: 'POST',
            url: '/_layouts/ICD10/ICD10_Ajax.aspx/getICD10Content',
            contentType: 'application/json; charset=utf-8',
            dataType: 'json',
            data: $.toJSON({ termstoreId: '00000000-0000-0000-0000-000000000000', file: file, uri: termUri(file) }),
            success: function (answer) {
                part.find('.htmlcontent').replaceWith(answer.d);
                field(part, 'SelectedPage').val(file);
            },
            error: function () {
                field(part, 'Error').text("Could not read '" + file + "'");
            }
        });
    }

    // Opens a page and records it after the one shown, or moves by `step` through the pages seen.
    function open(part, file, step) {
        var history = readHistory();
        if (step) {
            if (!history.pages[history.index + step]) return;
            history.index += step;
            file = history.pages[history.index];
        } else {
            history.pages.splice(++history.index, history.pages.length, file);
        }
        $.cookie(HISTORY_COOKIE, $.toJSON(history));
        show(part, file);
    }

    $(function () {
        $('.icd10').each(function () {
            var part = $(this);
            var history = readHistory();
            var shown = field(part, 'SelectedPage').val();
            if (shown && history.pages[history.index] != shown) {
                history.pages.splice(++history.index, history.pages.length, shown);
                $.cookie(HISTORY_COOKIE, $.toJSON(history));
            }
            part.on('click', '.icd10_home_button', function () { open(part, START_PAGE); })
                .on('click', '.icd10_backward_button', function () { open(part, null, -1); })
                .on('click', '.icd10_forward_button', function () { open(part, null, 1); })
                .on('click', '.icd10_up_button', function () { open(part, 'ICD-10/' + $(this).attr('href')); })
                .on('click', '.htmlcontent a[href]', function (event) {
                    event.preventDefault();
                    open(part, resolve(field(part, 'SelectedPage').val(), $(this).attr('href')));
                });
        });
    });
})(jQuery);
