/*
 * Runs a WPF password dialog bound to a password view model, which decides when the dialog ends by
 * raising CloseRequested. The window focuses the password box on load, treats Enter as OK, and
 * closes with a DialogResult taken from the event's first parameter, or plainly when there is
 * none. A converter maps nullable booleans to visibility and back.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using NLog;
using Application = System.Windows.Application;
using Binding = System.Windows.Data.Binding;
using WindowStyle = System.Windows.WindowStyle;

namespace JalsaNor.View
{
    /// <summary>
    /// Interaction logic for PasswordWindow.xaml
    /// </summary>
    public partial class PasswordWindow : Window
    {
        /// <summary>
        /// Public so the caller can read the view model's state once the dialog returns.
        /// </summary>
        public ViewModel.PasswordViewModel passwordViewModel;

        public PasswordWindow()
        {
            passwordViewModel = new ViewModel.PasswordViewModel();
            passwordViewModel.PasswordSet = false;
            InitializeComponent();
            // Subscribed before DataContext is set, so any close the view model requests once
            // bound is handled.
            passwordViewModel.CloseRequested += OnCloseRequested;
       
            this.DataContext = passwordViewModel;

        }

        private void OnCloseRequested(object sender, ViewModel.ParameterEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog closes it, so the return
            // skips Close. Null args, a null or empty parameter array, or a null first item fall
            // through to a plain Close.
            if (e != null && e.Parameters != null && e.Parameters.Length != 0 && e.Parameters[0] != null)
            {
                DialogResult = (bool?) e.Parameters[0];
 
                return;
            }

            Close();
        }



        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // Lets the user type the password at once, without clicking the box.
            passwordBox1.Focus();
        }




        private void PasswordBox1KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Enter confirms the password as OK does.
                passwordViewModel.OkCommand.Execute(null);
            }

        }
    }


    class VisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A non-null value that is not a bool makes the cast below throw InvalidCastException.
            Visibility result = Visibility.Collapsed;
                switch ((bool?) value)
                {
                    case true:
                        result = Visibility.Visible;
                        break;
                    case false:
                        result = Visibility.Collapsed;
                        break;
                    // Null maps to Hidden, which keeps layout space, unlike false, which collapses
                    // it.
                    case null:
                        result = Visibility.Hidden;
                        break;

                }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool? result=false;
            switch ((Visibility) value)
                {
                    case(Visibility.Collapsed):
                        result= false;
                    break;
                    // Hidden maps back to null, so all three states survive a round trip through
                    // Convert.
                    case(Visibility.Hidden):
                        result = null;
                    break;
                    case(Visibility.Visible):
                        result = true;
                    break;
            }     
            return result;
        }
    }
}
