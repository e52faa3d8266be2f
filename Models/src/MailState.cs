/*
 * Mail states; Unread is zero and is the default value.
 */
namespace Models
{
    public enum MailState
    {
        Unread,
        Read,
        HasTaken
    }
}
