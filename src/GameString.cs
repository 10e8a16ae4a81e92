/// <summary>
/// Texts that the shop shows.
/// </summary>
public class GameString
{
    public const string STR_COIN_NOT_ENOUGH = "Not enough coins!";
    public const string STR_GET_SOME_COIN = "You got {0} coins!";
    public const string STR_GET_SKIN = "You got the {0}!";
    public const string STR_GET_SUIT = "You got the {0} suit!";
    public const string STR_SKIN_EQUIP_OK = "Equipped!";
    public const string STR_SKIN_UNLOADED = "Taken off!";
    public const string STR_SUIT_AGAIN = "You have this suit already!";

    // One name for each item number 1 to 5.
    public static readonly string[] STR_SKIN_NAMES = { "Chick", "Bunny", "Angel", "Pirate", "Dragon" };
}
