using System;

namespace AlteRix.PTMUtils.PTMUtilsEvents
{
    /// <summary>
    /// Arguments of a PTMEClickEventHandler: the resource tag of the control clicked.
    /// </summary>
    public class PTMEControlEventArgs : EventArgs
    {
        private string m_ControlTag;

        public PTMEControlEventArgs(string controlTag)
        {
            m_ControlTag = controlTag;
        }

        public string ControlTag
        {
            get { return m_ControlTag; }
        }
    }

    /// <summary>
    /// Arguments of a PTMEDataStateEventHandler: the entity whose data changed.
    /// </summary>
    public class PTMEDataStateEventArgs : EventArgs
    {
        private string m_EntityName;

        public PTMEDataStateEventArgs(string entityName)
        {
            m_EntityName = entityName;
        }

        public string EntityName
        {
            get { return m_EntityName; }
        }
    }
}
