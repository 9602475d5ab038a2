using System.Collections.Generic;

namespace Bentley.MicroStation.PublishDgn
    {
    /// <summary>
    /// The add-in's message lists: each list holds texts by number.
    /// </summary>
    public static class PublishDgn
        {
        public const int MESSAGELIST_EXECUTIONERROR_ID = 1;
        public const int MESSAGELIST_PUBLISHDGNUIINFO_ID = 2;

        public const int NOTXMLSETTINGSFILE_MSG = 1;
        public const int FILENOTLOADED_MSG = 10;
        public const int SETTINGSLOAD_MSG = 11;
        public const int SOURCESCHEMAERROR_MSG = 12;

        static readonly Dictionary<int, Dictionary<int, string>> s_messageLists = new Dictionary<int, Dictionary<int, string>>
            {
            { MESSAGELIST_EXECUTIONERROR_ID, new Dictionary<int, string>
                {
                { NOTXMLSETTINGSFILE_MSG, "The settings file is not an XML file." },
                } },
            { MESSAGELIST_PUBLISHDGNUIINFO_ID, new Dictionary<int, string>
                {
                { FILENOTLOADED_MSG, "The settings file {0} was not loaded." },
                { SETTINGSLOAD_MSG, "The publish settings could not be loaded." },
                { SOURCESCHEMAERROR_MSG, "The source schema {0} was not found." },
                { IndexOfErrorMessages.IllegalCharacter, "The package name cannot contain: {0}" },
                { 65, "The settings in {0} have changed. Save them?" },
                { 66, "Save Publish Settings" },
                } },
            };

        /// <summary>
        /// The text of message <paramref name="messageId"/> of list <paramref name="listId"/>; empty when there is none.
        /// </summary>
        public static string GetMessageFromStringList (int listId, int messageId)
            {
            Dictionary<int, string> list;
            string message;
            if (s_messageLists.TryGetValue (listId, out list) && list.TryGetValue (messageId, out message))
                return message;
            return string.Empty;
            }
        }

    /// <summary>
    /// Numbers of the messages the settings controls show.
    /// </summary>
    public static class IndexOfErrorMessages
        {
        public const int IllegalCharacter = 20;
        }
    }
