/*
 * Enums shared by gameplay scripts for game state, combatant side, hit body part and pickup prop
 * kind.
 */
using UnityEngine;

    public enum GameStateWLT {
	NONE,
	
	MENU,
	EXIT,
	PAUSE,
	GAMEPLAY,
	GAMEOVER
}

public enum RoleType
{
	None = 0,
	Play,
	Enemy

}

public enum BodyType
{
	None=0,
	Hand,
	Foot,
	Head,
	Body
}

public enum PropType
{
    None = 0,
    HP,
    ArrowRain
}
