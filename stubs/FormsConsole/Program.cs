// Stand-in for the phone: starts GenericApp.App on the stand-in platform (Phone.cs), prints the
// visible page after each action and takes typed commands:
//   N          taps or toggles element N        N text   types text into element N
//   menu       opens or closes the drawer        back     the phone's back button
//   refresh    pulls the list to refresh         quit     ends the program
// While an alert is open, the next line answers it (its button's text, or 1 / 2).
using System;
using System.Text;
using System.Threading;
using Xamarin.Forms;

namespace FormsConsole
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            Phone.Setup();
            var ended = new ManualResetEventSlim();
            var changed = new AutoResetEvent(false);
            Phone.Quitting += ended.Set;
            var rendering = false;
            Phone.Ui.Worked += () =>
            {
                if (rendering)
                    rendering = false;
                else
                    changed.Set();
            };
            Screen screen = null;
            var acted = false;
            Phone.Ui.Post(_ =>
            {
                screen = new Screen();
                new GenericApp.App().SendStart();
            }, null);

            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    var command = line;
                    Phone.Ui.Send(_ =>
                    {
                        if (!screen.Handle(command))
                            Console.Write("?\n> ");
                        else
                            acted = true;
                    }, null);
                }
                Phone.Quit();
            }) { IsBackground = true }.Start();

            // Prints the page when the UI thread has been quiet for a moment and it has changed.
            string last = null;
            while (!ended.IsSet)
            {
                if (WaitHandle.WaitAny(new WaitHandle[] { changed, ended.WaitHandle }) == 1)
                    break;
                while (changed.WaitOne(200) || !Phone.Ui.IsIdle)
                {
                }
                string page = null;
                Phone.Ui.Send(_ =>
                {
                    rendering = true;
                    page = screen.Render();
                    Application.Current?.SavePropertiesAsync();
                }, null);
                if ((page != last || acted) && !ended.IsSet)
                    Console.Write(page + "> ");
                acted = false;
                last = page;
            }
            Phone.Ui.Send(_ => Application.Current?.SavePropertiesAsync(), null);
            Console.WriteLine();
        }
    }
}
