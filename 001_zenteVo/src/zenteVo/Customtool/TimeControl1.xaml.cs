using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace zenteVo.Customtool
{
    /// <summary>
    /// Interaction logic for TimeControl1.xaml
    /// </summary>
    public partial class TimeControl1 : UserControl
    {
        /// <summary>
        /// Hour of the day, 0 to 23, as systeminfo adds it to a date with AddHours.
        /// </summary>
        public static readonly DependencyProperty HoursProperty =
        DependencyProperty.Register("Hours", typeof(int), typeof(TimeControl1));

        public static readonly DependencyProperty MinutesProperty =
        DependencyProperty.Register("Minutes", typeof(int), typeof(TimeControl1));

        public TimeControl1()
        {
            InitializeComponent();
            hourBox.ItemsSource = Enumerable.Range(0, 24).ToList();
            minuteBox.ItemsSource = Enumerable.Range(0, 60).ToList();
        }

        public int Hours
        {
            get => (int)GetValue(HoursProperty);
            set => SetValue(HoursProperty, value);
        }

        public int Minutes
        {
            get => (int)GetValue(MinutesProperty);
            set => SetValue(MinutesProperty, value);
        }
    }
}
