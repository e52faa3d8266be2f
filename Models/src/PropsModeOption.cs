/*
 * Prop setting for a game: props on, props off, or chosen at random.
 */
namespace Models
{
    public enum PropsModeOption
    {
        Have,
        NotHave,
        Rand
    }
}
