/*
 * Adds a Name at key 3, after the base keys 0 to 2, using integer keys.
 */
using MessagePack;

[MessagePackObject(keyAsPropertyName: false)]
public class MyMsg : BaseNetworkMsg
{
    [Key(3)]
    public string Name { get; set; }
}
