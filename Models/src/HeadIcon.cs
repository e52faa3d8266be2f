/*
 * One head icon entry; HeadIconLibrary fills Name from its config key.
 */
namespace Models
{
    public class HeadIcon
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
