/*
 * User control whose constructor only loads its XAML layout; the Loaded handler is wired but does
 * nothing.
 */
using System.Windows;
using System.Windows.Controls;

namespace zenteVo
{
    /// <summary>
    /// Interaction logic for Protect.xaml
    /// </summary>
    public partial class Protect : UserControl
    {
        public Protect()
        {
            InitializeComponent();
        }


        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {

        }
    }
}
