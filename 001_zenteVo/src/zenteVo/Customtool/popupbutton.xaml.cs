using System.Windows;
using System.Windows.Controls;

namespace zenteVo.Customtool
{
    /// <summary>
    /// Interaction logic for popupbutton.xaml
    /// </summary>
    public partial class popupbutton : UserControl
    {
        /// <summary>
        /// The XAML holds only an empty Grid, so the control renders nothing until content is
        /// added.
        /// </summary>
        public popupbutton()
        {
            InitializeComponent();
        }
    }
}
