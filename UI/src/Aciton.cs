/// <summary>
/// Declares an empty public class with no members or base type.
/// </summary>
public class Aciton {
}
