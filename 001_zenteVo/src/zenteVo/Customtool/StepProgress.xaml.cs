using System.Windows;
using System.Windows.Controls;

namespace zenteVo.Customtool
{
    /// <summary>
    /// Interaction logic for StepProgress.xaml
    /// </summary>
    public partial class StepProgress : UserControl
    {
        /// <summary>
        /// Five canvases form the steps: three numbered ones, each pair joined by a mini connector
        /// canvas.
        /// </summary>
        public StepProgress()
        {
            InitializeComponent();
        }
    }
}
