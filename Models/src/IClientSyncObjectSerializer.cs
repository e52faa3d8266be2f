/*
 * Turns a client sync object into bytes with Serialize and back into an object with Deserialize.
 */
using Common;

namespace Models
{
    public interface IClientSyncObjectSerializer
    {
        byte[] Serialize(IClientSyncObject syncObject);
        IClientSyncObject Deserialize(byte[] bytes);
    }
}
