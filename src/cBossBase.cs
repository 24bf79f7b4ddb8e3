/// <summary>
/// A boss: an enemy that cMainController spawns at the centre of the field.
/// </summary>
public class cBossBase : cEnemyBase
{
}
