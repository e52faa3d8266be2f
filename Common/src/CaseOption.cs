/*
 * Two letter-case choices; Lower is 0, so it is the default value.
 */
namespace Common
{
    public enum CaseOption
    {
        Lower,
        Upper,
    }
}
