using System;
using System.Windows;

namespace zenteVo
{
	public partial class frmmsg : Window
	{
		public frmmsg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the lines one under another in a modal window of the given width and returns when
		/// it is closed.
		/// </summary>
		public static void ShowDialog(string title, string[] lines, int width)
		{
			frmmsg msg = new frmmsg();
			msg.Title = title;
			msg.Width = width;
			msg.txtmessage.Text = string.Join(Environment.NewLine, lines);
			msg.ShowDialog();
		}

		private void btnok_Click_1(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
