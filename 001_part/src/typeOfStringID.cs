/// <summary>
/// Kinds of string ID; none is zero and the default.
/// </summary>
public enum typeOfStringID
{
    none,
    normal,
    questdescription
}
