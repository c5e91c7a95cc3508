using System.Windows;
using System.Windows.Controls;

namespace zenteVo
{
	public partial class ShowDetails : Window
	{
		// The owner's result lists that the scan fills, one per category, in the order of their
		// headings btnoptimize1 to btnoptimize8.
		private static readonly string[] lists = { "listBoxtemp", "listBoxcacheresult", "listBoxsearchresult", "listBoxlogresult", "listBoxPrefetchresult", "listBoxrecentresult", "listBoxerrorresult", "listBoxthumbnialresult" };

		public ShowDetails()
		{
			InitializeComponent();
		}

		/// <summary>
		/// One branch per category: its heading and the number of files found, and under it the
		/// paths the scan listed. The lists are looked up by name in the owner window.
		/// </summary>
		private void Window_Loaded_1(object sender, RoutedEventArgs e)
		{
			for (int i = 0; i < lists.Length; i++)
			{
				ItemsControl list = (ItemsControl)Owner.FindName(lists[i]);
				TreeViewItem category = new TreeViewItem();
				category.Header = Owner.TryFindResource("btnoptimize" + (i + 1)) + " (" + list.Items.Count + ")";
				foreach (object file in list.Items)
				{
					category.Items.Add(file);
				}
				treedetails.Items.Add(category);
			}
		}

		private void btnclose_Click_1(object sender, RoutedEventArgs e)
		{
			Close();
		}
	}
}
