using System;

namespace GFEClientControls
{
    /// <summary>
    /// Names the resource key that labels a field, and its order among the field's keys.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class ResourceKeyAttribute : Attribute
    {
        public ResourceKeyAttribute(string value, int index)
        {
            Value = value;
            Index = index;
        }

        #region Properties

        public string Value { get; private set; }

        public int Index { get; private set; }

        #endregion
    }
}
