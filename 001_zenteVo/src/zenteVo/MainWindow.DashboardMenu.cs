/*
 * Drives the main window's left menu. Each click picks the page shown in the content area and the
 * highlighted menu item, and hover handlers animate only the items that are not selected. Five
 * integer flags hold the shared state: dashboardSelected, Optimize, browserSelected,
 * registrySelected and protectSelected. Choosing the dashboard or one-click optimize sets its own
 * flag to 1 and the rest to 0. The hover handlers read these flags to decide whether to animate.
 * Going home first checks four string flags from RegistryManager: a running scan gets a stop
 * panel, a running fix is cancelled and its flag set to "off", and only then does the dashboard
 * open by clearing mainload and starting named storyboards from the window resources.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

#nullable disable
namespace zenteVo;

public partial class MainWindow : Window
{
    /// <summary>
    /// Tests the branches in a fixed order: system scan, then browser scan, then browser fix, then
    /// system fix, then the plain dashboard. The first flag equal to "on" wins. For example, if
    /// ScanCheck and browserCheck are both "on", only the system scan stop panel appears. The
    /// comparison is exact, so a null, empty or "off" value all count as not running.
    /// </summary>
    private void home_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
        string systemScanFlag = cleaner.Helpers.RegistryManager.GetString("ScanCheck");
        string browserScanFlag = cleaner.Helpers.RegistryManager.GetString("browserCheck");
        string systemFixFlag = cleaner.Helpers.RegistryManager.GetString("ScanCheckFix");
        string browserFixFlag = cleaner.Helpers.RegistryManager.GetString("browserCheckFix");
        // A running system scan is not interrupted here. The stop panel appears over the
        // rectanglenoti overlay, and the dashboard is not opened in this click.
        if (systemScanFlag == "on")
        {
            rectanglenoti1.Visibility = Visibility.Collapsed;
            rectanglenoti.Visibility = Visibility.Visible;
            scanonAllpanel.Visibility = Visibility.Visible;
            // Tags the pending destination as the dashboard for the handler behind scanonAllpanel,
            // the same way linkopti tags the details page.
            typestop.Text = "home";
        }
        else if (browserScanFlag == "on")
        {
            // The browser scan has its own tag, "home1", and its own panel, and it shows
            // rectanglenoti1 instead of collapsing it.
            typeBrowserstop.Text = "home1";
            rectanglenoti1.Visibility = Visibility.Visible;
            BrowseronAllpanel.Visibility = Visibility.Visible;
        }
        else if (browserFixFlag == "on")
        {
            // BrowseCleanstop names the browser cleaning worker to stop: 1 Google, 2 Internet
            // Explorer, 3 Mozilla, 4 Opera. With 3, only MozillaWorkerClean is cancelled. With 0
            // or any other value, no worker is cancelled, but the rest of the branch still runs.
            if (BrowseCleanstop == 1)
            {
                googleClean.CancelAsync();
            }
            else if (BrowseCleanstop == 2)
            {
                InternetexplWorkerClean.CancelAsync();
            }
            else if (BrowseCleanstop == 3)
            {
                MozillaWorkerClean.CancelAsync();
            }
            else if (BrowseCleanstop == 4)
            {
                OperaWorkerClean.CancelAsync();
            }
            // Cleared so that a later pass does not cancel the same worker again.
            BrowseCleanstop = 0;
            BrowserCleenPanel.Visibility = Visibility.Hidden;
            BrowserCleenStop.Visibility = Visibility.Hidden;
            ((Storyboard)Resources["BrowserScanhide"]).Begin();
            string browserFixKey = "browserCheckFix";
            // The key is deleted and then rewritten as "off", so the next home click no longer
            // enters this branch.
            cleaner.Helpers.RegistryManager.Delete(browserFixKey);
            cleaner.Helpers.RegistryManager.Set(browserFixKey, "off");
            // Start of the dashboard selection, which appears three times in this method. The
            // other four items go to #2A374B here, while the optimize1 click and onclick use
            // #202D40.
            Protect.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            RegistryCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            BrowserCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            OneClickOptimize.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            // The animation sets only To, so the fade starts from whatever color optimize1's brush
            // has now. The property path requires optimize1 to be a Panel whose Background is a
            // SolidColorBrush.
            ColorAnimation colorAnimation = new ColorAnimation();
            colorAnimation.To = (Color)ColorConverter.ConvertFromString("#128ac5");
            colorAnimation.Duration = new Duration(TimeSpan.FromSeconds(1.5));
            PropertyPath property = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)", new object[0]);
            Storyboard storyboard = new Storyboard();
            Storyboard.SetTarget(colorAnimation, optimize1);
            Storyboard.SetTargetProperty(colorAnimation, property);
            storyboard.Children.Add(colorAnimation);
            storyboard.Begin();
            // Setting dashboardSelected to 1 makes optimize1's hover handlers skip their effects,
            // so hovering does not undo the highlight.
            dashboardSelected = 1;
            Optimize = 0;
            browserSelected = 0;
            registrySelected = 0;
            protectSelected = 0;
            // Each ScaleTransform scales about the point (25, 25). Only image11 is enlarged, to
            // 1.1, and the other four return to 1.0.
            image1.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image14.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image13.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image12.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image11.RenderTransform = new ScaleTransform(1.1, 1.1, 25.0, 25.0);
            ((Storyboard)Resources["BrowserScanhide"]).Begin();
            ((Storyboard)Resources["Optimizehide"]).Begin();
            // The content area is emptied before the teopen storyboard runs.
            mainload.Children.Clear();
            ((Storyboard)Resources["teopen"]).Begin();
        }
        else if (systemFixFlag == "on")
        {
            // Cancellation of Cleanallwork is requested and the scan views are hidden before the
            // dashboard is built.
            Cleanallwork.CancelAsync();
            hide();
            // The final branch tests scan before running Scanhide, so clearing it here keeps a
            // later home click from running Scanhide again.
            scan = 0;
            ((Storyboard)Resources["Scanhide"]).Begin();
            // onclick() sets Optimize to 1 and dashboardSelected to 0. The lines below then overwrite those
            // flags with the dashboard selection, so this call must stay before them.
            onclick();
            string systemFixKey = "ScanCheckFix";
            cleaner.Helpers.RegistryManager.Delete(systemFixKey);
            cleaner.Helpers.RegistryManager.Set(systemFixKey, "off");
            // These assignments also replace the OneClickOptimize brush that onclick just began
            // animating. Its fade to #128ac5 is cut off, and the item ends at #2A374B.
            Protect.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            RegistryCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            BrowserCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            OneClickOptimize.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            ColorAnimation colorAnimation2 = new ColorAnimation();
            colorAnimation2.To = (Color)ColorConverter.ConvertFromString("#128ac5");
            colorAnimation2.Duration = new Duration(TimeSpan.FromSeconds(1.5));
            PropertyPath property2 = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)", new object[0]);
            Storyboard storyboard2 = new Storyboard();
            Storyboard.SetTarget(colorAnimation2, optimize1);
            Storyboard.SetTargetProperty(colorAnimation2, property2);
            storyboard2.Children.Add(colorAnimation2);
            storyboard2.Begin();
            dashboardSelected = 1;
            Optimize = 0;
            browserSelected = 0;
            registrySelected = 0;
            protectSelected = 0;
            image1.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image14.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image13.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image12.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image11.RenderTransform = new ScaleTransform(1.1, 1.1, 25.0, 25.0);
            ((Storyboard)Resources["BrowserScanhide"]).Begin();
            ((Storyboard)Resources["Optimizehide"]).Begin();
            mainload.Children.Clear();
            ((Storyboard)Resources["teopen"]).Begin();
        }
        else
        {
            // Scanhide runs only when scan is 1. Otherwise no scan page storyboard is started.
            if (scan == 1)
            {
                ((Storyboard)Resources["Scanhide"]).Begin();
            }
            Protect.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            RegistryCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            BrowserCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            OneClickOptimize.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2A374B"));
            ColorAnimation colorAnimation3 = new ColorAnimation();
            colorAnimation3.To = (Color)ColorConverter.ConvertFromString("#128ac5");
            colorAnimation3.Duration = new Duration(TimeSpan.FromSeconds(1.5));
            PropertyPath property3 = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)", new object[0]);
            Storyboard storyboard3 = new Storyboard();
            Storyboard.SetTarget(colorAnimation3, optimize1);
            Storyboard.SetTargetProperty(colorAnimation3, property3);
            storyboard3.Children.Add(colorAnimation3);
            storyboard3.Begin();
            dashboardSelected = 1;
            Optimize = 0;
            browserSelected = 0;
            registrySelected = 0;
            protectSelected = 0;
            image1.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image14.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image13.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image12.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
            image11.RenderTransform = new ScaleTransform(1.1, 1.1, 25.0, 25.0);
            ((Storyboard)Resources["BrowserScanhide"]).Begin();
            ((Storyboard)Resources["Optimizehide"]).Begin();
            mainload.Children.Clear();
            ((Storyboard)Resources["teopen"]).Begin();
        }
    }

    /// <summary>
    /// The scan page's details link: while a system scan runs it holds navigation as going home
    /// does, with typestop "linkopti", so the stop handler opens the details once the scan is
    /// stopped; otherwise the details open at once.
    /// </summary>
    private void linkopti_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
        if (cleaner.Helpers.RegistryManager.GetString("ScanCheck") == "on")
        {
            rectanglenoti1.Visibility = Visibility.Collapsed;
            rectanglenoti.Visibility = Visibility.Visible;
            scanonAllpanel.Visibility = Visibility.Visible;
            typestop.Text = "linkopti";
        }
        else
            showdetail();
    }

    private void user_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
    }

    private void NotificationShow_Click_1(object sender, RoutedEventArgs e)
    {
        // The click only delegates to MarkNotificationsRead.
        MarkNotificationsRead();
    }

    /// <summary>
    /// The body is empty, so its storyboard name, buttons and panel are never used.
    /// </summary>
    private void ShowHideMenu(string Storyboard, Button btnHide, Button btnShow, StackPanel pnl)
    {
    }

    private void notificationcount_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
    }

    private void Minimize_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
        // Any exception in this block is swallowed, so the click then just does nothing.
        try
        {
            // The window is not minimized here. The value 2 is stored in close_minimize, and
            // Execlosepanel is shown over the rectanglenoti overlay.
            close_minimize = 2;
            Execlosepanel.Visibility = Visibility.Visible;
            rectanglenoti.Visibility = Visibility.Visible;
        }
        catch
        {
        }
    }

    private void close_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
        try
        {
            // Show confirmation dialog before closing
            cleaner.ConfirmCloseDialog dialog = new cleaner.ConfirmCloseDialog
            {
                Owner = Window.GetWindow(this)
            };
            // ShowDialog is modal, so the code below runs only after the dialog has closed.
            dialog.ShowDialog();
            
            // If ShouldClose is false the window stays as it is. If it is true,
            // Application.Current.Shutdown ends the whole application, not only this window.
            if (dialog.ShouldClose)
            {
                Application.Current.Shutdown();
            }
        }
        catch
        {
        }
    }

    private void footer_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
    }

    private void Dashboardhome_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
    }

    private void Dashboardhome_MouseEnter_1(object sender, MouseEventArgs e)
    {
    }

    private void Dashboardhome_MouseLeave_1(object sender, MouseEventArgs e)
    {
    }

    private void OneClickOptimize_MouseEnter_1(object sender, MouseEventArgs e)
    {
    }

    private void OneClickOptimize_MouseLeave_1(object sender, MouseEventArgs e)
    {
    }

    private void Browser_MouseEnter_1(object sender, MouseEventArgs e)
    {
    }

    private void Browser_MouseLeave_1(object sender, MouseEventArgs e)
    {
    }

    /// <summary>
    /// Selecting the browser cleaner only sets browserSelected. The other flags and all backgrounds
    /// are left alone.
    /// </summary>
    private void Browser_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
        // From now on, BrowserCleaner's hover handlers skip their effects.
        browserSelected = 1;
    }

    private void Registry_MouseEnter_1(object sender, MouseEventArgs e)
    {
    }

    private void Registry_MouseLeave_1(object sender, MouseEventArgs e)
    {
    }

    private void Registry_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
        // Only this flag changes. The other flags can stay at 1 at the same time until a dashboard
        // or one-click selection resets them all.
        registrySelected = 1;
    }

    private void Protect_MouseEnter_1(object sender, MouseEventArgs e)
    {
    }

    private void Protect_MouseLeave_1(object sender, MouseEventArgs e)
    {
    }

    private void Protect_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
        // Like the registry click, this sets just its own flag, with no color or page change.
        protectSelected = 1;
    }

    private void optimize1_MouseEnter_1(object sender, MouseEventArgs e)
    {
        // Any exception, such as a missing "expandStoryboard" resource or a failed cast, is
        // swallowed and leaves the item as it was.
        try
        {
            // When the dashboard is already selected, the hover fade to #111624 is skipped, so the
            // selected blue stays.
            if (dashboardSelected != 1)
            {
                ((Storyboard)Resources["expandStoryboard"]).Begin();
                ColorAnimation colorAnimation = new ColorAnimation();
                colorAnimation.To = (Color)ColorConverter.ConvertFromString("#111624");
                colorAnimation.Duration = new Duration(TimeSpan.FromSeconds(1.0));
                PropertyPath property = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)", new object[0]);
                Storyboard storyboard = new Storyboard();
                Storyboard.SetTarget(colorAnimation, optimize1);
                Storyboard.SetTargetProperty(colorAnimation, property);
                storyboard.Children.Add(colorAnimation);
                storyboard.Begin();
            }
        }
        catch { }
    }

    private void optimize1_MouseLeave_1(object sender, MouseEventArgs e)
    {
        // Unlike the enter handler, this one has no try/catch, so a missing "shrinkStoryboard"
        // resource is not swallowed here.
        if (dashboardSelected != 1)
        {
            // Assigning a new brush drops the hover animation that ran on the old brush, so the
            // color returns to #202D40 at once instead of fading.
            optimize1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            ((Storyboard)Resources["shrinkStoryboard"]).Begin();
        }
    }

    private void optimize1_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
        // This is the same selection as going home, but with #202D40 for the other items and a
        // quicker 0.5-second fade.
        Protect.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
        RegistryCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
        BrowserCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
        OneClickOptimize.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
        ColorAnimation colorAnimation = new ColorAnimation();
        colorAnimation.To = (Color)ColorConverter.ConvertFromString("#128ac5");
        colorAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.5));
        PropertyPath property = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)", new object[0]);
        Storyboard storyboard = new Storyboard();
        Storyboard.SetTarget(colorAnimation, optimize1);
        Storyboard.SetTargetProperty(colorAnimation, property);
        storyboard.Children.Add(colorAnimation);
        storyboard.Begin();
        // Every selection flag is set here, so whichever item was selected before is released.
        dashboardSelected = 1;
        Optimize = 0;
        browserSelected = 0;
        registrySelected = 0;
        protectSelected = 0;
        image1.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
        image14.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
        image13.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
        image12.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
        image11.RenderTransform = new ScaleTransform(1.1, 1.1, 25.0, 25.0);
        // Unlike going home, this path does not check running scans; a scan page left open is
        // hidden so the dashboard is seen.
        mainload.Children.Clear();
        ((Storyboard)Resources["Scanhide"]).Begin();
        ((Storyboard)Resources["BrowserScanhide"]).Begin();
        ((Storyboard)Resources["Optimizehide"]).Begin();
        ((Storyboard)Resources["teopen"]).Begin();
    }

    /// <summary>
    /// The OneClickOptimize hover works like optimize1's hover, but it is gated on Optimize instead
    /// of dashboardSelected.
    /// </summary>
    private void OneClickOptimize_MouseEnter_2(object sender, MouseEventArgs e)
    {
        if (Optimize != 1)
        {
            ((Storyboard)Resources["OneclickINStoryboard"]).Begin();
            ColorAnimation colorAnimation = new ColorAnimation();
            colorAnimation.To = (Color)ColorConverter.ConvertFromString("#111624");
            colorAnimation.Duration = new Duration(TimeSpan.FromSeconds(1.0));
            PropertyPath property = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)", new object[0]);
            Storyboard storyboard = new Storyboard();
            Storyboard.SetTarget(colorAnimation, OneClickOptimize);
            Storyboard.SetTargetProperty(colorAnimation, property);
            storyboard.Children.Add(colorAnimation);
            storyboard.Begin();
        }
    }

    private void OneClickOptimize_MouseLeave_2(object sender, MouseEventArgs e)
    {
        if (Optimize != 1)
        {
            // Replacing the brush ends the hover fade at once and restores #202D40.
            OneClickOptimize.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            ((Storyboard)Resources["OneclickOUTStoryboard"]).Begin();
        }
    }

    private void OneClickOptimize_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
    {
        // A direct click takes the same path that a cancelled system fix calls on its way home.
        onclick();
    }

    /// <summary>
    /// Selects one-click optimize and shows its page. It is public, and the home handler calls it
    /// partway through, relying on the flags and storyboards it sets here being overwritten
    /// afterwards.
    /// </summary>
    public void onclick()
    {
        // The flags are the reverse of the dashboard selection: Optimize is 1 and
        // dashboardSelected is 0, so optimize1's hover effects come back on.
        Optimize = 1;
        dashboardSelected = 0;
        browserSelected = 0;
        registrySelected = 0;
        protectSelected = 0;
        Protect.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
        RegistryCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
        BrowserCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
        // optimize1 gets a fresh #202D40 brush, which drops any blue fade still running on its old
        // one.
        optimize1.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
        ColorAnimation colorAnimation = new ColorAnimation();
        colorAnimation.To = (Color)ColorConverter.ConvertFromString("#128ac5");
        colorAnimation.Duration = new Duration(TimeSpan.FromSeconds(1.5));
        PropertyPath property = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)", new object[0]);
        Storyboard storyboard = new Storyboard();
        Storyboard.SetTarget(colorAnimation, OneClickOptimize);
        Storyboard.SetTargetProperty(colorAnimation, property);
        storyboard.Children.Add(colorAnimation);
        storyboard.Begin();
        image1.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
        image14.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
        image13.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
        image12.RenderTransform = new ScaleTransform(1.0, 1.0, 25.0, 25.0);
        // image11 gets the same 1.1 scale as on the dashboard, so the image scale does not mark
        // which of the two is selected.
        image11.RenderTransform = new ScaleTransform(1.1, 1.1, 25.0, 25.0);
        ((Storyboard)Resources["tehide"]).Begin();
        ((Storyboard)Resources["BrowserScanhide"]).Begin();
        mainload.Children.Clear();
        ((Storyboard)Resources["Optimizeopen"]).Begin();
    }

    private void BrowserCleaner_MouseEnter_1(object sender, MouseEventArgs e)
    {
        // Hover effects apply only while the browser item is unselected, and browserSelected is
        // set by its click handler.
        if (browserSelected != 1)
        {
            ((Storyboard)Resources["BrowserINStoryboard"]).Begin();
            ColorAnimation colorAnimation = new ColorAnimation();
            colorAnimation.To = (Color)ColorConverter.ConvertFromString("#111624");
            colorAnimation.Duration = new Duration(TimeSpan.FromSeconds(1.0));
            PropertyPath property = new PropertyPath("(Panel.Background).(SolidColorBrush.Color)", new object[0]);
            Storyboard storyboard = new Storyboard();
            Storyboard.SetTarget(colorAnimation, BrowserCleaner);
            Storyboard.SetTargetProperty(colorAnimation, property);
            storyboard.Children.Add(colorAnimation);
            storyboard.Begin();
        }
    }

    private void BrowserCleaner_MouseLeave_1(object sender, MouseEventArgs e)
    {
        if (browserSelected != 1)
        {
            // The new brush ends the hover fade at once. The leave storyboard resource is named
            // "BrowerOUTStoryboard" and is looked up by that exact key.
            BrowserCleaner.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#202D40"));
            ((Storyboard)Resources["BrowerOUTStoryboard"]).Begin();
        }
    }

}
