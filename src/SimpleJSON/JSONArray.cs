/*
 * Holds a JSON array as an ordered list of child nodes and writes it as text or binary. Reading
 * past the end yields a lazy placeholder tied to this array, while writing out of range or by any
 * string key appends, so string keys are ignored.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SimpleJSON
{
    public class JSONArray : JSONNode, IEnumerable
    {
        private List<JSONNode> m_List = new List<JSONNode>();

        public override JSONNode this[int aIndex]
        {
            get
            {
                // A negative index or one past the end returns a new JSONLazyCreator instead of
                // throwing.
                if (aIndex < 0 || aIndex >= m_List.Count)
                    return new JSONLazyCreator(this);
                return m_List[aIndex];
            }
            set
            {
            	// Any out-of-range index appends rather than filling up to that position, so
            	// setting [5] on a two-item list adds a third item.
            	if (aIndex < 0 || aIndex >= m_List.Count)
					m_List.Add(value);
				else
                	m_List[aIndex] = value;
            }
        }
        public override JSONNode this[string aKey]
        {
            get{ return new JSONLazyCreator(this); }
            set{ m_List.Add(value); }
        }
        public override int Count
        {
            get { return m_List.Count; }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            m_List.Add(aItem);
        }
        public override JSONNode Remove(int aIndex)
        {
            // An out-of-range index returns null and leaves the list unchanged.
            if (aIndex < 0 || aIndex >= m_List.Count)
                return null;
            JSONNode tmp = m_List[aIndex]; 
			m_List.RemoveAt(aIndex);
            return tmp;
        }
        public override JSONNode Remove(JSONNode aNode)
        {
            // Returns the argument whether or not it was found in the list.
            m_List.Remove(aNode);
            return aNode;
        }
        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach(JSONNode N in m_List)
                    yield return N;
            }
        }
        public IEnumerator GetEnumerator()
        {
            foreach(JSONNode N in m_List)
                yield return N;
        }
		public override string ToString()
		{
			string result = "[ ";
			foreach (JSONNode N in m_List)
			{
				// The opening "[ " is two characters long, so a longer result means an element is
				// already written and needs a separator.
				if (result.Length > 2)
					result += ", ";
				result += N.ToString();
			}
			result += " ]";
			return result;
		}
        public override string ToString(string aPrefix)
        {
            string result = "[ ";
            foreach (JSONNode N in m_List)
            {
                // Each element adds a newline and prefix, so after the first one the result is
                // longer than 3 and later items get a comma.
                if (result.Length > 3)
                    result += ", ";
                result += "\n" + aPrefix + "   ";
                result += N.ToString(aPrefix+"   ");
            }
            result += "\n" + aPrefix + "]";
            return result;
        }
		public override string ToJSON(int prefix)
		{
			string s = new string(' ', (prefix+1) * 2);
			string result = "[ ";
			foreach (JSONNode N in m_List)
			{
				if (result.Length > 3)
					result += ", ";
				result += "\n" + s;
				result += N.ToJSON(prefix+1);
			}
			result += "\n" + s + "]";
			return result;
		}
        public override void Serialize (System.IO.BinaryWriter aWriter)
        {
            // Binary form is the Array tag byte, the child count as a four-byte int, then each
            // child in order.
            aWriter.Write((byte)JSONBinaryTag.Array);
            aWriter.Write(m_List.Count);
            for(int i = 0; i < m_List.Count; i++)
            {
                m_List[i].Serialize(aWriter);
            }
        }
    }
}
