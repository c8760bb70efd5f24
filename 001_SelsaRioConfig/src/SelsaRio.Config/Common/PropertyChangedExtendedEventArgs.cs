using System.ComponentModel;

namespace SelsaRio.Config.Common
{
    /// <summary>
    /// PropertyChanged arguments that carry the old and the new value
    /// </summary>
    public class PropertyChangedExtendedEventArgs : PropertyChangedEventArgs
    {
        public PropertyChangedExtendedEventArgs(string propertyName, object oldValue, object newValue)
            : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }

        public object NewValue { get; }
    }
}
