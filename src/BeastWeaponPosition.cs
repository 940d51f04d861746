/*
 * Each LateUpdate reads the sprite shown by the SpriteRenderer and takes its name suffix from the
 * first underscore. When the sprite differs from the previous frame's, it maps the three
 * prepare-attack suffixes to Up, Middle or Down, and any other suffix to None. The object named
 * Player writes PlayerCurrentAction, and every other object writes EnemyCurrentAction. While
 * BounceIsRunning these writes are skipped, but PositionDefenseHelper is still posted on each
 * sprite change.
 */
using System;
using UnityEngine;

public class BeastWeaponPosition : MonoBehaviour
{
    private const string PREPARE_ATTACK_UP = "_9";
    private const string PREPARE_ATTACK_MID = "_21";
    private const string PREPARE_ATTACK_DWN = "_10";

    private GameObject exclamationMark;
    private Sprite currentSprite;
    private Sprite previousSprite;
    private string currentSpriteNumber;

    private void LateUpdate()
    {
        currentSprite = GetComponent<SpriteRenderer>().sprite;
        // The suffix keeps the underscore: a sprite named "Beast_21" gives "_21". Sprite names
        // need an underscore, because IndexOf returns -1 without one and Substring then throws.
        currentSpriteNumber = currentSprite.name.Substring(currentSprite.name.IndexOf('_'), currentSprite.name.Length - currentSprite.name.IndexOf('_'));

        // Everything below runs only on the frame the sprite changes, so a held animation frame
        // does not post again.
        if (previousSprite == currentSprite)
        {
            return;
        }

        if (!GameManager.BounceIsRunning)
        {
            // sprites 9 to 11 are up
            if (currentSpriteNumber == PREPARE_ATTACK_UP)
            {
                if (name != "Player")
                {
                    GameManager.EnemyCurrentAction = (int)Action.Up;
                }
                else
                {
                    GameManager.PlayerCurrentAction = (int)Action.Up;
                }
            }
            // sprites 21 to 23 are mid
            else if (currentSpriteNumber == PREPARE_ATTACK_MID)
            {
                if (name != "Player")
                {
                    GameManager.EnemyCurrentAction = (int)Action.Middle;
                }
                else
                {
                    GameManager.PlayerCurrentAction = (int)Action.Middle;
                }
            }
            // sprites 10 to 12 are down
            else if (currentSpriteNumber == PREPARE_ATTACK_DWN)
            {
                if (name != "Player")
                {
                    GameManager.EnemyCurrentAction = (int)Action.Down;
                }
                else
                {
                    GameManager.PlayerCurrentAction = (int)Action.Down;
                }
            }
            else
            {
                if (name != "Player")
                {
                    GameManager.EnemyCurrentAction = (int)Action.None;
                }
                else
                {
                    GameManager.PlayerCurrentAction = (int)Action.None;
                }
            }
        }

        GameManager.Notifications.PostNotification(this, "PositionDefenseHelper");
        // Stored after posting, so the next frame with the same sprite returns early.
        previousSprite = currentSprite;
    }
}
