using System.Windows;
using System.Windows.Controls;

namespace zenteVo.Customtool
{
    /// <summary>
    /// Interaction logic for ResultCard.xaml
    /// </summary>
    public partial class ResultCard : UserControl
    {
        /// <summary>
        /// After a scan the main window writes the found count and size (Text, SizeText); after a
        /// clean, the items in use and the items fixed (UsedText, FixText).
        /// </summary>
        public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register("Text", typeof(string), typeof(ResultCard));

        public static readonly DependencyProperty SizeTextProperty =
        DependencyProperty.Register("SizeText", typeof(string), typeof(ResultCard));

        public static readonly DependencyProperty UsedTextProperty =
        DependencyProperty.Register("UsedText", typeof(string), typeof(ResultCard));

        public static readonly DependencyProperty FixTextProperty =
        DependencyProperty.Register("FixText", typeof(string), typeof(ResultCard));

        public ResultCard()
        {
            InitializeComponent();
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string SizeText
        {
            get => (string)GetValue(SizeTextProperty);
            set => SetValue(SizeTextProperty, value);
        }

        public string UsedText
        {
            get => (string)GetValue(UsedTextProperty);
            set => SetValue(UsedTextProperty, value);
        }

        public string FixText
        {
            get => (string)GetValue(FixTextProperty);
            set => SetValue(FixTextProperty, value);
        }
    }
}
