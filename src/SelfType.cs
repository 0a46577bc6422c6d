/// <summary>
/// Who owns an attack: the hero, the pet or an enemy.
/// </summary>
public enum SelfType
{
    Player,
    Pet,
    Enemy
}
