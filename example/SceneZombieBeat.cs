using UnityEngine;

public static partial class Scene
{
	static void ZombieBeat()
	{
	}
}
