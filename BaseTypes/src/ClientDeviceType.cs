/*
 * Defines the coarse client device categories, with zero meaning undefined.
 */
namespace BaseTypes
{
    public enum ClientDeviceType
    {
        Undefined = 0,
        Desktop,
        Mobile,
    }
}
