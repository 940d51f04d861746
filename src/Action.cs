/// <summary>
/// The zone a fighter's weapon is at, as stored in GameManager.PlayerCurrentAction and
/// EnemyCurrentAction.
/// </summary>
public enum Action
{
    None,
    Up,
    Middle,
    Down
}
