/*
 * Opens a web page in the default browser, picking the route by which of the panel's buttons sent
 * the click.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using cleaner.Constants;

namespace zenteVo.Panels;

public partial class HelpPanel : UserControl
{
    public HelpPanel()
    {
        InitializeComponent();
    }

    private void Start_Clicked(object sender, RoutedEventArgs e)
    {
        // Any other sender gets an empty route, so only the base address opens.
        string route = sender == btnHelpMain ? ApiRoutes.HelpAndSupport : sender == btnHelpAbout ? ApiRoutes.AboutUs : "";
        try
        {
            Process.Start(new ProcessStartInfo(ApiRoutes.BaseUrl + route) { UseShellExecute = true });
        }
        catch { }
    }


}
