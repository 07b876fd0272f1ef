// The site's own small scripts, called by the pages and by the scripts the code-behind emits.

// The code-behind clears the row boxes with $(':checkbox').attr('checked', ''), which unticked
// them in the jQuery it was written for; jQuery 3 would tick them all.
$.attrHooks.checked = { set: function (box, value) { box.checked = !!value; if (value) box.setAttribute('checked', 'checked'); else box.removeAttribute('checked'); return true; } };

// Row colours of the list grids (GridView1_RowDataBound): the hover colour, then back to the
// row's own (the normal colour on odd k, the alternate on even k).
function l_in(row, k, normal, alter, hover) { row.style.backgroundColor = hover || '#fff3c4'; }
function l_out(row, k, normal, alter) { row.style.backgroundColor = (k % 2 == 1 ? normal : alter) || ''; }

// A short notice that goes away by itself: message(text, 0).
function message(text, kind) {
    var box = $('#message');
    if (box.length == 0) box = $('<div id="message"></div>').appendTo('body');
    box.text(text).show();
    setTimeout(function () { box.fadeOut(); }, 3000);
}

// A new captcha image on the login page.
function ffx() { $('#captcha').attr('src', 'ValidateCode.ashx?' + Math.random()); }

// The menu of leftframe: the groups from load_man_nav, the screens from load_qx.
var menu_screens = [];
function load_menu() {
    $.get('menu.ashx', { act: 'nav' }, function (html) { $('#man_nav').html(html); });
    $.getJSON('menu.ashx', { act: 'qx' }, function (data) { menu_screens = data.student; });
}
function list_sub_nav(id, title) {
    $('#man_nav li').removeClass('current');
    $('#' + id).addClass('current');
    var links = $('<div id="sub_nav"></div>');
    $.each(menu_screens, function (i, s) {
        if (s.tea3 == title && s.tea2) {
            $('<a target="mainframe"></a>').attr('href', s.tea2).text(s.tea1).appendTo(links);
        }
    });
    $('#sub_nav').remove();
    links.insertAfter($('#' + id).closest('ul'));
}

// The rights tree of admin/N25_quanxian.aspx: get_quanxian() shows the tree of the teacher
// chosen in Tea; a ticked box posts value="true".
function get_quanxian() {
    $.get('../menu.ashx', { act: 'tree', teaid: $('#Tea').val() }, function (html) { $('#tree').html(html); });
}
function set_box(box, checked) { box.checked = checked; box.value = checked ? 'true' : 'false'; }
function selectCheckBoxes(menuID, checked, box) {
    set_box(box, checked);
    $('#' + menuID + ' :checkbox').each(function () { set_box(this, checked); });
}
function ll_hide(menuID) { $('#' + menuID).hide(); $('#hide_' + menuID).hide(); $('#show_' + menuID).show(); }
function ll_show(menuID) { $('#' + menuID).show(); $('#show_' + menuID).hide(); $('#hide_' + menuID).show(); }
function list_chick_1(box, mainID, partID) {
    set_box(box, box.checked);
    $('[id=child_' + partID + ']').each(function () { set_box(this, box.checked); });
    if (box.checked) set_box(document.getElementById('zoor_' + mainID), true);
}
function child_check(box, mainID, partID) {
    set_box(box, box.checked);
    if (box.checked) {
        set_box(document.getElementById('ck_' + partID), true);
        set_box(document.getElementById('zoor_' + mainID), true);
    }
}
