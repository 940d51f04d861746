using UnityEngine;

/// <summary>
/// Sent with the "Hit...By..." notifications: the attacker's power, the reach within which the hit
/// counts, where the attacker stands, whether the blow pushes the victim back (a GIANT's), and the
/// attacker's name (online, so a fighter ignores its own hits).
/// </summary>
public class AtkInfo
{
    public int atkPower;
    public float distValidForAttack;
    public Vector3 attackerPosition;
    public bool slidesBack;
    public string objName;

    public AtkInfo(int atkPower, float distValidForAttack, Vector3 attackerPosition)
    {
        this.atkPower = atkPower;
        this.distValidForAttack = distValidForAttack;
        this.attackerPosition = attackerPosition;
    }

    public AtkInfo(int atkPower, float distValidForAttack, Vector3 attackerPosition, bool slidesBack)
        : this(atkPower, distValidForAttack, attackerPosition)
    {
        this.slidesBack = slidesBack;
    }

    public AtkInfo(int atkPower, float distValidForAttack, Vector3 attackerPosition, string objName)
        : this(atkPower, distValidForAttack, attackerPosition)
    {
        this.objName = objName;
    }
}
