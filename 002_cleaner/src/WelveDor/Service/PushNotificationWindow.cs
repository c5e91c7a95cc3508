/*
 * Builds a borderless, always-on-top popup from a PushNotificationData object. The popup has a
 * header with an icon, the title and a close control, then a divider, the body, and up to two
 * action buttons. The body is shown in an embedded WebBrowser when it looks like markup or has an
 * image URL; otherwise it is shown as plain text with tags removed. Links clicked inside the HTML
 * go through ScriptManager to HandleUrlClick, the same routine the action buttons use. Once the
 * native window exists, the popup is moved to the bottom-right of the work area and clipped to a
 * rounded region. Closing it runs the dismiss callback and can also shut down the owning
 * dispatcher.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using cleaner.Models;

namespace WelveDor.Service
{
    public class PushNotificationWindow : Window
    {
        /// <summary>
        /// Native region helpers are called only from the SourceInitialized handler, because they
        /// need the window's HWND and device-pixel sizes.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateRoundRectRgn(int nLeftRect, int nTopRect, int nRightRect, int nBottomRect, int nWidthEllipse, int nHeightEllipse);

        [DllImport("user32.dll")]
        private static extern int SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);

        /// <summary>
        /// Invoked from OnClosed however the window was closed: by the close control, an action
        /// button or outside code.
        /// </summary>
        private Action? _onDismiss;
        /// <summary>
        /// Never null after the constructor, because a null argument is replaced with an empty data
        /// object.
        /// </summary>
        private PushNotificationData? _notification;
        /// <summary>
        /// When true, OnClosed calls Dispatcher.InvokeShutdown. This ends the message loop of the
        /// thread that owns this window, so set it only when that thread should stop along with the
        /// popup.
        /// </summary>
        private readonly bool _shutdownDispatcherOnClose;

        /// <summary>
        /// The whole visual tree is built here. A blank or whitespace-only title falls back to the
        /// app name, and a blank body falls back to a generic sentence, so a null notification
        /// still renders a complete popup.
        /// </summary>
        public PushNotificationWindow(PushNotificationData? notification, Action? onDismiss = null, bool shutdownDispatcherOnClose = false)
        {
            _notification = notification ?? new PushNotificationData();
            _onDismiss = onDismiss;
            _shutdownDispatcherOnClose = shutdownDispatcherOnClose;
            string title = string.IsNullOrWhiteSpace(_notification.Title) ? "WelveDor" : _notification.Title;
            string body = string.IsNullOrWhiteSpace(_notification.InAppBody) ? "Notification received." : _notification.InAppBody;
            Title = title;
            Width = 460;
            Height = 380;
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
            // WPF does not render hosted Win32 content such as WebBrowser in a window with
            // AllowsTransparency on. The rounded outer shape therefore comes from the native
            // region set later, and the Border's CornerRadius only rounds the inner drawing.
            AllowsTransparency = false;
            Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#0F172A"));

            var border = new Border
            {
                BorderBrush = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#3B82F6")),
                BorderThickness = new Thickness(1.5),
                CornerRadius = new CornerRadius(10),
                Background = new LinearGradientBrush(
                    (Color)System.Windows.Media.ColorConverter.ConvertFromString("#0F172A"),
                    (Color)System.Windows.Media.ColorConverter.ConvertFromString("#1E1B4B"),
                    new Point(0, 0),
                    new Point(1, 1))
            };

            // Four rows: an auto-height header, a 1-pixel divider, a body that takes the remaining
            // height, and an auto-height button row. The button row stays at zero height when no
            // button panel is added.
            var mainGrid = new Grid();
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var header = new Grid
            {
                Background = Brushes.Transparent,
                MinHeight = 42
            };
            Grid.SetRow(header, 0);

            // The right margin of 45 keeps clear of the close control (26 wide plus a 10 margin),
            // so long titles wrap before they run under it.
            var titlePanel = new Grid
            {
                Margin = new Thickness(12, 8, 45, 8),
                VerticalAlignment = VerticalAlignment.Center
            };
            titlePanel.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            titlePanel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            // GetAppIconSource can return null. The Image then keeps its 24x24 slot but stays
            // blank.
            var appIcon = new Image
            {
                Width = 24,
                Height = 24,
                Margin = new Thickness(0, 0, 10, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Source = GetAppIconSource()
            };
            Grid.SetColumn(appIcon, 0);

            var titleText = new TextBlock
            {
                Text = title,
                FontSize = 15,
                FontWeight = FontWeights.Bold,
                Foreground = Brushes.White,
                VerticalAlignment = VerticalAlignment.Center,
                TextWrapping = TextWrapping.Wrap,
                TextTrimming = TextTrimming.None
            };
            Grid.SetColumn(titleText, 1);

            titlePanel.Children.Add(appIcon);
            titlePanel.Children.Add(titleText);
            header.Children.Add(titlePanel);

            // The close control is a Border with a click handler rather than a Button, so it has
            // no keyboard focus or default button styling.
            var closeBtn = new Border
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Right,
                VerticalAlignment = System.Windows.VerticalAlignment.Top,
                Margin = new Thickness(0, 10, 10, 0),
                Width = 26,
                Height = 26,
                CornerRadius = new CornerRadius(13),
                Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#DC2626")),
                Cursor = System.Windows.Input.Cursors.Hand,
                Child = new TextBlock
                {
                    Text = "X",
                    Foreground = Brushes.White,
                    FontWeight = FontWeights.Bold,
                    FontSize = 12,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center
                }
            };
            closeBtn.MouseLeftButtonUp += CloseButton_Click;
            header.Children.Add(closeBtn);

            var divider = new Border
            {
                Height = 1,
                Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#334155"))
            };
            Grid.SetRow(divider, 1);

            var bodyGrid = new Grid
            {
                Margin = new Thickness(12, 8, 12, 8)
            };
            Grid.SetRow(bodyGrid, 2);

            // Image markup is built only when an image URL is present. Its onerror handler hides
            // the element, so a broken link leaves no empty box.
            string imageHtml = string.IsNullOrWhiteSpace(_notification!.NotificationImage)
                ? ""
                : $"<img src=\"{_notification.NotificationImage}\" alt=\"Notification Image\" style=\"width: 100%; height: auto; display: block; margin-bottom: 15px;\" onerror=\"this.style.display='none'\"/>";

            // The HTML path is taken when the body contains both '<' and '>' anywhere, even when
            // they are not a real tag (for example "a < b > c"), or when an image URL exists. All
            // other bodies use the plain-text path.
            if ((body.Contains("<") && body.Contains(">")) || !string.IsNullOrWhiteSpace(_notification.NotificationImage))
            {
                // Any exception while creating the browser or navigating falls back to the
                // plain-text rendering of the same body.
                try
                {
                    var webBrowser = new WebBrowser
                    {
                        Margin = new Thickness(0, 0, 0, 0)
                    };

                    // Doubled braces become literal braces in the CSS and script, and doubled
                    // quotes inside this verbatim string produce the element ids. The body and
                    // image markup are inserted as they are. The script sends anchor clicks to
                    // window.external.OpenLink and draws a custom scrollbar. Thumb height is
                    // clientHeight × clientHeight/scrollHeight, with a minimum of 20. For example,
                    // 200/800 gives a thumb of 50px. At scrollTop 300 of a maximum 600, the thumb
                    // top is 0.5 × (track height − 50).
                    string html = $@"
<!DOCTYPE html>
<html>
<head>
<meta http-equiv='X-UA-Compatible' content='IE=edge' />
<meta charset='utf-8' />
<style>
    html, body {{
        background-color: #0F172A;
        color: #FFFFFF;
        font-family: 'Segoe UI', -apple-system, Arial, sans-serif;
        font-size: 13px;
        line-height: 1.5;
        margin: 0;
        padding: 0;
        width: 100%;
        height: 100%;
        overflow: hidden;
    }}
    #content {{
        position: absolute;
        top: 0; left: 0; right: 0; bottom: 0;
        padding: 4px 10px 4px 4px;
        overflow-y: scroll;
        overflow-x: hidden;
        -ms-overflow-style: none;
        word-wrap: break-word;
    }}
    #content::-webkit-scrollbar {{
        display: none;
    }}
    #scrollbar-track {{
        position: absolute;
        top: 4px; bottom: 4px; right: 4px;
        width: 3px;
        background-color: transparent;
        border-radius: 20px;
        z-index: 1000;
        display: none;
    }}
    #scrollbar-thumb {{
        position: absolute;
        top: 0; left: 0; right: 0;
        width: 3px;
        background-color: #334155;
        border-radius: 20px;
        cursor: pointer;
    }}
    img {{ max-width: 100%; height: auto; }}
    h1, h2, h3, h4, h5, h6 {{ color: #FFFFFF; font-weight: 600; margin-top: 0; margin-bottom: 6px; }}
    a {{ color: #3B82F6; text-decoration: none; }}
</style>
<script>
    document.onclick = function(e) {{
        e = e || window.event;
        var target = e.target || e.srcElement;
        if(target.tagName === 'A' || (target.parentNode && target.parentNode.tagName === 'A')) {{
            var href = target.href || target.parentNode.href;
            if(href) {{
                window.external.OpenLink(href);
                return false;
            }}
        }}
    }};
    window.onload = function() {{
        var content = document.getElementById('content');
        var track = document.getElementById('scrollbar-track');
        var thumb = document.getElementById('scrollbar-thumb');

        function updateScrollbar() {{
            var contentRatio = content.clientHeight / content.scrollHeight;
            if (contentRatio >= 1) {{
                track.style.display = 'none';
            }} else {{
                track.style.display = 'block';
                var thumbHeight = content.clientHeight * contentRatio;
                if (thumbHeight < 20) thumbHeight = 20;
                thumb.style.height = thumbHeight + 'px';
                
                var maxScroll = content.scrollHeight - content.clientHeight;
                if (maxScroll <= 0) return;
                var scrollRatio = content.scrollTop / maxScroll;
                var maxThumbTop = track.clientHeight - thumbHeight;
                thumb.style.top = (scrollRatio * maxThumbTop) + 'px';
            }}
        }}

        content.onscroll = updateScrollbar;
        window.onresize = updateScrollbar;
        updateScrollbar();

        var isDragging = false;
        var startY = 0;
        var startScrollTop = 0;

        thumb.onmousedown = function(e) {{
            isDragging = true;
            startY = e.clientY;
            startScrollTop = content.scrollTop;
            document.body.style.userSelect = 'none';
            e.preventDefault();
        }};

        document.onmousemove = function(e) {{
            if (!isDragging) return;
            var deltaY = e.clientY - startY;
            var maxScroll = content.scrollHeight - content.clientHeight;
            var maxThumbTop = track.clientHeight - thumb.offsetHeight;
            var scrollRatio = deltaY / maxThumbTop;
            content.scrollTop = startScrollTop + (scrollRatio * maxScroll);
        }};

        document.onmouseup = function() {{
            isDragging = false;
            document.body.style.userSelect = '';
        }};
    }};
</script>
</head>
<body>
    <div id=""content"">
        {imageHtml}
        {body}
    </div>
    <div id=""scrollbar-track"">
        <div id=""scrollbar-thumb""></div>
    </div>
</body>
</html>";

                    webBrowser.NavigateToString(html);

                    // WPF's WebBrowser accepts only a COM-visible object here and throws
                    // ArgumentException otherwise, which is why ScriptManager carries
                    // ComVisible(true).
                    webBrowser.ObjectForScripting = new ScriptManager();
                    bodyGrid.Children.Add(webBrowser);
                }
                catch
                {
                    // On failure, the body is shown as plain text after tag stripping.
                    AddFallbackText(bodyGrid, body);
                }
            }
            else
            {
                AddFallbackText(bodyGrid, body);
            }

            // Star, auto and star columns keep the action buttons centered whatever their total
            // width.
            var buttonPanel = new Grid
            {
                Margin = new Thickness(12, 0, 12, 12)
            };
            Grid.SetRow(buttonPanel, 3);

            buttonPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            buttonPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            buttonPanel.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var actionsPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center
            };
            Grid.SetColumn(actionsPanel, 1);

            // A button appears only when its text is non-blank. A URL without text shows nothing.
            bool hasPrimaryButton = !string.IsNullOrWhiteSpace(_notification.PrimaryButtonText);
            bool hasSecondaryButton = !string.IsNullOrWhiteSpace(_notification.SecondaryButtonText);

            if (hasPrimaryButton)
            {
                var primaryBtn = CreateActionButton(_notification.PrimaryButtonText!, _notification.PrimaryButtonUrl, "#2563EB");
                // The 10-pixel gap is added only when a second button follows, so a lone primary
                // button stays exactly centered.
                if (hasSecondaryButton)
                {
                    primaryBtn.Margin = new Thickness(0, 0, 10, 0);
                }
                actionsPanel.Children.Add(primaryBtn);
            }

            if (hasSecondaryButton)
            {
                var secondaryBtn = CreateActionButton(_notification.SecondaryButtonText!, _notification.SecondaryButtonUrl, "#475569");
                actionsPanel.Children.Add(secondaryBtn);
            }

            buttonPanel.Children.Add(actionsPanel);

            mainGrid.Children.Add(header);
            mainGrid.Children.Add(divider);
            mainGrid.Children.Add(bodyGrid);

            // Without any button text the panel is never added, so the auto-height row 3 collapses
            // and the body gets that space.
            if (hasPrimaryButton || hasSecondaryButton)
            {
                mainGrid.Children.Add(buttonPanel);
            }

            border.Child = mainGrid;
            Content = border;

            // Position and clipping wait for SourceInitialized because the HWND and the DPI
            // transform exist only then. The work area excludes the taskbar, so Left is its right
            // edge minus 460 minus 15.
            SourceInitialized += (s, e) =>
            {
                var workingArea = SystemParameters.WorkArea;
                Left = workingArea.Right - Width - 15;
                Top = workingArea.Bottom - Height - 15;

                // WPF sizes are device-independent units, but the native region needs device
                // pixels. At 150% scaling, 460×380 becomes 690×570 and the corner ellipse becomes
                // 30×30.
                double scaleX = 1.0;
                double scaleY = 1.0;
                var source = PresentationSource.FromVisual(this);
                if (source != null && source.CompositionTarget != null)
                {
                    scaleX = source.CompositionTarget.TransformToDevice.M11;
                    scaleY = source.CompositionTarget.TransformToDevice.M22;
                }

                // After a successful SetWindowRgn the system owns the region handle, so this code
                // does not delete it.
                IntPtr hRgn = CreateRoundRectRgn(0, 0, (int)Math.Ceiling(Width * scaleX), (int)Math.Ceiling(Height * scaleY), (int)Math.Ceiling(20 * scaleX), (int)Math.Ceiling(20 * scaleY));
                var helper = new WindowInteropHelper(this);
                SetWindowRgn(helper.Handle, hRgn, true);
            };
        }

        /// <summary>
        /// Plain-text body: an optional image, then the text with anything matching "&lt;.*?&gt;"
        /// removed. For example, "&lt;b&gt;Hi&lt;/b&gt; there" becomes "Hi there". Entities such as
        /// &amp;amp; stay as written, and a tag that spans a line break is not removed because '.'
        /// does not match newlines.
        /// </summary>
        private void AddFallbackText(Grid panel, string text)
        {
            var scrollViewer = new ScrollViewer
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled
            };

            var stack = new StackPanel
            {
                Orientation = Orientation.Vertical
            };

            // A malformed or relative image URI throws from the Uri constructor, and the image is
            // skipped so only the text is shown.
            if (!string.IsNullOrWhiteSpace(_notification?.NotificationImage))
            {
                try
                {
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.UriSource = new Uri(_notification!.NotificationImage!, UriKind.Absolute);
                    bitmap.EndInit();

                    var img = new System.Windows.Controls.Image
                    {
                        Source = bitmap,
                        Stretch = Stretch.Uniform,
                        Margin = new Thickness(0, 0, 0, 15),
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Center
                    };
                    stack.Children.Add(img);
                }
                catch { }
            }

            var txt = new TextBlock
            {
                Text = System.Text.RegularExpressions.Regex.Replace(text, "<.*?>", string.Empty),
                TextWrapping = TextWrapping.Wrap,
                Foreground = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFF")),
                FontSize = 13.5,
                LineHeight = 19
            };
            stack.Children.Add(txt);

            scrollViewer.Content = stack;
            panel.Children.Add(scrollViewer);
        }

        /// <summary>
        /// Builds a clickable rounded label in the given color; colorHex is parsed by
        /// ColorConverter. A click opens the URL, then closes the popup, which in turn runs the
        /// dismiss callback through OnClosed.
        /// </summary>
        private Border CreateActionButton(string text, string? url, string colorHex)
        {
            var border = new Border
            {
                Background = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString(colorHex)),
                CornerRadius = new CornerRadius(7),
                Cursor = System.Windows.Input.Cursors.Hand,
                Padding = new Thickness(15, 6, 15, 6),
                Child = new TextBlock
                {
                    Text = text,
                    Foreground = Brushes.White,
                    FontWeight = FontWeights.SemiBold,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center
                }
            };
            border.MouseLeftButtonUp += (s, e) =>
            {
                HandleUrlClick(url);
                this.Close();
            };
            return border;
        }

        /// <summary>
        /// Shared by the action buttons and by in-page links through ScriptManager. A blank URL or
        /// the three-asterisk string brings the main window forward. Otherwise only absolute http
        /// or https URIs are opened, through the shell. Other schemes and unparsable strings are
        /// ignored, and every exception is swallowed.
        /// </summary>
        public static void HandleUrlClick(string? url)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(url) || url == "***")
                {
                    // With no current Application or no MainWindow,
                    // AppLauncher.OpenMainApplication is called instead of restoring a window.
                    if (System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null)
                    {
                        // A minimized window is restored to Normal first, because Show and
                        // Activate alone leave it minimized.
                        if (System.Windows.Application.Current.MainWindow.WindowState == System.Windows.WindowState.Minimized)
                        {
                            System.Windows.Application.Current.MainWindow.WindowState = System.Windows.WindowState.Normal;
                        }
                        System.Windows.Application.Current.MainWindow.Show();
                        System.Windows.Application.Current.MainWindow.Activate();
                        // Setting Topmost to true and then false lifts the window to the front of
                        // the z-order without leaving it always on top.
                        System.Windows.Application.Current.MainWindow.Topmost = true;
                        System.Windows.Application.Current.MainWindow.Topmost = false;
                        System.Windows.Application.Current.MainWindow.Focus();
                    }
                    else
                    {
                        AppLauncher.OpenMainApplication();
                    }
                }
                else if (Uri.TryCreate(url, UriKind.Absolute, out Uri? uri)
                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    // UseShellExecute hands the URL to the system's default handler instead of
                    // treating it as an executable path.
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = uri.AbsoluteUri,
                        UseShellExecute = true
                    });
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Tries icon sources in order and returns the first that works. The order is: logo.ico in
        /// the base directory, Images/logo.ico, logo.ico beside the main executable when that
        /// directory differs, the executable's associated icon, and two pack resources. It returns
        /// null if none of them work. Frozen results are immutable and usable from any thread.
        /// </summary>
        private static System.Windows.Media.ImageSource? GetAppIconSource()
        {
            try
            {
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string[] candidates = new[]
                {
                    Path.Combine(baseDir, "logo.ico"),
                    Path.Combine(baseDir, "Images", "logo.ico")
                };

                foreach (string candidate in candidates)
                {
                    // If a file exists but the Icon constructor rejects it, the catch block loads
                    // the same file as a bitmap. If that also throws, the outer catch returns null
                    // without trying any later sources.
                    if (!File.Exists(candidate)) continue;
                    try
                    {
                        // Requesting 32×32 picks the closest size stored in the .ico. Disposing
                        // the Icon is done only after CreateBitmapSourceFromHIcon has copied the
                        // pixels.
                        using (var icon = new System.Drawing.Icon(candidate, 32, 32))
                        {
                            var icoSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                                icon.Handle,
                                Int32Rect.Empty,
                                BitmapSizeOptions.FromEmptyOptions());
                            icoSource.Freeze();
                            return icoSource;
                        }
                    }
                    catch
                    {
                        var bitmap = new BitmapImage();
                        bitmap.BeginInit();
                        bitmap.UriSource = new Uri(candidate, UriKind.Absolute);
                        // OnLoad reads the whole file during EndInit, so the file is not kept open
                        // afterwards.
                        bitmap.CacheOption = BitmapCacheOption.OnLoad;
                        bitmap.EndInit();
                        bitmap.Freeze();
                        return bitmap;
                    }
                }

                try
                {
                    string? mainExePath = Process.GetCurrentProcess().MainModule?.FileName;
                    string? mainDir = string.IsNullOrEmpty(mainExePath) ? null : Path.GetDirectoryName(mainExePath);
                    // The directory comparison ignores case, and a directory equal to the base
                    // directory is skipped because it was already searched above.
                    if (!string.IsNullOrEmpty(mainDir) && !string.Equals(mainDir, baseDir, StringComparison.OrdinalIgnoreCase))
                    {
                        string possiblePackIco = Path.Combine(mainDir, "logo.ico");
                        if (File.Exists(possiblePackIco))
                        {
                            using (var icon = new System.Drawing.Icon(possiblePackIco, 32, 32))
                            {
                                var icoSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                                    icon.Handle,
                                    Int32Rect.Empty,
                                    BitmapSizeOptions.FromEmptyOptions());
                                icoSource.Freeze();
                                return icoSource;
                            }
                        }
                    }
                }
                catch { }

                try
                {
                    // Falls back to the icon Windows associates with the running executable's
                    // file.
                    string? currentFile = Process.GetCurrentProcess().MainModule?.FileName;
                    if (!string.IsNullOrEmpty(currentFile) && File.Exists(currentFile))
                    {
                        using (var extracted = System.Drawing.Icon.ExtractAssociatedIcon(currentFile))
                        {
                            if (extracted != null)
                            {
                                var icoSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                                    extracted.Handle,
                                    Int32Rect.Empty,
                                    BitmapSizeOptions.FromEmptyOptions());
                                icoSource.Freeze();
                                return icoSource;
                            }
                        }
                    }
                }
                catch { }

                // Each pack URI is tried in turn, and an exception moves on to the next one.
                string[] packCandidates = new[] { "pack://application:,,,/logo.ico", "pack://application:,,,/Images/logo.ico" };
                foreach (string pack in packCandidates)
                {
                    try
                    {
                        return new BitmapImage(new Uri(pack));
                    }
                    catch { }
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Marking the event handled stops the click from bubbling up to the header and window.
        /// </summary>
        private void CloseButton_Click(object sender, MouseButtonEventArgs? e)
        {
            if (e != null)
                e.Handled = true;
            Close();
        }

        /// <summary>
        /// The base handler runs first. Exceptions from the callback are swallowed so that the
        /// dispatcher shutdown below still happens.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            try
            {
                _onDismiss?.Invoke();
            }
            catch { }

            if (_shutdownDispatcherOnClose)
            {
                try
                {
                    Dispatcher.InvokeShutdown();
                }
                catch { }
            }
        }
    }

    /// <summary>
    /// Object exposed to page script as window.external. It must be COM-visible for the WebBrowser
    /// to accept it.
    /// </summary>
    [ComVisible(true)]
    public class ScriptManager
    {
        /// <summary>
        /// Receives the href of a clicked anchor and applies the same URL filtering as the action
        /// buttons.
        /// </summary>
        public void OpenLink(string url)
        {
            PushNotificationWindow.HandleUrlClick(url);
        }
    }
}
