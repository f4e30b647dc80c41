/*
 * Keeps OLEvent items in insertion order in an untyped ArrayList and exposes their count and an
 * enumerator, so callers can add events and iterate them with foreach.
 */
using System.Collections;

namespace Ixleria.Torlafen.Activities.Entities.Outlook
{
    /// <summary>
    /// Represents a collection of outlook events
    /// </summary>
    public class OLEventColl : IEnumerable
    {
        private IList m_List;

        public OLEventColl()
        {
            m_List = new ArrayList();
        }

        public void Add(OLEvent evt)
        {
            m_List.Add(evt);
        }
        #region IEnumerable Members

        public int Count
        {
            get { return m_List.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        #endregion
    }
}
