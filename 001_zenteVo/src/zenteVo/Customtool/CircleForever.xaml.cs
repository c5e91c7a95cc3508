/*
 * Loads its XAML layout and does nothing more; whatever it displays or animates is declared in the
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace zenteVo.Customtool
{
    /// <summary>
    /// Interaction logic for CircleForever.xaml
    /// </summary>
    public partial class CircleForever : UserControl
    {
        public CircleForever()
        {
            InitializeComponent();
        }
    }
}
