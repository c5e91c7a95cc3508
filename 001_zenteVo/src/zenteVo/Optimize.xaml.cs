/*
 * User control whose optimize button handler only makes the mainop element visible; the
 * constructor just loads the XAML layout and test has an empty body.
 */
using Microsoft.Win32.TaskScheduler;
using System.Data.SQLite;
using System.ServiceProcess;
using System.Windows;
using System.Windows.Controls;

namespace zenteVo
{
    /// <summary>
    /// Interaction logic for Optimize.xaml
    /// </summary>
    public partial class Optimize : UserControl
    {
        public Optimize()
        {
            InitializeComponent();
        }

        public void test()
        {
        }


        private void optimize_Click_1(object sender, RoutedEventArgs e)
        {
            mainop.Visibility = Visibility.Visible;



        }
    }
}
