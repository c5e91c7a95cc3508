using System.Windows;
using System.Windows.Controls;

namespace zenteVo.Panels;


public partial class RegScanActivePanel2 : UserControl
{

    public RegScanActivePanel2()
    {
        InitializeComponent();
    }
    /// <summary>
    /// Both Cancel buttons share this handler; tell them apart by sender.
    /// </summary>
    private void Start_Clicked(object sender, RoutedEventArgs e)
    {
     
    }
}
