/*
 * Inspector settings for a group of accordion elements: an instant or tweened transition, and its
 * duration, default 0.3. Unity adds the required VerticalLayoutGroup, ContentSizeFitter and
 * ToggleGroup along with it. The properties simply wrap the serialized fields.
 */
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(VerticalLayoutGroup), typeof(ContentSizeFitter), typeof(ToggleGroup))]
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    public class Accordion : MonoBehaviour
    {
        public enum Transition
        {
            Instant,
            Tween,
        }

        [SerializeField]
        private Transition m_Transition;

        [SerializeField]
        private float m_TransitionDuration = 0.3f;

        /// <summary>
        /// Transition mode for the accordion element.
        /// </summary>
        public Transition transition { get { return m_Transition; } set { m_Transition = value; } }

        /// <summary>
        /// Duration of the transition.
        /// </summary>
        public float transitionDuration { get { return m_TransitionDuration; } set { m_TransitionDuration = value; } }
    }
}
