/*
 * An Entry subclass that adds no members; its constructor does nothing.
 */
using Xamarin.Forms;

namespace GenericApp.CustomRenders
{
    public class EntryRender : Entry
    {
        public EntryRender()
        {

        }
    }
}
