using System.Windows;
using EVNODOR.ViewModel;

namespace EVNODOR.Windows
{
    /// <summary>
    /// The start screen for SplashScreenViewModel: the language choice, the registration prompt
    /// (shown while the licence is not in order) and the start button, which stores the chosen
    /// culture and closes the window with a true DialogResult.
    /// </summary>
    public partial class SplashWindow : Window
    {
        SplashScreenViewModel viewModel = new SplashScreenViewModel();

        public SplashWindow()
        {
            InitializeComponent();
            DataContext = viewModel;
        }

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel.Start())
                DialogResult = true;
        }

        private void RegistrationButton_Click(object sender, RoutedEventArgs e)
        {
            RegistrationPage registrationPage = new RegistrationPage();
            registrationPage.Owner = this;
            registrationPage.ShowDialog();
        }
    }
}
