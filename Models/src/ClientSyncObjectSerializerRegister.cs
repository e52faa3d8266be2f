/*
 * Registers the Mission, Mail, Hero and Material models with ClientSyncObjectSerializer each time
 * Register is called.
 */
using Common;

namespace Models
{
    public static class ClientSyncObjectSerializerRegister
    {
        public static void Register()
        {
            ClientSyncObjectSerializer.Register<Mission>();
            ClientSyncObjectSerializer.Register<Mail>();
            ClientSyncObjectSerializer.Register<Hero>();
            ClientSyncObjectSerializer.Register<Material>();
        }
    }
}
