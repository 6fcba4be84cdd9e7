/// <summary>
/// An enemy that stays in place; hits count as for any enemy.
/// </summary>
public class standingEnemyScript : EnemyScript {
}
