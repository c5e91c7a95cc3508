using System.Windows;
using System.Windows.Controls;

namespace zenteVo.Customtool
{
    /// <summary>
    /// Interaction logic for MediumCard.xaml
    /// </summary>
    public partial class MediumCard : UserControl
    {
        /// <summary>
        /// The scan writes the count of what it found here; an empty string clears the line.
        /// </summary>
        public static readonly DependencyProperty DescriptionTextProperty =
        DependencyProperty.Register("DescriptionText", typeof(string), typeof(MediumCard));

        public MediumCard()
        {
            InitializeComponent();
        }

        public string DescriptionText
        {
            get => (string)GetValue(DescriptionTextProperty);
            set => SetValue(DescriptionTextProperty, value);
        }

        /// <summary>
        /// Called when the card's category box is cleared: the card is dimmed as left out of the
        /// run, as Browser2 dims its cards.
        /// </summary>
        public void DimCard()
        {
            Opacity = 0.5;
        }

        /// <summary>
        /// Called when the category box is ticked: the card is shown in full again.
        /// </summary>
        public void UndimCard()
        {
            Opacity = 1;
        }
    }
}
