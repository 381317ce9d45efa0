// Stand-in for the Unity engine (the attributes that scripts put on their classes and fields).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Takes one type and keeps it in a property; Unity's attribute also takes two or three
        /// types and keeps them in fields.
        /// </summary>
        public RequireComponent(Type type) { Type = type; }
        public Type Type { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { MenuName = menuName; }
        public string MenuName { get; private set; }
    }
}
