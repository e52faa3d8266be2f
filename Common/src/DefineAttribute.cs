using System;

namespace Common
{
    /// <summary>
    /// Names the config file holding the define table of the class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefineAttribute : Attribute
    {
        public string JsonFile { get; }

        public DefineAttribute(string jsonFile)
        {
            this.JsonFile = jsonFile;
        }
    }
}
