/*
 * Serializable records, each with an int id, a userId and a name, kept in an int-keyed dictionary.
 */
using System;
using System.Collections.Generic;

namespace ExcelData
{
    [Serializable]
    public class StoryItem
    {
        public int id;
        public string userId;
        public string name;
    }

    [Serializable]
    public class Story
    {
        /// <summary>
        /// Starts empty rather than null, so entries can be added straight away.
        /// </summary>
        public Dictionary<int,StoryItem> Dict = new Dictionary<int, StoryItem>();
    }
}
