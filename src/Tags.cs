/*
 * Holds the game's tag names as string constants so that each name is spelled in one place. The
 * class has no fields or methods beyond these constants and keeps no state.
 */
using UnityEngine;

public class Tags
{
	/// <summary>
	/// Each value must match its tag name exactly, including case and underscores, or a string
	/// comparison against it will fail.
	/// </summary>
	public const string button = "Button";

	public const string controls = "Controls";
	
	public const string picaVoxelVolume = "PicaVoxelVolume";

	public const string collectable = "Collectable";

	public const string particlesExplosion = "Particles_Explosion";

	public const string powerupSpeed = "PowerupSpeed";

	public const string powerupClock = "PowerupClock";

	public const string powerupFreeze = "PowerupFreeze";

	public const string powerupBigFlail = "PowerupBigFlail";

	public const string powerupLaser = "PowerupLaser";

	public const string powerupWhirlwind = "PowerupWhirlwind";

	/// <summary>
	/// These three cash tags differ only in their numeric suffix.
	/// </summary>
	public const string cash_50 = "Cash_50";

	public const string cash_150 = "Cash_150";

	public const string cash_250 = "Cash_250";

	/// <summary>
	/// Every building tag shares the "Building_" prefix.
	/// </summary>
	public const string building_signSmall = "Building_SignSmall";
	
	public const string building_sign = "Building_Sign";
	
	public const string building_medium = "Building_Medium";
	
	public const string building_large = "Building_Large";
	
	public const string building_huge = "Building_Huge";

	public const string building_factory = "Building_Factory";

	public const string building_factoryContainer = "Building_FactoryContainer";

	public const string building_factoryPipe = "Building_FactoryPipe";

	public const string building_parkBench = "Building_ParkBench";

	public const string building_streetlamp = "Building_Streetlamp";

	public const string building_tree = "Building_Tree";

	public const string building_waterpost = "Building_Waterpost";
}
