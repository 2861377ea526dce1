using System;

namespace SyveNor
{
    /// <summary>
    /// Event data that carries one value, with a description of what the value is.
    /// </summary>
    public class GenericEventArg<T> : EventArgs
    {
        public GenericEventArg(T value, string description)
        {
            Value = value;
            Description = description;
        }

        public T Value { get; private set; }

        public string Description { get; private set; }
    }
}
