using System.Windows;
using System.Windows.Controls;

namespace zenteVo.Customtool
{
    /// <summary>
    /// Interaction logic for OKbutton.xaml
    /// </summary>
    public partial class OKbutton : UserControl
    {
        /// <summary>
        /// Builds the full ring from XAML: a 360-degree Arc with thickness 2 and no stretch, so its
        /// size stays fixed.
        /// </summary>
        public OKbutton()
        {
            InitializeComponent();
        }
    }
}
