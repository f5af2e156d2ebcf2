/*
 * Adds nothing to EnemyMainBase, so it faces the player and fires on its timer.
 */
using UnityEngine;

public class EnemyBMain : EnemyMainBase
{

}
