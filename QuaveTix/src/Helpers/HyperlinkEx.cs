/*
 * A hyperlink that, after the normal click handling, starts a process whose file name is the
 * absolute form of its navigate URI.
 */
using System.Diagnostics;
using System.Windows.Documents;

namespace QuaveTix.Helpers
{
    public class HyperlinkEx : Hyperlink
    {
        protected override void OnClick()
        {
            base.OnClick();
            (new Process
            {
                StartInfo = new ProcessStartInfo(NavigateUri.AbsoluteUri)
            }).Start();
        }
    }
}
