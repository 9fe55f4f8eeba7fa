/*
 * Dialog for entering a registration answer key: a fresh RegistrationViewModel is created with the
 * window, checked on Activate, and rolled back with Undo when the window closes without a true
 * DialogResult.
 */
using System.Windows.Controls;
using EVNODOR.ViewModel;
using System.Windows;
using System.ComponentModel;


namespace EVNODOR.Windows
{
  /// <summary>
  /// Interaction logic for RegistrationPage.xaml
  /// </summary>
  public partial class RegistrationPage : Window
  {
    public RegistrationPage()
    {   
      InitializeComponent();

      DataContext = new RegistrationViewModel();
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
      // Only OkButton yields true; any other sender gives false.
      DialogResult = sender == OkButton;
      Close();
    }

    private void ActivateButton_Click(object sender, RoutedEventArgs e)
    {
      RegistrationViewModel vm = DataContext as RegistrationViewModel;
      if (vm.CheckAnswerKey(AnswerKeyTextBox.Text))
      {
        // Clearing and resetting DataContext forces every binding to reread the view model after a
        // valid key.
        DataContext = null;
        DataContext = vm;

        MessageBox.Show("Der Registrierungsschlüssel ist gültig.");
      }
      else
        MessageBox.Show("Der Registrierungsschlüssel ist ungültig!");
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
      // Closing by the title bar leaves DialogResult null, so it also triggers Undo.
      if (!DialogResult.HasValue || !DialogResult.Value)
      {
        RegistrationViewModel vm = DataContext as RegistrationViewModel;
        vm.Undo();
      }
    }
  }
}
