using System;
using System.Windows.Input;
using System.ComponentModel;

using EVNODOR.Contracts;
using EVNODOR.Services;

using System.Windows;
using EVNODOR.Windows.Commands.Resources;

namespace EVNODOR.Windows.Commands
{
    /// <summary>
    /// Stores the current position in the element service, stamping it with version, time, OS and
    /// user. An existing entry is replaced after a Yes prompt, or with no prompt after
    /// SetSilence(true). The silent flag holds for one apply only.
    /// </summary>
    public class PositionApplyCommand : ICommand, HDFrame.Common.IView
    {
        /// <summary>
        ///     Indicates state of the ability to execute the <see cref="PositionApplyCommand"/>
        /// </summary>
        public event EventHandler CanExecuteChanged;

        
        /// <summary>
        ///     The service for handling position list
        /// </summary>
        private IDataElementService m_elementService = null;

        /// <summary>
        /// Set by SetSilence and reset after the next apply, so later manual saves ask again.
        /// </summary>
        private bool m_bSilence;

        /// <summary>
        ///     Constructor of the class <c>PositionApplyCommand</c>, initializes the reference to 
        ///     <see cref="IDataElementService">IDataElementService</see> and adds itself as listener of the <see cref="IViewController">IViewController</see>.
        /// </summary>
        public PositionApplyCommand()
        {
                // get and store the position service to implement the command
                this.m_elementService = ApplicationServices.getService<IDataElementService>();
            
                // add this command as listener of any model changes
                IViewController controller = ApplicationServices.getService<IViewController>();
                // Without a view controller no model changes reach this command, and
                // CanExecuteChanged only fires from its own calls.
                if (controller != null) controller.Attach(this);
                
                this.m_bSilence = false;
            }
     
        /// <summary>
        ///     Indicates the ability to execute the <c>PositionApplyCommand</c> depending on the <paramref name="parameter"/>.
        /// </summary>
        /// <param name="parameter">can be typeof <see cref="HDFrame.Data.StructureElement">HDFrame.Data.StructureElement</see></param>
        /// <returns>true, in case the position is valid to be saved</returns>
        public bool CanExecute(object parameter)
        {
            return this.CanExecute(parameter as HDFrame.Data.StructureElement);
        }

        /// <summary>
        ///     Executes the <c>PositionApplyCommand</c> depending on the <paramref name="parameter"/>.
        /// </summary>
        /// <param name="parameter">can be typeof <see cref="HDFrame.Data.StructureElement">HDFrame.Data.StructureElement</see></param>
        public void Execute(object parameter)
        {
            this.Execute(parameter as HDFrame.Data.StructureElement);
        }

        /// <summary>
        ///     Will be inovked in case the
        ///     <c>Name</c> or <c>Position</c> has been changed inside the model.
        /// </summary>
        /// <param name="sender">the calling instance</param>
        /// <param name="e">arguments includes name of model property, that has been changed</param>
        public void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a name or position change can change the CanExecute outcome; other properties
            // are ignored.
            switch (e.PropertyName)
            {
                case "Name":
                case "Position":
                    if (this.CanExecuteChanged != null) this.CanExecuteChanged(this, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        ///     Indicates the ability to execute the <c>PositionApplyCommand</c> if the text of the element is not empty
        /// </summary>
        /// <param name="parameter">the element to be saved</param>
        /// <returns></returns>
        public bool CanExecute(HDFrame.Data.StructureElement parameter)
        {
            // An element with null or empty text cannot be saved.
            if (parameter != null && !string.IsNullOrEmpty(parameter.Text)) return true;
            else return false;
        }

        /// <summary>
        ///     Saves the current <see cref="IPosition">IPosition</see> in <see cref="IDataElementService">IDataElementService</see>. It will check,
        ///     whether position alredy exists, request the service to add the postion, or to substitute.
        /// </summary>
        /// <param name="parameter">the element to be saved</param>
        public  void Execute(HDFrame.Data.StructureElement parameter)
        {
            // The stamps are written before the contains check, so they change even when the user
            // later declines the overwrite.
            if (parameter is IPosition)
            {
                (parameter as IPosition).Stampel.VersionNo = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version.ToString();
                (parameter as IPosition).Stampel.TS =  DateTime.Now.ToString("s", System.Globalization.CultureInfo.InvariantCulture);
                (parameter as IPosition).Stampel.OS = System.Environment.OSVersion.ToString();
                (parameter as IPosition).Stampel.UID = System.Environment.UserName;
            }

            // Execute does not check CanExecute; a null or empty element still reaches the
            // service.
            if (this.m_elementService.Constains(parameter))
            {
                if (m_bSilence)
                { 
                    // Replaces the element the service reports as current for this parameter, not
                    // by search for an equal element.
                    this.m_elementService.ReplaceDataElement(m_elementService.GetCurrentComponentElement (parameter), parameter);
                    m_bSilence = false;
                }
                else
                {
                    // Answering No leaves the stored position unchanged, though its stamps were
                    // already updated above.
                    if (MessageBox.Show(CmdResource.WouldYouLikeToOverwriteTheExistingPosition,
                        CmdResource.Information, MessageBoxButton.YesNo, MessageBoxImage.Information) == MessageBoxResult.Yes)
                    {
                        this.m_elementService.ReplaceDataElement(m_elementService.GetCurrentComponentElement(parameter), parameter);
                    }
                }
            }
            else
            {
                // A new position is added without a prompt, and the silent flag is reset as after a
                // replace.
                this.m_elementService.Add(parameter);
                m_bSilence = false;
            }
        }


        /// <summary>
        /// Prevent the message "WouldYouLikeToOverwriteTheExistingPosition" 
        /// </summary>
        /// <param name="bSilence">true, to suppress message "WouldYouLikeToOverwriteTheExistingPosition" </param>
        public void SetSilence(bool bSilence)
        {
            // Holds until the next replace of an existing position, which then resets it to false.
            this.m_bSilence = bSilence;
        }
    }


}
