// Stand-in for the phone's screen and touch: prints the visible page as text and takes typed
// commands (see Program.cs). Part of the stand-in phone; no Xamarin.Forms renderer is served here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsConsole
{
    class Screen
    {
        readonly List<Element> elements = new List<Element>();
        readonly Queue<AlertArguments> alerts = new Queue<AlertArguments>();
        StringBuilder text;

        public Screen()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => alerts.Enqueue(alert));
        }

        /// <summary>
        /// The visible page as text, with its elements numbered; an open alert comes last.
        /// </summary>
        public string Render()
        {
            elements.Clear();
            text = new StringBuilder();
            if (Phone.Shown.Count == 0)
                return "";
            var visible = Phone.Shown;
            var top = visible.Last();
            var drawer = visible.OfType<MasterDetailPage>().FirstOrDefault();
            text.AppendLine("==== " + (drawer != null ? "[menu] " : "") + top.Title + " ====");
            Walk(top);
            if (alerts.Count > 0)
            {
                var alert = alerts.Peek();
                text.AppendLine("**** " + alert.Title + ": " + alert.Message);
                text.AppendLine(alert.Accept == null ? "     [" + alert.Cancel + "]" : "     [1] " + alert.Accept + "   [2] " + alert.Cancel);
            }
            return text.ToString();
        }

        void Walk(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            switch (element)
            {
                case Label label:
                    if (!string.IsNullOrEmpty(label.Text))
                        text.AppendLine(label.Text);
                    return;
                case Entry entry:
                    Number(entry, "Entry \"" + (entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text) + "\"" + (entry.IsReadOnly ? " (solo lectura)" : ""));
                    return;
                case Editor editor:
                    Number(editor, "Editor \"" + editor.Text + "\"" + (editor.IsReadOnly ? " (solo lectura)" : ""));
                    return;
                case DatePicker picker:
                    Number(picker, "Fecha " + picker.Date.ToString(picker.Format) + (picker.IsEnabled ? "" : " (solo lectura)"));
                    return;
                case Button button:
                    Number(button, "Botón \"" + button.Text + "\"" + (button.IsEnabled ? "" : " (desactivado)"));
                    return;
                case XLabs.Forms.Controls.CheckBox check:
                    Number(check, (check.Checked ? "[x] " : "[ ] ") + check.DefaultText);
                    return;
                case FAB.Forms.FloatingActionButton fab:
                    Number(fab, "Botón \"+\"");
                    return;
                case ListView list:
                    var index = 0;
                    foreach (var item in list.ItemsSource ?? new object[0])
                    {
                        var template = list.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : list.ItemTemplate;
                        var cell = (Cell)template.CreateContent();
                        cell.BindingContext = item;
                        var page = text;
                        text = new StringBuilder();
                        Walk(((ViewCell)cell).View);
                        var row = text.ToString().Trim().Replace(Environment.NewLine, " | ");
                        text = page;
                        Number(new Row(list, index++), row);
                    }
                    if (index == 0)
                        text.AppendLine("(lista vacía)");
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Walk(child);
        }

        void Number(Element element, string description)
        {
            elements.Add(element);
            text.AppendLine("[" + elements.Count + "] " + description);
        }

        /// <summary>
        /// A typed line: the answer to an open alert, or a command. Returns false when the line
        /// means nothing here.
        /// </summary>
        public bool Handle(string line)
        {
            line = line.Trim();
            if (alerts.Count > 0)
            {
                var alert = alerts.Peek();
                bool answer;
                if (alert.Accept == null || line == "2" || line.Equals(alert.Cancel, StringComparison.OrdinalIgnoreCase))
                    answer = false;
                else if (line == "1" || line.Equals(alert.Accept, StringComparison.OrdinalIgnoreCase))
                    answer = true;
                else
                    return false;
                alerts.Dequeue();
                alert.SetResult(answer);
                return true;
            }
            var menu = Phone.Shown.OfType<MasterDetailPage>().FirstOrDefault();
            switch (line)
            {
                case "menu":
                    if (menu == null)
                        return false;
                    menu.IsPresented = !menu.IsPresented;
                    return true;
                case "back":
                    if (!Application.Current.MainPage.SendBackButtonPressed())
                        Phone.Quit();
                    return true;
                case "refresh":
                    var list = Phone.Shown.Last().Descendants().OfType<ListView>().FirstOrDefault(l => l.IsPullToRefreshEnabled);
                    if (list == null)
                        return false;
                    ((IListViewController)list).SendRefreshing();
                    return true;
                case "quit":
                    Phone.Quit();
                    return true;
            }
            var space = line.IndexOf(' ');
            if (!int.TryParse(space < 0 ? line : line.Substring(0, space), out var number) || number < 1 || number > elements.Count)
                return false;
            var value = space < 0 ? null : line.Substring(space + 1);
            switch (elements[number - 1])
            {
                case InputView input when value != null && !input.IsReadOnly:
                    input.Text = value;
                    return true;
                case DatePicker picker when value != null && picker.IsEnabled:
                    if (!DateTime.TryParseExact(value, picker.Format, CultureInfo.CurrentCulture, DateTimeStyles.None, out var date))
                        return false;
                    picker.Date = date;
                    return true;
                case Button button when value == null && button.IsEnabled:
                    ((IButtonController)button).SendClicked();
                    return true;
                case XLabs.Forms.Controls.CheckBox check when value == null:
                    check.Checked = !check.Checked;
                    return true;
                case FAB.Forms.FloatingActionButton fab when value == null:
                    fab.SendClicked();
                    return true;
                case Row row when value == null:
                    ((IListViewController)row.List).NotifyRowTapped(row.Index, null);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A row of a list, as the numbered element that a tap selects.
        /// </summary>
        class Row : Element
        {
            public Row(ListView list, int index)
            {
                List = list;
                Index = index;
            }

            public ListView List { get; }
            public int Index { get; }
        }
    }
}
