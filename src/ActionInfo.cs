/// <summary>
/// Sent with "ChangePlayerAction" and "ChangeEnemyAction": what the fighter may do from now on.
/// </summary>
public class ActionInfo
{
    public bool canAttack;
    public bool canDefend;
    public bool canMove;

    public ActionInfo(bool canAttack, bool canDefend, bool canMove)
    {
        this.canAttack = canAttack;
        this.canDefend = canDefend;
        this.canMove = canMove;
    }
}
