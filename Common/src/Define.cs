/*
 * DefineManager keys rows by Name and treats EntityType as the simple class name of the entity to
 * create.
 */
namespace Common
{
    /// <summary>
    /// 定义表中的一行
    /// </summary>
    public class Define
    {
        public string Name { get; set; }
        public string EntityType { get; set; }
        public string EntityPrefab { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
    }
}
