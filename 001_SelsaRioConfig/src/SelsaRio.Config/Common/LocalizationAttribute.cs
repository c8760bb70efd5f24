using System;

namespace SelsaRio.Config.Common
{
    /// <summary>
    /// Key of the localized text shown for an enum value or a setting
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class LocalizationAttribute : Attribute
    {
        public LocalizationAttribute(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
