// Site script: loads the partials of a page, posts the dialog forms and wires the confirm/close ids of the message boxes.
(function ($) {
    "use strict";
    var dialog = function () { return bootstrap.Modal.getOrCreateInstance(document.getElementById("dialog")); };

    // <div data-partial="/Controller/Action"> is filled with that partial; data-refresh="seconds" reloads it.
    function loadPartial(el) {
        var $el = $(el);
        return $.get($el.data("partial")).done(function (html) { $el.html(html); notify($el); });
    }
    function reloadAll() { $("[data-partial]").each(function () { loadPartial(this); }); }

    // The pick-up list marks new signals with data-notify="true".
    function notify($el) {
        if ($el.find("[data-notify=true]").length && "Notification" in window) {
            if (Notification.permission === "granted") new Notification($el.find("[data-notify=true]").data("text"));
            else Notification.requestPermission();
        }
    }

    // Posts data to url; HTML answers open in the dialog (close: a saved form's answer closes it), 202 shows an alert there, JSON answers reload the partials.
    function post(url, data, $alert, close) {
        return $.ajax({ url: url, type: "POST", data: data, traditional: true }).done(function (res, status, xhr) {
            var type = xhr.getResponseHeader("Content-Type") || "";
            if (xhr.status === 202) { ($alert && $alert.length ? $alert : $("#dialog-content")).html(res); if (!$alert) dialog().show(); }
            else if (type.indexOf("json") >= 0) { dialog().hide(); reloadAll(); }
            else if (res && !close) { $("#dialog-content").html(res).data("url", url).data("data", data); dialog().show(); }
            else { dialog().hide(); reloadAll(); }
        }).fail(function (xhr) {
            var text = xhr.responseJSON || xhr.statusText;
            $("#dialog-content").html($("<div class='alert alert-danger'>").text(text)); dialog().show();
        });
    }

    $(function () {
        $("[data-partial]").each(function () {
            var el = this, seconds = $(el).data("refresh");
            loadPartial(el);
            if (seconds) setInterval(function () { loadPartial(el); }, seconds * 1000);
        });

        // <button data-post="/url" data-values='{"a":1}'> posts those values.
        $(document).on("click", "[data-post]", function () {
            var values = $(this).data("values") || {};
            post($(this).data("post"), values);
        });

        // A form with data-ajax posts itself; the answer replaces the dialog (closes it with data-close) or shows its alert.
        $(document).on("submit", "form[data-ajax]", function (e) {
            e.preventDefault();
            var $f = $(this), data = $f.serializeArray(), button = e.originalEvent && e.originalEvent.submitter;
            if (button && button.name) data.push({ name: button.name, value: button.value }); // serializeArray leaves the pressed button out
            post($f.attr("action"), data, $f.find(".form-alert"), $f.is("[data-close]"));
        });

        // Confirm buttons of the message boxes repeat the request with messageBoxShowen=true.
        $(document).on("click", "#confirm-presence-delete, #confirm-vacation-delete, #confirm-cancel-last", function () {
            var $c = $("#dialog-content"), data = $.extend({}, $c.data("data"), { messageBoxShowen: true });
            post($c.data("url"), data);
        });
        $(document).on("click", "#close-presence-delete, #close-vacation-delete, #close-cancel-last, #close-message", function () { dialog().hide(); });

        // Month inputs reload their partial for the chosen month.
        $(document).on("change", ".month-select", function () {
            var $p = $(this).closest("[data-partial]");
            $.get($p.data("partial"), { month: this.value + "-01" }).done(function (html) { $p.html(html); });
        });

        // Forms with data-target load their GET answer into that element (searches, filters).
        $(document).on("submit", "form[data-target]", function (e) {
            e.preventDefault();
            var $f = $(this);
            $.ajax({ url: $f.attr("action"), type: $f.attr("method") || "GET", data: $f.serialize(), traditional: true })
                .done(function (html) { $($f.data("target")).html(html); });
        });
    });
})(jQuery);
