/*
 * Base class for result objects that keeps a list of validation messages and raises MessageList
 * change events whenever that list is edited through AddMsg, RemoveMsg or the setter. The failure
 * verdict, input validity, solution name, clearing, serialization and XML conversion are left
 * abstract for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EVNODOR.Contracts;
using HDFrame;

namespace EVNODOR.Project
{
    [Serializable]
    abstract class ResultsBase: NotifyPropertyChanged, IResultsBase
    {
        #region Constructor

        protected ResultsBase() { }
        protected ResultsBase(SerializationInfo info, StreamingContext context) { }

        #endregion

        #region MessageList

        /// <summary>
        /// Protected so subclasses can edit the list directly without raising an event, as both
        /// Clear methods do before firing "Cleared".
        /// </summary>
        protected IList<IValidationMessage> messageList = new List<IValidationMessage>();

        public IList<IValidationMessage> MessageList
        {
            get { return messageList; }
            set { messageList = value; firePropertyChanged("MessageList", null, MessageList); }
        }

        public void AddMsg(EValidationMessageType type, EValidationMessageID id, string messageString)
        {
            var newMessage = new ValidationMessage(id, type, messageString);

            // Skips an entry equal to one already present, but the change event fires even when
            // nothing was added.
            if (!MessageList.Contains(newMessage))
                MessageList.Add(newMessage);

            firePropertyChanged("MessageList", null, MessageList);
        }

        public void RemoveMsg(EValidationMessageType type, EValidationMessageID id, string messageString)
        {
            var newMessage = new ValidationMessage(id, type, messageString);

            // An empty text removes every message of that type and id, whatever its text; any
            // other text removes the equal entry. The loop runs over a copy of the list.
            foreach (var item in new List<IValidationMessage>(messageList))
            {
                if (item.Equals(newMessage) || messageString == "" && item.Type == type && item.ID == id)
                {
                    messageList.Remove(item);
                }
            }

            firePropertyChanged("MessageList", null, MessageList);
        }

        #endregion

        #region Abstracts

        public abstract bool IsFailed { get; }
        public abstract bool IsInputValid { get; }

        public abstract string SolutionName { get; }

        public abstract void Clear();

        public abstract void GetObjectData(SerializationInfo info, StreamingContext context);

        public abstract string GetXMLValues();

        public abstract void SetXMLValues(System.Xml.XmlNode xmlNode);

        #endregion
    }
}
