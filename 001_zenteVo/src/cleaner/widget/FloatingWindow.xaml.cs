/*
 * A desktop widget that shows RAM, CPU and network-speed readings and trims the memory of running
 * processes on demand. Registry settings decide which of the three readings appear, and one
 * DispatcherTimer refreshes every enabled reading each second. CustomizeWindowAppearance matches
 * the window width, background outline and visible panels to those settings, and the minimize
 * button toggles between that layout and a 60-pixel circle. The clean button calls EmptyWorkingSet
 * on each process on a background thread, reports progress, then shows the change in available
 * memory on a card for three seconds. The _isCleaning flag stops a second run from starting while
 * one is in progress.
 */
using cleaner.Helpers;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace cleaner.widget
{
    public partial class FloatingWindow : Window
    {
        /// <summary>
        /// EmptyWorkingSet asks Windows to remove as many pages as it can from the given process's
        /// working set; CleanRamAsync ignores its return value.
        /// </summary>
        [DllImport("psapi.dll", SetLastError = true)]
        static extern int EmptyWorkingSet(IntPtr hwProc);

        /// <summary>
        /// Outline for all three readings: a round left end followed by a bar whose rounded right
        /// end sits at x=335. The other bar outlines below differ only in that end point (147, 197,
        /// 217 or 277).
        /// </summary>
        readonly Geometry ExpandedGeometry =
           Geometry.Parse("M 335,14 L 52.17,14 A 8,8 0 0,1 46.88,12 A 24,24 0 1,0 46.88,48 A 8,8 0 0,1 52.17,46 L 335,46 A 16,16 0 0,0 335,14 Z");

        /// <summary>
        /// A full circle of radius 26, drawn as two half arcs, matching the 60-pixel collapsed
        /// width.
        /// </summary>
        readonly Geometry CollapsedGeometry =
            Geometry.Parse("M30,4 A26,26 0 1 0 30,56 A26,26 0 1 0 30,4 Z");

        /// <summary>
        /// Same path text as OnlyRamGeometry, so the CPU-only and RAM-only outlines are identical.
        /// </summary>
        readonly Geometry OnlyCpuGeometry =
        Geometry.Parse("M 147,14 L 52.17,14 A 8,8 0 0,1 46.88,12 A 24,24 0 1,0 46.88,48 A 8,8 0 0,1 52.17,46 L 147,46 A 16,16 0 0,0 147,14 Z");

        readonly Geometry OnlyRamGeometry =
        Geometry.Parse("M 147,14 L 52.17,14 A 8,8 0 0,1 46.88,12 A 24,24 0 1,0 46.88,48 A 8,8 0 0,1 52.17,46 L 147,46 A 16,16 0 0,0 147,14 Z");

        readonly Geometry OnlySpeedGeometry =
        Geometry.Parse("M 197,14 L 52.17,14 A 8,8 0 0,1 46.88,12 A 24,24 0 1,0 46.88,48 A 8,8 0 0,1 52.17,46 L 197,46 A 16,16 0 0,0 197,14 Z");

        readonly Geometry OnlyCpuRamGeometry =
        Geometry.Parse("M 217,14 L 52.17,14 A 8,8 0 0,1 46.88,12 A 24,24 0 1,0 46.88,48 A 8,8 0 0,1 52.17,46 L 217,46 A 16,16 0 0,0 217,14 Z");

        /// <summary>
        /// Same path text as OnlyRamSpeedGeometry.
        /// </summary>
        readonly Geometry OnlyCpuSpeedGeometry =
        Geometry.Parse("M 277,14 L 52.17,14 A 8,8 0 0,1 46.88,12 A 24,24 0 1,0 46.88,48 A 8,8 0 0,1 52.17,46 L 277,46 A 16,16 0 0,0 277,14 Z");

        readonly Geometry OnlyRamSpeedGeometry =
        Geometry.Parse("M 277,14 L 52.17,14 A 8,8 0 0,1 46.88,12 A 24,24 0 1,0 46.88,48 A 8,8 0 0,1 52.17,46 L 277,46 A 16,16 0 0,0 277,14 Z");

        private readonly RamMonitor ramMonitor = new();
        private readonly CpuMonitor cpuMonitor = new();
        /// <summary>
        /// Despite its name, this timer drives all three readings.
        /// </summary>
        private readonly DispatcherTimer ramTimer = new();
        private readonly InternetSpeedMonitor internetMonitor = new();

        /// <summary>
        /// _isCollapsed changes only through the minimize button. _isCleaning is set in
        /// StartCleaningProcess and cleared only in StopCleaningAnimation.
        /// </summary>
        private bool _isCollapsed = false;
        private bool _isCleaning = false;
        /// <summary>
        /// A reading is on only when its registry value converts to the exact string "1"; a missing
        /// value gives false.
        /// </summary>
        private bool ramShow;
        private bool cpuShow;
        private bool speedShow;

        /// <summary>
        /// The timer is configured here but started only in the Loaded handler, and only when at
        /// least one reading is enabled.
        /// </summary>
        public FloatingWindow()
        {
            InitializeComponent();
            LoadSettings();

            Loaded += FloatingWidget_Loaded;

            ramTimer.Interval = TimeSpan.FromSeconds(1);
            ramTimer.Tick += RamTimer_Tick;
        }

        private void LoadSettings()
        {
            // A null registry value makes ?.ToString() null, which does not equal "1", so the flag
            // stays false.
            ramShow = RegistryManager.Get("widget_ram_usage")?.ToString() == "1";
            cpuShow = RegistryManager.Get("widget_cpu_usage")?.ToString() == "1";
            speedShow = RegistryManager.Get("widget_internet_speed")?.ToString() == "1";
        }

        private void FloatingWidget_Loaded(object sender, RoutedEventArgs e)
        {
            // Places the window 20 pixels in from the top-right corner of the work area. This uses
            // the Width in effect before CustomizeWindowAppearance starts animating it.
            Left = SystemParameters.WorkArea.Right - Width - 20;
            Top = SystemParameters.WorkArea.Top + 20;

            CustomizeWindowAppearance(ramShow, cpuShow, speedShow);

            // With nothing to show, the window hides and the timer never starts, so no monitor is
            // polled.
            if (!ramShow && !speedShow && !cpuShow)
            {
                this.Hide();
                return;
            }

            // Opacity starts at 0 so the storyboard can fade the window in from invisible.
            Opacity = 0;
            var fadeIn = (Storyboard)FindResource("WidgetLoadedAnimation");
            fadeIn.Begin(this);

            ramTimer.Start();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Each enabled reading is updated on its own, and a new brush is created on every tick.
        /// Colours fall into three bands: at least 85, at least 70, and below 70.
        /// </summary>
        private void RamTimer_Tick(object sender, EventArgs e)
        {
            if (ramShow)
            {
                double ramPercent = ramMonitor.GetRamPercentage();
                // The "0" format rounds, but the colour test uses the unrounded value. For
                // example, 84.7 displays "85%" yet gets the 70-band colour.
                txtRam.Text = $"{ramPercent:0}%";

                if (ramPercent >= 85)
                    txtRam.Foreground = new SolidColorBrush(Color.FromRgb(77, 30, 25));
                else if (ramPercent >= 70)
                    txtRam.Foreground = new SolidColorBrush(Color.FromRgb(110, 99, 60));
                else
                    txtRam.Foreground = new SolidColorBrush(Color.FromRgb(80, 94, 94));
            }

            if (cpuShow)
            {
                float cpuPercent = cpuMonitor.GetCpuUsage();
                cpuUsage.Text = $"{cpuPercent:0}%";

                if (cpuPercent >= 85)
                    cpuUsage.Foreground = new SolidColorBrush(Color.FromRgb(77, 30, 25));
                else if (cpuPercent >= 70)
                    cpuUsage.Foreground = new SolidColorBrush(Color.FromRgb(110, 99, 60));
                else
                    cpuUsage.Foreground = new SolidColorBrush(Color.FromRgb(80, 94, 94));
            }

            if (speedShow)
            {
                string speedValue = internetMonitor.GetNetworkSpeed();
                txtSpeed.Text = speedValue;
                // The colour depends only on whether the monitor's text contains the "↑"
                // character.
                if (speedValue.Contains("↑"))
                    txtSpeed.Foreground = new SolidColorBrush(Color.FromRgb(125, 40, 125));
                else
                    txtSpeed.Foreground = new SolidColorBrush(Color.FromRgb(17, 82, 39));
            }
        }

        /// <summary>
        /// Stopping the timer before disposing the monitors keeps any later tick from calling a
        /// disposed monitor.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            ramTimer.Stop();
            ramMonitor.Dispose();
            cpuMonitor.Dispose();
            internetMonitor.Dispose();
            base.OnClosed(e);
        }

        public void Pause()
        {
            ramTimer.Stop();
        }

        /// <summary>
        /// The IsEnabled check means a second Resume call leaves a running timer untouched.
        /// </summary>
        public void Resume()
        {
            if (!ramTimer.IsEnabled)
            {
                ramTimer.Start();
            }
        }

        /// <summary>
        /// Unlike the load path, which hides the window, turning every reading off here closes it
        /// and disposes the monitors. WPF cannot show a closed window again, so a new
        /// FloatingWindow is needed after that.
        /// </summary>
        public void RefreshSettings()
        {
            ramShow = RegistryManager.Get("widget_ram_usage")?.ToString() == "1";
            cpuShow = RegistryManager.Get("widget_cpu_usage")?.ToString() == "1";
            speedShow = RegistryManager.Get("widget_internet_speed")?.ToString() == "1";

            CustomizeWindowAppearance(ramShow, cpuShow, speedShow);

            if (!ramShow && !cpuShow && !speedShow)
            {
                Pause();
                this.Close();
            }
            else
            {
                Resume();
                if (!this.IsVisible)
                {
                    this.Show();
                }
            }
        }

        /// <summary>
        /// Animates Width from its current value to the target over 250 ms. The finished animation
        /// keeps holding the value, so later plain assignments to Width would not show.
        /// </summary>
        private void AnimateWindowWidth(double targetWidth)
        {
            var animation = new DoubleAnimation
            {
                To = targetWidth,
                Duration = TimeSpan.FromMilliseconds(250),
                EasingFunction = new CubicEase
                {
                    EasingMode = EasingMode.EaseInOut
                }
            };

            BeginAnimation(WidthProperty, animation);
        }

        /// <summary>
        /// The outline does not morph. One discrete key frame swaps in the new geometry at 220 ms,
        /// close to the end of the 250 ms width animation, so the shape changes once the window is
        /// nearly its new size.
        /// </summary>
        private void AnimateOverlay(Geometry targetGeometry)
        {
            var pathAnimation = new ObjectAnimationUsingKeyFrames();

            pathAnimation.KeyFrames.Add(
                new DiscreteObjectKeyFrame(
                    targetGeometry,
                    KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(220))
                )
            );

            overlayPath.BeginAnimation(
                System.Windows.Shapes.Path.DataProperty,
                pathAnimation
            );
        }

        /// <summary>
        /// Settings are re-read first so that expanding restores the current choice of readings,
        /// not the choice at load time.
        /// </summary>
        private void FloatingWindowMinimize_Click(object sender, RoutedEventArgs e)
        {
            ramShow = RegistryManager.Get("widget_ram_usage")?.ToString() == "1";
            cpuShow = RegistryManager.Get("widget_cpu_usage")?.ToString() == "1";
            speedShow = RegistryManager.Get("widget_internet_speed")?.ToString() == "1";

            if (!_isCollapsed)
            {
                // Hiding the card first returns the height to 60 before the window shrinks to the
                // circle.
                HideNotificationCard();

                AnimateWindowWidth(60);
                AnimateOverlay(CollapsedGeometry);

                // Columns 0 and 1 share whatever space is left, and column 2 is fixed at 62.5 so
                // the enlarged toggle button fits.
                MainGrid.ColumnDefinitions[0].Width = new GridLength(1, GridUnitType.Star);
                MainGrid.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                MainGrid.ColumnDefinitions[2].Width = new GridLength(62.5);

                cleanRamBtn.Visibility = Visibility.Collapsed;
                CpuPanel.Visibility = Visibility.Collapsed;
                RamPanel.Visibility = Visibility.Collapsed;
                SpeedPanel.Visibility = Visibility.Collapsed;
                Divider1.Visibility = Visibility.Collapsed;
                Divider2.Visibility = Visibility.Collapsed;
                FloatingWindowMinimize.Content = "⮞";
                FloatingWindowMinimize.Width = 45;
                FloatingWindowMinimize.Height = 45;
                FloatingWindowMinimize.FontSize = 18;

                _isCollapsed = true;
                return;
            }

            else
            {
                // CustomizeWindowAppearance restores the width, outline and panel visibility from
                // the flags just read, so only the column widths and the button need setting here.
                cleanRamBtn.Visibility = Visibility.Visible;

                CustomizeWindowAppearance(ramShow, cpuShow, speedShow);

                MainGrid.ColumnDefinitions[0].Width = new GridLength(62);
                MainGrid.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);
                MainGrid.ColumnDefinitions[2].Width = new GridLength(40);

                FloatingWindowMinimize.Content = "⮜";
                FloatingWindowMinimize.Width = 27;
                FloatingWindowMinimize.Height = 27;
                FloatingWindowMinimize.FontSize = 13;

                _isCollapsed = false;

            }
        }

        /// <summary>
        /// The order of the branches matters: all three first, then pairs, then singles, else the
        /// 60-pixel circle. For example, RAM and CPU without speed fail the first two tests and get
        /// width 240. Divider1 shows only when CPU is shown with another reading, and Divider2 only
        /// when RAM and speed are shown together.
        /// </summary>
        public void CustomizeWindowAppearance(bool ramShow, bool cpuShow, bool speedShow)
        {
            if (ramShow && cpuShow && speedShow)
            {
                AnimateWindowWidth(358);
                AnimateOverlay(ExpandedGeometry);

                CpuPanel.Visibility = Visibility.Visible;
                RamPanel.Visibility = Visibility.Visible;
                SpeedPanel.Visibility = Visibility.Visible;
                Divider1.Visibility = Visibility.Visible;
                Divider2.Visibility = Visibility.Visible;
            }

            else if (ramShow && speedShow)
            {
                AnimateWindowWidth(300);
                AnimateOverlay(OnlyRamSpeedGeometry);

                CpuPanel.Visibility = Visibility.Collapsed;
                RamPanel.Visibility = Visibility.Visible;
                SpeedPanel.Visibility = Visibility.Visible;
                Divider1.Visibility = Visibility.Collapsed;
                Divider2.Visibility = Visibility.Visible;
            }

            else if (ramShow && cpuShow)
            {
                AnimateWindowWidth(240);
                AnimateOverlay(OnlyCpuRamGeometry);

                CpuPanel.Visibility = Visibility.Visible;
                RamPanel.Visibility = Visibility.Visible;
                SpeedPanel.Visibility = Visibility.Collapsed;
                Divider1.Visibility = Visibility.Visible;
                Divider2.Visibility = Visibility.Collapsed;
            }

            else if (cpuShow && speedShow)
            {
                AnimateWindowWidth(300);
                AnimateOverlay(OnlyCpuSpeedGeometry);

                CpuPanel.Visibility = Visibility.Visible;
                RamPanel.Visibility = Visibility.Collapsed;
                SpeedPanel.Visibility = Visibility.Visible;
                Divider1.Visibility = Visibility.Visible;
                Divider2.Visibility = Visibility.Collapsed;
            }

            else if (ramShow)
            {
                AnimateWindowWidth(170);
                AnimateOverlay(OnlyRamGeometry);

                CpuPanel.Visibility = Visibility.Collapsed;
                RamPanel.Visibility = Visibility.Visible;
                SpeedPanel.Visibility = Visibility.Collapsed;
                Divider1.Visibility = Visibility.Collapsed;
                Divider2.Visibility = Visibility.Collapsed;
            }

            else if (cpuShow)
            {
                AnimateWindowWidth(170);
                AnimateOverlay(OnlyCpuGeometry);

                CpuPanel.Visibility = Visibility.Visible;
                RamPanel.Visibility = Visibility.Collapsed;
                SpeedPanel.Visibility = Visibility.Collapsed;
                Divider1.Visibility = Visibility.Collapsed;
                Divider2.Visibility = Visibility.Collapsed;
            }

            else if (speedShow)
            {
                AnimateWindowWidth(220);
                AnimateOverlay(OnlySpeedGeometry);

                CpuPanel.Visibility = Visibility.Collapsed;
                RamPanel.Visibility = Visibility.Collapsed;
                SpeedPanel.Visibility = Visibility.Visible;
                Divider1.Visibility = Visibility.Collapsed;
                Divider2.Visibility = Visibility.Collapsed;
            }

            else
            {
                AnimateWindowWidth(60);
                AnimateOverlay(CollapsedGeometry);

                CpuPanel.Visibility = Visibility.Collapsed;
                RamPanel.Visibility = Visibility.Collapsed;
                SpeedPanel.Visibility = Visibility.Collapsed;
                Divider1.Visibility = Visibility.Collapsed;
                Divider2.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// async void is needed for an event handler. StartCleaningProcess repeats the _isCleaning
        /// check.
        /// </summary>
        private async void cleanRamBtn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!_isCleaning)
                await StartCleaningProcess();
        }

        private async Task StartCleaningProcess()
        {
            // The flag is set before the first await, so a second click during a run returns at
            // once.
            if (_isCleaning) return;

            _isCleaning = true;
            HideNotificationCard();

            if (cleaningRing != null)
                cleaningRing.Visibility = Visibility.Visible;

            if (cleanRamImg != null)
            {
                // The icon shrinks to 18 while the ring is shown; StopCleaningAnimation restores
                // it to 26.
                cleanRamImg.Width = 18;
                cleanRamImg.Height = 18;
            }

            if (cleanProgressText != null)
            {
                cleanProgressText.Text = "0%";
                cleanProgressText.Visibility = Visibility.Visible;
            }

            try
            {
                // FindResource throws when a key is missing; the catch then lets cleaning go on
                // without animation. Beginning with isControllable true lets StopCleaningAnimation
                // halt these storyboards with Stop(this).
                var ringSb = (Storyboard)FindResource("RingRotationStoryboard");
                var pulseSb = (Storyboard)FindResource("PulseStoryboard");
                var rocketSb = (Storyboard)FindResource("RocketFloatingStoryboard");

                ringSb?.Begin(this, true);
                pulseSb?.Begin(this, true);
                rocketSb?.Begin(this, true);
            }
            catch (Exception)
            {
            }

            // This stays 0 if CleanRamAsync throws, so the card then reads "0 MB".
            double totalRamReleased = 0;

            try
            {
                DateTime startTime = DateTime.Now;
                // Progress<int> is created on the UI thread and captures its
                // SynchronizationContext, so reports sent from the Task.Run worker are posted back
                // to the UI thread that owns the TextBlock.
                var progressReporter = new Progress<int>((int pct) =>
                {
                    if (cleanProgressText != null)
                        cleanProgressText.Text = $"{pct}%";
                });

                totalRamReleased = await CleanRamAsync(progressReporter);

                TimeSpan elapsed = DateTime.Now - startTime;
                // Keeps the busy animation up for at least 2.5 s. For example, a run of 900 ms
                // adds a wait of 1600 ms.
                if (elapsed.TotalMilliseconds < 2500)
                    await Task.Delay(2500 - (int)elapsed.TotalMilliseconds);
            }
            catch (Exception)
            {
            }
            finally
            {
                // The finally block stops the animations and clears _isCleaning even when cleaning
                // throws, so the button works again.
                StopCleaningAnimation();
            }

            // The card stays up for 3 s. If the close button has already hidden it, the visibility
            // check makes this second hide do nothing.
            ShowNotificationCard(totalRamReleased);
            await Task.Delay(3000);
            HideNotificationCard();
        }

        /// <summary>
        /// Result is the rise in available memory, measured before the trim and again one second
        /// after it. For example, 4000 MB before and 4350 MB after returns 350.
        /// </summary>
        private async Task<double> CleanRamAsync(IProgress<int> progress)
        {
            double before = 0;
            if (ramMonitor != null)
            {
                try
                {
                    before = ramMonitor.GetAvailableMemoryMB();
                }
                catch (Exception)
                {
                }
            }

            await Task.Run(() =>
            {
                try
                {
                    // HasExited and Handle can throw for processes this one cannot open. Such
                    // processes are skipped but still counted, so progress reaches 100.
                    var processes = Process.GetProcesses();
                    int total = processes.Length;
                    int done = 0;

                    foreach (var process in processes)
                    {
                        done++;
                        try
                        {
                            if (!process.HasExited)
                                EmptyWorkingSet(process.Handle);
                        }
                        catch { }

                        // Integer percentage: with 150 processes, the 75th gives 7500 / 150 = 50.
                        // The loop body runs only when total is above 0, so there is no division
                        // by zero.
                        int pct = done * 100 / total;
                        progress?.Report(pct);

                        // An 8 ms pause per process, so 250 processes add about 2 s, which
                        // stretches the progress display.
                        Thread.Sleep(8);
                    }

                    // Collect, run pending finalizers, then collect again to free objects released
                    // by those finalizers. This affects only this process's managed heap.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    GC.Collect();
                }
                catch (Exception)
                {
                }
            });

            // Waits a second before the second reading.
            await Task.Delay(1000);

            double after = 0;
            if (ramMonitor != null)
            {
                try
                {
                    after = ramMonitor.GetAvailableMemoryMB();
                }
                catch (Exception)
                {
                }
            }

            double released = after - before;

            // A failed first reading stays 0, so the difference means nothing; 0 MB is shown then,
            // as when less memory is available than before.
            if (before == 0 || released < 0)
            {
                released = 0;
            }

            return released;
        }

        /// <summary>
        /// Returns at once if no run is active, so it can be called safely more than once. Besides
        /// stopping the storyboards, it resets the ring and rocket transforms and the glows to rest
        /// values so the next run starts from the same state.
        /// </summary>
        private void StopCleaningAnimation()
        {
            if (!_isCleaning) return;
            _isCleaning = false;

            try
            {
                var ringSb = (Storyboard)FindResource("RingRotationStoryboard");
                var pulseSb = (Storyboard)FindResource("PulseStoryboard");
                var rocketSb = (Storyboard)FindResource("RocketFloatingStoryboard");

                ringSb?.Stop(this);
                pulseSb?.Stop(this);
                rocketSb?.Stop(this);
            }
            catch (Exception)
            {
            }

            if (cleaningRing != null) cleaningRing.Visibility = Visibility.Collapsed;
            if (cleanRamImg != null)
            {
                cleanRamImg.Width = 26;
                cleanRamImg.Height = 26;
            }
            if (cleanProgressText != null) cleanProgressText.Visibility = Visibility.Collapsed;

            if (ringScale != null) { ringScale.ScaleX = 1; ringScale.ScaleY = 1; }
            if (ringRotation != null) { ringRotation.Angle = 0; }
            if (ringGlow != null) { ringGlow.Opacity = 0; }
            if (btnGlow != null) { btnGlow.Opacity = 0; btnGlow.BlurRadius = 0; }
            if (rocketScale != null) { rocketScale.ScaleX = 1; rocketScale.ScaleY = 1; }
            if (rocketTranslation != null) { rocketTranslation.X = 0; rocketTranslation.Y = 0; }
        }

        /// <summary>
        /// The optional callback runs when the animation's Completed event fires. A later height
        /// animation replaces this one.
        /// </summary>
        private void AnimateWindowHeight(double targetHeight, System.Action? completedAction = null)
        {
            var animation = new DoubleAnimation
            {
                To = targetHeight,
                Duration = TimeSpan.FromMilliseconds(250),
                EasingFunction = new CubicEase
                {
                    EasingMode = EasingMode.EaseInOut
                }
            };

            if (completedAction != null)
            {
                animation.Completed += (s, e) => completedAction();
            }

            BeginAnimation(HeightProperty, animation);
        }

        /// <summary>
        /// Growing the height to 124 reveals the card below the 60-pixel bar. The "0" format rounds
        /// the released MB to a whole number.
        /// </summary>
        private void ShowNotificationCard(double releasedMB)
        {
            if (notificationCard != null)
            {
                notificationValue.Text = $"{releasedMB:0} MB";
                notificationCard.Visibility = Visibility.Visible;

                AnimateWindowHeight(124);
            }
        }

        /// <summary>
        /// The card is collapsed only after the height animation finishes, so it stays visible
        /// while the window shrinks over it.
        /// </summary>
        private void HideNotificationCard()
        {
            if (notificationCard != null && notificationCard.Visibility == Visibility.Visible)
            {
                AnimateWindowHeight(60, () =>
                {
                    notificationCard.Visibility = Visibility.Collapsed;
                });
            }
        }

        private void closeNotificationBtn_Click(object sender, RoutedEventArgs e)
        {
            HideNotificationCard();
        }
    }
}
