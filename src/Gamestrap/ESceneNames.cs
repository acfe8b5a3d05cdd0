/*
 * Named scenes numbered from 0, so Levels is 1 and Gameplay 2.
 */
namespace Gamestrap
{
	public enum ESceneNames
	{
		MainMenu = 0,
		Levels,
		Gameplay
	}
}
