using System.Windows;
using System.Windows.Controls;

namespace zenteVo.Panels;


public partial class RegScanActivePanel2 : UserControl
{

    public RegScanActivePanel2()
    {
        InitializeComponent();
    }
    /// <summary>Raised by either Cancel button; Regclean stops the scan.</summary>
    public event RoutedEventHandler? Cancel;

    /// <summary>
    /// Both Cancel buttons share this handler; tell them apart by sender.
    /// </summary>
    private void Start_Clicked(object sender, RoutedEventArgs e)
    {
        Cancel?.Invoke(sender, e);
    }
}
