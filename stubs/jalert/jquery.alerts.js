// Stand-in for the jQuery Alert Dialogs plugin (no registry serves it): jAlert(message, title)
// shows the message in a modal jQuery UI dialog with one OK button.
function jAlert(message, title, callback) {
    $('<div></div>').html(message).dialog({
        title: title || '提示',
        modal: true,
        buttons: { '确定': function () { $(this).dialog('close'); } },
        close: function () { $(this).remove(); if (callback) callback(true); }
    });
}
