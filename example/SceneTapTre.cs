using UnityEngine;

public static partial class Scene
{
	static void Taptre()
	{
	}
	static void Taptrebis()
	{
	}
}
