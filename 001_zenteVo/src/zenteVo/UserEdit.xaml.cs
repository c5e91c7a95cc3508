using cleaner.Helpers;
using System.Windows;
using System.Windows.Input;

namespace zenteVo
{
	public partial class UserEdit : Window
	{
		public UserEdit()
		{
			InitializeComponent();
			txtxusername.Text = RegistryManager.GetString("UserName");
		}

		/// <summary>
		/// The save is MainWindow's own: the new name goes into the owner's name field and the
		/// owner's save handler stores it in the registry and on the server.
		/// </summary>
		private void btnsave_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			MainWindow main = (MainWindow)Owner;
			main.txtxusername.Text = txtxusername.Text;
			main.btnsave_PreviewMouseLeftButtonDown(sender, e);
			Close();
		}

		private void btnBack_Click_1(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
