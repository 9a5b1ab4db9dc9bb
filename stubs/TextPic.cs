// Stand-in for the TextPic UI extension (not its code): a Text whose click calls onHrefClick with
// the name of its <a href=NAME> link.
using System;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    public class TextPic : Text, IPointerClickHandler
    {
        [Serializable]
        public class HrefClickEvent : UnityEvent<string> { }

        public HrefClickEvent onHrefClick = new HrefClickEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            Match m = Regex.Match(text, "<a href=([^>]+)>");
            if (m.Success) onHrefClick.Invoke(m.Groups[1].Value);
        }
    }
}
