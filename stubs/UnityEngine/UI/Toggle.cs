// Stand-in for Unity's Toggle and ToggleGroup (UnityEngine.UI): on/off with onValueChanged; a group keeps one on.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;

        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                m_Group?.toggles.Remove(this);
                m_Group = value;
                if (value != null)
                {
                    value.toggles.Add(this);
                    if (m_IsOn && IsActive())
                    {
                        value.NotifyToggleOn(this);
                    }
                }
            }
        }

        /// In an active group the last toggle on cannot be switched off.
        void Set(bool value)
        {
            bool was = m_IsOn;
            m_IsOn = value;
            // This ToggleGroup has no allowSwitchOff, so a group always behaves like Unity's with
            // allowSwitchOff false.
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive() && (m_IsOn || !m_Group.AnyTogglesOn()))
            {
                m_IsOn = true;
                m_Group.NotifyToggleOn(this);
            }
            if (was != m_IsOn)
            {
                onValueChanged.Invoke(m_IsOn);
            }
        }

        /// <summary>
        /// Any pointer button toggles here; Unity's Toggle ignores all but the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }

        void OnEnable()
        {
            if (m_Group != null && !m_Group.toggles.Contains(this))
            {
                m_Group.toggles.Add(this);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [System.NonSerialized] internal List<Toggle> toggles = new List<Toggle>();

        internal bool AnyTogglesOn() => toggles.Exists(t => t != null && t.isOn);

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in toggles.ToArray())
            {
                if (t != null && t != toggle)
                {
                    t.isOn = false;
                }
            }
        }
    }
}
