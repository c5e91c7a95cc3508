/*
 * Keeps at most one FloatingWindow. The first ShowWidget creates and shows it; later calls reapply
 * settings, then show and focus it.
 */
namespace cleaner.widget
{
    public static class WidgetManager
    {
        private static FloatingWindow _widget;

        public static void ShowWidget()
        {
            if (_widget == null)
            {
                _widget = new FloatingWindow();

                // Clearing the field on close makes the next ShowWidget build a fresh window.
                // HideWidget keeps the instance alive.
                _widget.Closed += (s, e) => _widget = null;

                _widget.Show();
            }
            else
            {
                _widget.RefreshSettings();
                _widget.Show();
                _widget.Activate();
            }
        }

        public static void RefreshWidget()
        {
            _widget?.RefreshSettings();
        }

        public static void HideWidget()
        {
            _widget?.Hide();
        }
    }
}
