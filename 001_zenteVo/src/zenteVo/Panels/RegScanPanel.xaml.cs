/*
 * Shows ten check boxes for registry scan areas and keeps them in step with saved values. On
 * construction, the boxes are set from the saved values. From then on, every check or uncheck
 * writes all ten states back through RegistryManager. The Start button only raises an event, so
 * the scan itself runs in whoever handles it. The order of the boxes in stkCheckPanel is what
 * links each box to its value.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using cleaner.Helpers;

namespace zenteVo.Panels;


public partial class RegScanPanel : UserControl
{

    public RegScanPanel()
    {
        InitializeComponent();
        // Loading comes before the handlers are hooked up. Otherwise each IsChecked change during
        // loading would save all ten boxes while some still held their defaults.
        LoadSavedChecks();
        // Every child is cast to CheckBox, so any other kind of child in the panel would throw
        // here.
        foreach (CheckBox box in stkCheckPanel.Children)
        {
            box.Checked += Checkbox_Checked;
            box.Unchecked += Checkbox_Checked;
        }
    }

    /// <summary>Raised by the Start button; Regclean runs the scan for the checked areas.</summary>
    public event RoutedEventHandler? Start;

    /// <summary>The Protection value behind each box, in box order (as LoadSavedChecks reads them).</summary>
    private static readonly string[] Values = { "RegControl", "RegUser", "RegSoftware", "RegFonts", "RegHelpFiles", "RegLibraries", "RegStartup", "RegInstallation", "RegVirtual", "RegStart" };

    public void LoadSavedChecks()
    {
        try
        {


            using RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\WelveDor\\Protection", true);
            // All ten values are read before any box is set. A missing key or value makes ToString
            // or the key access throw, and the catch then leaves every box at its default.
            string regControl = key.GetValue("RegControl").ToString();
            string regUser = key.GetValue("RegUser").ToString();
            string regSoftware = key.GetValue("RegSoftware").ToString();
            string regFonts = key.GetValue("RegFonts").ToString();
            string regHelpFiles = key.GetValue("RegHelpFiles").ToString();
            string regLibraries = key.GetValue("RegLibraries").ToString();
            string regStartup = key.GetValue("RegStartup").ToString();
            string regInstallation = key.GetValue("RegInstallation").ToString();
            string regVirtual = key.GetValue("RegVirtual").ToString();
            string regStart = key.GetValue("RegStart").ToString();

            // Only the exact string "1" checks a box. "0", "true" or any other text unchecks it.
            if (regControl == "1")
                chkControlScan.IsChecked = true;
            else
                chkControlScan.IsChecked = false;


           

            if (regUser == "1")
                chkUserScan.IsChecked = true;
            else
                chkUserScan.IsChecked = false;


            

            if (regSoftware == "1")
                chkSoftwareScan.IsChecked = true;
            else
                chkSoftwareScan.IsChecked = false;


            

            if (regFonts == "1")
                chkFontScan.IsChecked = true;
            else
                chkFontScan.IsChecked = false;


           

            if (regHelpFiles == "1")
                chkHelpScan.IsChecked = true;
            else
                chkHelpScan.IsChecked = false;


            

            if (regLibraries == "1")
                chkLibraryScan.IsChecked = true;
            else
                chkLibraryScan.IsChecked = false;



           
            if (regStartup == "1")
                chkStartupScan.IsChecked = true;
            else
                chkStartupScan.IsChecked = false;


           

            if (regInstallation == "1")
                chkUninstallScan.IsChecked = true;
            else
                chkUninstallScan.IsChecked = false;

           

            if (regVirtual == "1")
                chkVdmScan.IsChecked = true;
            else
                chkVdmScan.IsChecked = false;


            

            if (regStart == "1")
                chkHistoryScan.IsChecked = true;
            else
                chkHistoryScan.IsChecked = false;
        }
        catch
        {

        }
    }

    private void Start_Clicked(object sender, RoutedEventArgs e)
    {
        // Passes the panel, not the button, as the sender.
        Start?.Invoke(this, e);

    }

    /// <summary>
    /// Saves all ten boxes, "1" or "0", so that LoadSavedChecks finds every value it reads.
    /// </summary>
    private void Checkbox_Checked(object sender, RoutedEventArgs e)
    {
        // Children[i] is paired with Values[i] by position, so the children must stay in the same
        // order as Values and number at least ten.
        for (int i = 0; i < Values.Length; i++)
            RegistryManager.Set(Values[i], ((CheckBox)stkCheckPanel.Children[i]).IsChecked == true ? "1" : "0");

    }
}
