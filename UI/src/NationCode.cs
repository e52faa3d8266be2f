/// <summary>
/// Holds the default nation code that the login, reset and register panels put in front of phone
/// numbers.
/// </summary>
public class NationCode
{
    public const string DefaultNationCode = "86";
}
