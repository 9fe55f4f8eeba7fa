namespace EVNODOR.Contracts
{
    /// <summary>
    /// Contract für eine Validierungsmeldung
    /// </summary>
    public interface IValidationMessage
    {
        /// <summary>
        /// Kennzeichen/Identifizierung der Meldung
        /// </summary>
        EValidationMessageID ID { get; }

        /// <summary>
        /// Art/Typ der Meldung
        /// </summary>
        EValidationMessageType Type { get; }

        /// <summary>
        /// Meldung
        /// </summary>
        string Message { get; }
    }
}
