using UnityEngine;

/// <summary>
/// Resources paths of the platforms and the pooled effects.
/// </summary>
public class ConstantVar {

	// GameController switches this to the new platform set when ABTest asks for it.
	public static string ResourcePath_Platform = "Platforms/_17Platform_Piano/";

	public const string ResourcePath_Particle_PlatformEffect = "PoolManager/Particle/PlatformEffect";
	public const string ResourcePath_Particle_GoalEffect = "PoolManager/Particle/GoalEffect";
	public const string ResourcePath_Particle_ShockEffect = "PoolManager/Particle/ShockEffect";

	// One drop effect per level look; ColorController picks the index as (level - 1) % 5.
	public static readonly string[] ResourcePath_Particle_DropEffectArr = {
		"PoolManager/Particle/DropEffect01",
		"PoolManager/Particle/DropEffect02",
		"PoolManager/Particle/DropEffect03",
		"PoolManager/Particle/DropEffect04",
		"PoolManager/Particle/DropEffect05",
	};
}
