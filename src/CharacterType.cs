/// <summary>
/// Which kind of character a Selection_Script picks.
/// </summary>
public enum CharacterType
{
    Bike,
    Biker
}
