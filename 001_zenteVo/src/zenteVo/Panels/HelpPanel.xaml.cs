using System.Windows;
using System.Windows.Controls;

namespace zenteVo.Panels;

public partial class HelpPanel : UserControl
{
    public HelpPanel()
    {
        InitializeComponent();
    }

    /// <summary>
    /// All three buttons (Help, Home, About) share this handler; tell them apart by sender.
    /// </summary>
    private void Start_Clicked(object sender, RoutedEventArgs e)
    {

    }


}
