/* Widget source: the tool writes the widget's guid and name into the two lines below. */
var widget = {
    guid: "00000000-0000-0000-0000-000000000000",
    widgetName: "SampleWidget",
    init: function (element) {
        element.innerHTML = this.widgetName;
    }
};
