/*
 * Messages with the same ID, Type and Message count as equal, so a list's Contains or a hash set
 * treats two such messages as one.
 */
using System;
using EVNODOR.Contracts;

namespace EVNODOR.Project
{
    /// <summary>
    /// A validation message; two messages with the same id, type and text are equal.
    /// </summary>
    [Serializable]
    class ValidationMessage : IValidationMessage, IEquatable<ValidationMessage>
    {
        public ValidationMessage(EValidationMessageID id, EValidationMessageType type, string message)
        {
            ID = id;
            Type = type;
            Message = message;
        }

        public EValidationMessageID ID { get; private set; }
        public EValidationMessageType Type { get; private set; }
        public string Message { get; private set; }

        public bool Equals(ValidationMessage other)
        {
            // The string == comparison is ordinal, and two null messages compare as equal.
            return other != null && ID == other.ID && Type == other.Type && Message == other.Message;
        }

        public override bool Equals(object obj) { return Equals(obj as ValidationMessage); }

        /// <summary>
        /// Hashes the same three values that Equals compares, so equal messages always hash alike.
        /// </summary>
        public override int GetHashCode() { return HashCode.Combine(ID, Type, Message); }
    }
}
