using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace zenteVo.Customtool
{
    /// <summary>
    /// Interaction logic for ScanCircle.xaml
    /// </summary>
    public partial class ScanCircle : UserControl
    {
        /// <summary>
        /// Percent done, 0 to 100; the ring is drawn over that share of the circle.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(double), typeof(ScanCircle), new PropertyMetadata(0.0, OnValueChanged));

        public ScanCircle()
        {
            InitializeComponent();
        }

        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// The dash lengths are in stroke widths, so the circle's length is its centre-line
        /// circumference divided by the thickness.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScanCircle circle = (ScanCircle)d;
            double length = Math.PI * (circle.Width - circle.ring.StrokeThickness) / circle.ring.StrokeThickness;
            double done = Math.Max(0, Math.Min(100, (double)e.NewValue)) / 100 * length;
            circle.ring.StrokeDashArray = new DoubleCollection { done, length };
        }

        /// <summary>
        /// Starts a run: the ring goes back to the given percent and turns from the top towards
        /// it over half a second.
        /// </summary>
        public void scanAnimation(double from)
        {
            Value = from;
            ringTurn.BeginAnimation(RotateTransform.AngleProperty, new DoubleAnimation(-450, -90, TimeSpan.FromSeconds(0.5)));
        }
    }
}
