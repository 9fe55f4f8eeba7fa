using HDFrame.SoftReg;

namespace EVNODOR.ViewModel
{
    /// <summary>
    /// Backs the registration page: hands the entered key to the program's registration, which
    /// alone decides whether it is accepted.
    /// </summary>
    public class RegistrationViewModel : ViewModelBase
    {
        IHDSoftReg softReg = SRFactory.SoftReg("2C2", "Sparta");

        /// <summary>
        /// True only when the registration accepts the key.
        /// </summary>
        public bool CheckAnswerKey(string key)
        {
            return softReg.CheckAnswerKey(key);
        }

        /// <summary>
        /// Drops what this page changed by reading the registration state again.
        /// </summary>
        public void Undo()
        {
            softReg = SRFactory.SoftReg("2C2", "Sparta");
        }
    }
}
