using System;

namespace Common
{
    /// <summary>
    /// Marks an entity class that DefineManager.CreateEntity can build; a define picks it by
    /// class name through EntityType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class EntityAttribute : Attribute
    {
    }
}
