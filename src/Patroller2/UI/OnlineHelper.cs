/*
 * Wraps one help form built from a given help file, showing it modally and disposing it on
 * request, so Dispose belongs after the last ShowDialog.
 */
using System.Windows.Forms;

namespace Patroller2.UI
{
    class OnlineHelper
    {
        private OnlineHelp _helpForm;

        public OnlineHelper(string helpFile)
        {
            _helpForm = new OnlineHelp(helpFile);
        }

        public void ShowDialog()
        {
            _helpForm.ShowDialog();
        }

        const int WM_QUIT = 0;

        public void Dispose()
        {
            _helpForm.Dispose();
        }
    }
}
