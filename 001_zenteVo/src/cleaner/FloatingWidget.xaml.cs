/*
 * An empty window class whose constructor takes no further action.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using cleaner.Helpers;
using cleaner.widget;

namespace cleaner
{
    public partial class FloatingWidget : Window
    {
        public FloatingWidget()
        {
        }
    }
}
