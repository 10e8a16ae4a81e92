/// <summary>
/// One platform of a level: its type, and for SPACE, FENCE and PROPS the skill type it carries.
/// </summary>
public class NFNDPlatform
{
    public string platformType;
    public string skillType;
}
