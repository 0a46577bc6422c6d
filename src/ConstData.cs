// Physics layer numbers of the player, the pets and the tutorial shields.
public static class ConstData
{
    public const int PlayerLayer = 8;
    public const int PetLayer = 9;
    public const int ShieldLayer = 10;
}
