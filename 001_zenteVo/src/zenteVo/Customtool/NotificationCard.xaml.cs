using System.Windows;
using System.Windows.Controls;

namespace zenteVo.Customtool
{
    /// <summary>
    /// Interaction logic for NotificationCard.xaml
    /// </summary>
    public partial class NotificationCard : UserControl
    {
        /// <summary>
        /// The count of unread messages, shown in the badge.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register("Text", typeof(string), typeof(NotificationCard));

        /// <summary>
        /// The badge shows while there are messages and is hidden, keeping its place, when there
        /// are none.
        /// </summary>
        public static readonly DependencyProperty UserImgRockVisibilityProperty =
        DependencyProperty.Register("UserImgRockVisibility", typeof(Visibility), typeof(NotificationCard));

        public NotificationCard()
        {
            InitializeComponent();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Visibility UserImgRockVisibility
        {
            get => (Visibility)GetValue(UserImgRockVisibilityProperty);
            set => SetValue(UserImgRockVisibilityProperty, value);
        }
    }
}
