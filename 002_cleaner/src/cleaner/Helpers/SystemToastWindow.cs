/*
 * Builds and shows a borderless, always-on-top notification window in code from a
 * PushNotificationData object, docking it at the bottom-right of the work area with a
 * slide-and-fade entrance. The constructor stores the notification and two optional callbacks,
 * then InitializeToast builds the visual tree and wires every mouse handler. Clicking the primary
 * button, the secondary button (when it has a URL) or the toast body invokes the action callback
 * and passes a URL to WelveDor.Service.PushNotificationWindow.HandleUrlClick. Every close path,
 * whether a button, the close glyph or the auto-close timer, goes through DismissToast, which uses
 * the shared _isClosing flag so the dismiss callback and the fade-out run at most once.
 */
using System;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using cleaner.Models;

namespace cleaner.Helpers
{
    public class SystemToastWindow : Window
    {
        private readonly PushNotificationData _notification;
        /// <summary>
        /// Invoked before HandleUrlClick on the primary button, on the secondary button when it has
        /// a URL, and on a body click.
        /// </summary>
        private readonly Action? _onAction;
        /// <summary>
        /// Invoked from DismissToast on every close path, including the ones that already invoked
        /// _onAction.
        /// </summary>
        private readonly Action? _onDismiss;

        /// <summary>
        /// Stays null until the Loaded handler runs, so every use goes through a null check.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer? _autoCloseTimer;
        /// <summary>
        /// Set once DismissToast starts; it stops a second dismissal and stops MouseLeave from
        /// restarting the timer during the exit animation.
        /// </summary>
        private bool _isClosing;

        public SystemToastWindow(PushNotificationData notification, Action? onAction = null, Action? onDismiss = null)
        {
            // A null notification becomes an empty instance, so every text falls back to its
            // default below.
            _notification = notification ?? new PushNotificationData();
            _onAction = onAction;
            _onDismiss = onDismiss;

            InitializeToast();
        }

        private void InitializeToast()
        {
            Title = "Talvorix Speed Plus Notification";
            WindowStyle = WindowStyle.None;
            // AllowsTransparency requires WindowStyle.None; together with the transparent
            // background, only the rounded border and its shadow are visible.
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            ShowInTaskbar = false;
            Topmost = true;
            // ShowActivated is false so showing the toast does not take focus from the active
            // window.
            ShowActivated = false;
            ResizeMode = ResizeMode.NoResize;
            Width = 380;
            // The width stays fixed at 380 while the height follows the content, so optional parts
            // such as the image change only the height.
            SizeToContent = SizeToContent.Height;
            // Starts invisible; the Loaded handler fades it in to 1.
            Opacity = 0;

            var shadow = new DropShadowEffect
            {
                BlurRadius = 24,
                Color = Colors.Black,
                Opacity = 0.55,
                ShadowDepth = 6,
                Direction = 270
            };

            var mainBorder = new Border
            {
                Margin = new Thickness(10),
                CornerRadius = new CornerRadius(12),
                Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1E293B")),
                BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#334155")),
                BorderThickness = new Thickness(1),
                Effect = shadow,
                ClipToBounds = false,
            };

            var mainStack = new StackPanel { Margin = new Thickness(14, 12, 14, 14) };

            var headerGrid = new Grid { Margin = new Thickness(0, 0, 0, 8) };
            // The three columns hold the icon (auto), the app name (fills the rest) and the close
            // glyph (auto), which keeps the close glyph at the right edge.
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var iconImage = new Image
            {
                Width = 18,
                Height = 18,
                Margin = new Thickness(0, 0, 8, 0),
                VerticalAlignment = VerticalAlignment.Center
            };
            // Tries the embedded pack resource first, then a relative path; if both fail, the icon
            // stays empty and the header still shows.
            try
            {
                iconImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/logo.ico"));
            }
            catch
            {
                try
                {
                    iconImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("logo.ico", UriKind.RelativeOrAbsolute));
                }
                catch { }
            }
            Grid.SetColumn(iconImage, 0);

            var appNameText = new TextBlock
            {
                Text = "Talvorix Speed Plus",
                FontSize = 11,
                FontWeight = FontWeights.SemiBold,
                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#94A3B8")),
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(appNameText, 1);

            var closeBtn = new Border
            {
                Width = 20,
                Height = 20,
                CornerRadius = new CornerRadius(10),
                Background = Brushes.Transparent,
                Cursor = System.Windows.Input.Cursors.Hand,
                VerticalAlignment = VerticalAlignment.Center,
                Child = new TextBlock
                {
                    Text = "✕",
                    FontSize = 11,
                    FontWeight = FontWeights.Bold,
                    Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#64748B")),
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center
                }
            };
            closeBtn.MouseEnter += (s, e) => closeBtn.Background = new SolidColorBrush(Color.FromArgb(40, 255, 255, 255));
            closeBtn.MouseLeave += (s, e) => closeBtn.Background = Brushes.Transparent;
            // Marking the event handled stops it bubbling to mainBorder, whose handler would
            // otherwise also open the primary URL.
            closeBtn.MouseLeftButtonUp += (s, e) => { e.Handled = true; DismissToast(); };
            Grid.SetColumn(closeBtn, 2);

            headerGrid.Children.Add(iconImage);
            headerGrid.Children.Add(appNameText);
            headerGrid.Children.Add(closeBtn);
            mainStack.Children.Add(headerGrid);

            string titleStr = !string.IsNullOrWhiteSpace(_notification.Title) ? _notification.Title : "Notification";
            var titleBlock = new TextBlock
            {
                Text = titleStr,
                FontSize = 13,
                FontWeight = FontWeights.Bold,
                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F8FAFC")),
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(0, 0, 0, 4)
            };
            mainStack.Children.Add(titleBlock);

            // The body text falls back from PushBody to InAppBody to a fixed message; blank or
            // whitespace-only values count as missing.
            string bodyStr = !string.IsNullOrWhiteSpace(_notification.PushBody) ? _notification.PushBody : (!string.IsNullOrWhiteSpace(_notification.InAppBody) ? _notification.InAppBody : "Notification received.");
            var bodyBlock = new TextBlock
            {
                Text = bodyStr,
                FontSize = 12,
                Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#CBD5E1")),
                TextWrapping = TextWrapping.Wrap,
                LineHeight = 16,
                Margin = new Thickness(0, 0, 0, 8),
                MaxHeight = 60,
                TextTrimming = TextTrimming.CharacterEllipsis
            };
            mainStack.Children.Add(bodyBlock);

            // The image block is added only when a path or URL is given; if the Uri or bitmap
            // setup throws, the block is skipped because it is added last inside the try.
            if (!string.IsNullOrWhiteSpace(_notification.NotificationImage))
            {
                try
                {
                    var imgBorder = new Border
                    {
                        CornerRadius = new CornerRadius(8),
                        ClipToBounds = true,
                        MaxHeight = 110,
                        Margin = new Thickness(0, 0, 0, 10),
                        Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0F172A"))
                    };

                    var img = new Image { Stretch = Stretch.UniformToFill, HorizontalAlignment = HorizontalAlignment.Stretch };
                    var bmp = new System.Windows.Media.Imaging.BitmapImage();
                    bmp.BeginInit();
                    bmp.UriSource = new Uri(_notification.NotificationImage, UriKind.RelativeOrAbsolute);
                    // OnLoad caches the whole image when it loads, and IgnoreImageCache skips any
                    // previously cached copy of the same URI.
                    bmp.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                    bmp.CreateOptions = System.Windows.Media.Imaging.BitmapCreateOptions.IgnoreImageCache;
                    bmp.EndInit();
                    img.Source = bmp;

                    imgBorder.Child = img;
                    mainStack.Children.Add(imgBorder);
                }
                catch { }
            }

            var actionStack = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = HorizontalAlignment.Right,
                Margin = new Thickness(0, 4, 0, 0)
            };

            string primaryText = !string.IsNullOrWhiteSpace(_notification.PrimaryButtonText) ? _notification.PrimaryButtonText : "Open";
            // A null primary URL is replaced by a fixed fallback string, so the primary button and
            // body clicks always pass a non-null value.
            string primaryUrl = _notification.PrimaryButtonUrl ?? "***";
            var primaryBtn = new Border
            {
                Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2563EB")),
                CornerRadius = new CornerRadius(6),
                Padding = new Thickness(14, 6, 14, 6),
                Margin = new Thickness(6, 0, 0, 0),
                Cursor = System.Windows.Input.Cursors.Hand,
                Child = new TextBlock
                {
                    Text = primaryText,
                    Foreground = Brushes.White,
                    FontSize = 11,
                    FontWeight = FontWeights.SemiBold
                }
            };
            primaryBtn.MouseEnter += (s, e) => primaryBtn.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#1D4ED8"));
            primaryBtn.MouseLeave += (s, e) => primaryBtn.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#2563EB"));
            // Runs the action callback and URL handler, then always dismisses, even if either of
            // them throws.
            primaryBtn.MouseLeftButtonUp += (s, e) =>
            {
                e.Handled = true;
                try
                {
                    _onAction?.Invoke();
                    WelveDor.Service.PushNotificationWindow.HandleUrlClick(primaryUrl);
                }
                catch { }
                DismissToast();
            };

            string secondaryText = !string.IsNullOrWhiteSpace(_notification.SecondaryButtonText) ? _notification.SecondaryButtonText : "Dismiss";
            string? secondaryUrl = _notification.SecondaryButtonUrl;
            var secondaryBtn = new Border
            {
                Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#334155")),
                CornerRadius = new CornerRadius(6),
                Padding = new Thickness(12, 6, 12, 6),
                Cursor = System.Windows.Input.Cursors.Hand,
                Child = new TextBlock
                {
                    Text = secondaryText,
                    Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E2E8F0")),
                    FontSize = 11,
                    FontWeight = FontWeights.Medium
                }
            };
            secondaryBtn.MouseEnter += (s, e) => secondaryBtn.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#475569"));
            secondaryBtn.MouseLeave += (s, e) => secondaryBtn.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#334155"));
            // Without a secondary URL, the button only dismisses the toast and invokes neither the
            // action callback nor the URL handler.
            secondaryBtn.MouseLeftButtonUp += (s, e) =>
            {
                e.Handled = true;
                try
                {
                    if (!string.IsNullOrWhiteSpace(secondaryUrl))
                    {
                        _onAction?.Invoke();
                        WelveDor.Service.PushNotificationWindow.HandleUrlClick(secondaryUrl);
                    }
                }
                catch { }
                DismissToast();
            };

            // Secondary is added first so the primary button sits rightmost in the right-aligned
            // row.
            actionStack.Children.Add(secondaryBtn);
            actionStack.Children.Add(primaryBtn);
            mainStack.Children.Add(actionStack);

            mainBorder.Child = mainStack;
            Content = mainBorder;

            // Positioning waits for Loaded because ActualWidth and ActualHeight are only known
            // after layout.
            Loaded += (s, e) =>
            {
                // Docks the toast 12 units from the right and bottom of the work area and starts
                // it 25 units lower. Example: work area right 1920 and bottom 1040, size 380 by
                // 200, gives Left 1528 and a target Top of 828, so the slide runs from 853 to 828.
                var screen = SystemParameters.WorkArea;
                Left = screen.Right - ActualWidth - 12;
                var targetTop = screen.Bottom - ActualHeight - 12;
                Top = targetTop + 25;

                var slideAnim = new System.Windows.Media.Animation.DoubleAnimation(targetTop + 25, targetTop, TimeSpan.FromMilliseconds(250))
                {
                    EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseOut }
                };
                var fadeAnim = new System.Windows.Media.Animation.DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(250));

                BeginAnimation(Window.TopProperty, slideAnim);
                BeginAnimation(Window.OpacityProperty, fadeAnim);

                // The first auto-close runs 8 seconds after load; hovering pauses it.
                _autoCloseTimer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(8) };
                _autoCloseTimer.Tick += (st, et) =>
                {
                    _autoCloseTimer?.Stop();
                    DismissToast();
                };
                _autoCloseTimer.Start();
            };

            MouseEnter += (s, e) => { _autoCloseTimer?.Stop(); };
            MouseLeave += (s, e) =>
            {
                if (!_isClosing && _autoCloseTimer != null)
                {
                    // After the pointer leaves, the remaining time resets to 3 seconds and stays 3
                    // for any later hovers.
                    _autoCloseTimer.Interval = TimeSpan.FromSeconds(3);
                    _autoCloseTimer.Start();
                }
            };

            // A click anywhere else on the toast acts like the primary button. Clicks on the
            // buttons and the close glyph mark the event handled, so they do not reach this
            // handler.
            mainBorder.MouseLeftButtonUp += (s, e) =>
            {
                if (e.OriginalSource != primaryBtn && e.OriginalSource != secondaryBtn && e.OriginalSource != closeBtn)
                {
                    try
                    {
                        _onAction?.Invoke();
                        WelveDor.Service.PushNotificationWindow.HandleUrlClick(primaryUrl);
                    }
                    catch { }
                    DismissToast();
                }
            };
        }

        /// <summary>
        /// Makes closing idempotent. It stops the timer, invokes _onDismiss, then animates opacity
        /// to 0 and Top down 20 units over 200 ms, and closes the window when the fade completes.
        /// </summary>
        private void DismissToast()
        {
            if (_isClosing) return;
            _isClosing = true;

            try { _autoCloseTimer?.Stop(); } catch { }
            try { _onDismiss?.Invoke(); } catch { }

            // Both animations start from the current values, so a dismissal during the entrance
            // continues smoothly from wherever the toast is.
            var fadeOut = new System.Windows.Media.Animation.DoubleAnimation(Opacity, 0, TimeSpan.FromMilliseconds(200));
            var slideOut = new System.Windows.Media.Animation.DoubleAnimation(Top, Top + 20, TimeSpan.FromMilliseconds(200));

            fadeOut.Completed += (s, e) =>
            {
                try { Close(); } catch { }
            };

            BeginAnimation(Window.OpacityProperty, fadeOut);
            BeginAnimation(Window.TopProperty, slideOut);
        }
    }
}
