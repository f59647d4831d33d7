/*
 * Code-behind for the About dialog. It creates an AboutViewModel and binds it as the DataContext.
 * When the view model raises CloseRequested, the window closes with the event's first parameter as
 * its dialog result.
 */
using System.Windows;
using JalsaNor.ViewModel;

namespace JalsaNor.View
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        private readonly AboutViewModel aboutViewModel;

        public AboutWindow()
        {
            aboutViewModel = new AboutViewModel();
            aboutViewModel.CloseRequested += OnCloseRequested;
            // Removes the view model's handlers once the window has closed.
            Closed += (s, e) => aboutViewModel.UnregisterEvents();
            InitializeComponent();
            DataContext = aboutViewModel;
        }

        private void OnCloseRequested(object sender, ParameterEventArgs e)
        {
            // Setting DialogResult closes the window opened with ShowDialog.
            DialogResult = (bool?)e.Parameters[0];
        }
    }
}
