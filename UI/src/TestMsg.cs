/*
 * On Start, round-trips a MyMsg through MessagePack and logs Name from the deserialized copy,
 * which reads "name" when key 3 survives the round trip.
 */
using MessagePack;
using UnityEngine;

public class TestMsg:MonoBehaviour
{
    void Start()
    {
        var msg = new MyMsg() {MsgId = 255, ErrorCode = 1, ErrorText = "text",Name = "name" };
        var msgBytes = MessagePackSerializer.Serialize(msg);
        var retMsg = MessagePackSerializer.Deserialize<MyMsg>(msgBytes);
        Debug.Log(retMsg.Name);
    }
}
