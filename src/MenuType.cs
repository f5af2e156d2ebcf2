/*
 * Items of the menus; Start is first, so unset MenuType fields read as Start.
 */
using UnityEngine;

public enum MenuType
{
	Start,
	Load,
	Score,
	Resume,
	Quit,
	Extra,
}
