/*
 * Holds a land's current and target state, its seeded crop and the seed it needs.
 */
using UnityEngine;

public class LevelLandData {

	public bool mb_IsSeeded;
	public eCrop mCurrentSeededCrop;

	public eLandState mCurrentLandState=eLandState.LAND_PLOWED;
	public eLandState mTargetLandState=eLandState.LAND_SEEDED;

	public bool mb_NeedToSeed;
	public eCrop mTargetSeed;
}
