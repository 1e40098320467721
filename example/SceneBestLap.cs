using UnityEngine;

public static partial class Scene
{
	static void BestLap()
	{
	}
	static void BestLapDob()
	{
	}
}
