/*
 * A card control that shows an image and a description through two dependency properties and
 * forwards each of its checkbox toggles to the hosting MainWindow. Five checked/unchecked handler
 * pairs each read the toggled checkbox's Tag and call Browsercheckclick with that tag, a fixed
 * category name and 1 for checked or 0 for unchecked. The card keeps no record of which boxes are
 * ticked, so the window receives every change as it happens.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace zenteVo.Customtool
{
    /// <summary>
    /// Interaction logic for BrowserCard.xaml
    /// </summary>
    public partial class BrowserCard : UserControl
    {
        /// <summary>
        /// Registered without default metadata, so ImageSource reads null until a value is set or
        /// bound.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
        DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(BrowserCard));

        /// <summary>
        /// Also registered without a default, so DescriptionText is null until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty DescriptionTextProperty =
        DependencyProperty.Register("DescriptionText", typeof(string), typeof(BrowserCard));

        public BrowserCard()
        {
            InitializeComponent();
        }

        public ImageSource ImageSource
        {
            // The as cast returns null instead of throwing when no ImageSource is stored.
            get => GetValue(ImageSourceProperty) as ImageSource;
            set => SetValue(ImageSourceProperty, value);
        }

        public string DescriptionText
        {
            get => (string)GetValue(DescriptionTextProperty);
            set => SetValue(DescriptionTextProperty, value);
        }

        /// <summary>
        /// Each handler needs a Tag set on its checkbox, because Tag.ToString() is called with no
        /// null check. It also needs the card to sit inside a MainWindow, because the result of
        /// Window.GetWindow is cast straight to that type.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            string clickedText = ((CheckBox)sender).Tag.ToString();
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            // For example, ticking a box tagged X sends (X, "Cache", 1), and unticking it sends
            // (X, "Cache", 0).
            mainWindow.Browsercheckclick(clickedText, "Cache", 1);
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            string clickedText = ((CheckBox)sender).Tag.ToString();
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            mainWindow.Browsercheckclick(clickedText, "Cache", 0);
        }

        /// <summary>
        /// The numbered suffixes tie each pair to one category: _1 History, _2 Bookmarks, _3
        /// Extensions and _4 Login data, while the unsuffixed pair handles Cache.
        /// </summary>
        private void CheckBox_Checked_1(object sender, RoutedEventArgs e)
        {
            string clickedText = ((CheckBox)sender).Tag.ToString();
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            mainWindow.Browsercheckclick(clickedText, "History", 1);
        }

        private void CheckBox_Unchecked_1(object sender, RoutedEventArgs e)
        {
            string clickedText = ((CheckBox)sender).Tag.ToString();
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            mainWindow.Browsercheckclick(clickedText, "History", 0);
        }

        private void CheckBox_Checked_2(object sender, RoutedEventArgs e)
        {
            string clickedText = ((CheckBox)sender).Tag.ToString();
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            mainWindow.Browsercheckclick(clickedText, "Bookmarks", 1);
        }

        private void CheckBox_Unchecked_2(object sender, RoutedEventArgs e)
        {
            string clickedText = ((CheckBox)sender).Tag.ToString();
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            mainWindow.Browsercheckclick(clickedText, "Bookmarks", 0);
        }

        private void CheckBox_Checked_3(object sender, RoutedEventArgs e)
        {
            string clickedText = ((CheckBox)sender).Tag.ToString();
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            mainWindow.Browsercheckclick(clickedText, "Extensions", 1);
        }

        private void CheckBox_Unchecked_3(object sender, RoutedEventArgs e)
        {
            string clickedText = ((CheckBox)sender).Tag.ToString();
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            mainWindow.Browsercheckclick(clickedText, "Extensions", 0);
        }

        private void CheckBox_Checked_4(object sender, RoutedEventArgs e)
        {
            string clickedText = ((CheckBox)sender).Tag.ToString();
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            // The category string contains a space and is passed exactly as written.
            mainWindow.Browsercheckclick(clickedText, "Login data", 1);
        }

        private void CheckBox_Unchecked_4(object sender, RoutedEventArgs e)
        {
            string clickedText = ((CheckBox)sender).Tag.ToString();
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            mainWindow.Browsercheckclick(clickedText, "Login data", 0);
        }
    }
}
