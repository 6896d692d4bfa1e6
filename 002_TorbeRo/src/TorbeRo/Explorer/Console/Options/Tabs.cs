/*
 * Describes the tab layout held in the settings file: each item names a left and a right tab with
 * their paths, and the collection is the list the serializer reads and writes.
 */
using System;
using System.Collections.Generic;

namespace TorbeRo.Explorer.Console.Options {

    [Serializable]
    public class TabItem {
        private string m_leftTab;
        private string m_rightTab;
        private string m_rightPath;
        private string m_leftPath;

        /// <summary>
        /// Parameterless constructor needed by XmlSerializer; all fields stay null.
        /// </summary>
        public TabItem() {
        }

        /// <summary>
        /// Arguments come in left-tab, left-path, right-tab, right-path order.
        /// </summary>
        public TabItem(string leftTab, string leftPath, string rightTab, string rightPath) {
            m_leftTab = leftTab;
            m_leftPath = leftPath;
            m_rightTab = rightTab;
            m_rightPath = rightPath;
        }

        public string LeftTab {
            get { return m_leftTab; }
            set { m_leftTab = value; }
        }

        public string RightTab {
            get { return m_rightTab; }
            set { m_rightTab = value; }
        }

        public string RightPath {
            get { return m_rightPath; }
            set { m_rightPath = value; }
        }

        public string LeftPath {
            get { return m_leftPath; }
            set { m_leftPath = value; }
        }
    }


    public class TabItemCollection : List<TabItem> {
    }

}
