/*
 * JSONClass is the object node of the tree: it stores keyed children in a Dictionary and
 * implements JSONNode's indexers, add and remove, enumeration, text output and binary output over
 * that store. Reading a missing key returns a JSONLazyCreator bound to this object and key instead
 * of null. JSON.Parse only forwards to JSONNode.Parse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.IO;

namespace SimpleJSON
{
    // This is a JSONClass, the pure JSON implementation based on Dictionary.
    // It has the string based indexer and inherits from JSONNode. It represents
    // a JSON dictionary.
    public class JSONClass : JSONNode, IEnumerable
    {
        #region data

        /// <summary>
        /// Index-based members follow this dictionary's enumeration order, which Dictionary does
        /// not promise to match insertion order.
        /// </summary>
        private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

        #endregion data

        public JSONClass()
        {

        }

        public override JSONNode this[string aKey]
        {
            get
            {
                if (m_Dict.ContainsKey(aKey))
                    return m_Dict[aKey];
                else
                    return new JSONLazyCreator(this, aKey);
            }
            set
            {
                // Adds or replaces the entry, so assigning to an existing key never throws.
                if (m_Dict.ContainsKey(aKey))
                    m_Dict[aKey] = value;
                else
                    m_Dict.Add(aKey, value);
            }
        }

        public override JSONNode this[int aIndex]
        {
            get
            {
                // An out-of-range index returns null here and is ignored by the setter. ElementAt
                // walks the dictionary, so each access costs time linear in Count.
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    return null;
                return m_Dict.ElementAt(aIndex).Value;
            }
            set
            {
                if (aIndex < 0 || aIndex >= m_Dict.Count)
                    return;
                string key = m_Dict.ElementAt(aIndex).Key;
                m_Dict[key] = value;
            }
        }

        public override int Count
        {
            get { return m_Dict.Count; }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            // A null or empty key is replaced by a fresh GUID string, so keyless adds never
            // overwrite an entry.
            if (!string.IsNullOrEmpty(aKey))
            {
                if (m_Dict.ContainsKey(aKey))
                    m_Dict[aKey] = aItem;
                else
                    m_Dict.Add(aKey, aItem);
            }
            else
                m_Dict.Add(Guid.NewGuid().ToString(), aItem);
        }

        public override JSONNode Remove(string aKey)
        {
            if (!m_Dict.ContainsKey(aKey))
                return null;
            JSONNode tmp = m_Dict[aKey];
            m_Dict.Remove(aKey);
            return tmp;
        }

        public override JSONNode Remove(int aIndex)
        {
            if (aIndex < 0 || aIndex >= m_Dict.Count)
                return null;
            var item = m_Dict.ElementAt(aIndex);
            m_Dict.Remove(item.Key);
            return item.Value;
        }

        public override JSONNode Remove(JSONNode aNode)
        {
            try
            {
                // First throws when no value matches, and the catch turns that into a null return.
                var item = m_Dict.Where(k => k.Value == aNode).First();
                m_Dict.Remove(item.Key);
                return aNode;
            }
            catch
            {
                return null;
            }
        }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                foreach (var N in m_Dict)
                    yield return N.Value;
            }
        }
        public IEnumerator GetEnumerator()
        {
            foreach (var N in m_Dict)
                yield return N;
        }

        public override string ToString()
        {
            string result = "{";
            foreach (var N in m_Dict)
            {
                // Before the first pair, result is only "{", so a length above 2 means a pair is
                // already written and needs a separator.
                if (result.Length > 2)
                    result += ", ";
                result += "\"" + JSONNode.Escape(N.Key) + "\":" + N.Value.ToString();
            }
            result += "}";
            return result;
        }

        public override string ToString(string aPrefix)
        {
            string result = "{ ";
            foreach (var N in m_Dict)
            {
                // Here result starts as "{ " (length 2), so the test is for a length above 3; each
                // pair goes on its own line, indented by aPrefix plus three spaces.
                if (result.Length > 3)
                    result += ", ";
                result += "\n" + aPrefix + "   ";
                result += "\"" + JSONNode.Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
            }
            result += "\n" + aPrefix + "}";
            return result;
        }

        public override string ToJSON(int prefix)
        {
            // Indents two spaces per level, counted from prefix plus one. For example, prefix 0
            // indents the keys and closing brace by 2 spaces, and children called with prefix 1
            // use 4.
            var s = new string(' ', (prefix + 1) * 2);
            string result = "{ ";
            foreach (var N in m_Dict)
            {
                if (result.Length > 3)
                    result += ", ";
                result += "\n" + s;
                result += string.Format("\"{0}\": {1}", JSONNode.Escape(N.Key), N.Value.ToJSON(prefix + 1));
            }
            result += "\n" + s + "}";
            return result;
        }

        public override void Serialize(System.IO.BinaryWriter aWriter)
        {
            // Writes the Class tag byte, then the count, then each key followed by its child's own
            // serialization, so a reader must consume them in that order.
            aWriter.Write((byte)JSONBinaryTag.Class);
            aWriter.Write(m_Dict.Count);
            foreach (string K in m_Dict.Keys)
            {
                aWriter.Write(K);
                m_Dict[K].Serialize(aWriter);
            }
        }
    }

    public static class JSON
    {
        public static JSONNode Parse(string aJSON)
        {
            return JSONNode.Parse(aJSON);
        }
    }
}
