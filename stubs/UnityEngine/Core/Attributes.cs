// Stand-in for Unity's script attributes (UnityEngine): SerializeField, RequireComponent.
using System;

namespace UnityEngine
{
    /// Marks a private field as serialized: prefab filling and Instantiate treat it like a public one.
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// Components that AddComponent adds first when missing (RectTransform replaces the plain Transform).
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
