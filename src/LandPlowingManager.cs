/*
 * Drives a field through a cycle of land states (normal or grown to plowed, plowed to seeded,
 * seeded to grown) by counting tile changes reported by its child tiles. Each changed tile calls
 * getMaterialForState, which counts the change and recalculates progress. Once progress reaches
 * one, ChangeLandBase advances the whole field, restyles every child and the ground plane, and
 * asks the level manager to check for completion. Start must collect the children before
 * SetLandData runs, and Invoke delays that call by a quarter second.
 * CheckForLAndAndToolInSameState tells whether the current tool suits the field's state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LandPlowingManager : MonoBehaviour {
	[HideInInspector]
	public float mf_PercentagePlowed;
	[HideInInspector]
	public float mf_PercentageSeeded;
	[HideInInspector]
	public float mf_PercentagePlantGrown;
	[HideInInspector]
	public float mf_PercentageHarvested;

	[SerializeField] private Material t_PlowBaseMat;
	[SerializeField] private Material t_SeedBaseMat;
	[SerializeField] private Material t_NormalBaseMat;
	[SerializeField] private Material t_PlowPlaneMat;
	[SerializeField] private Material t_SeedPlaneMat;
	[SerializeField] private Material t_NormalPlaneMat;

	[SerializeField] private CropsManager f_CropsManager;
	[SerializeField] private GameObject g_Plane;


	[HideInInspector]public eLandState mTotalLandState;
	[HideInInspector]public eCrop mCropSeeded;
	eLandState mNextLandState = eLandState.LAND_PLOWED;

	int iTotalChild;
	/// <summary>
	/// Counts tile changes since the last completed stage; it is reset only when progress has
	/// reached one.
	/// </summary>
	int iChildChnaged;

	public float f_PercentageCompleted;

	private List<GameObject> _AllChilds;

	int insCount;
	//testing pupose
	[SerializeField] eLandState state;
	[SerializeField] eTOOLTYPE tool;


	// Use this for initialization
	void Start () 
	{
		// Levels 3 and 7 open on corn that is ready to harvest ("Crops are ready").
		if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE && (GlobalVariables.iCurrentLevel == 3 || GlobalVariables.iCurrentLevel == 7)) {
			mTotalLandState = eLandState.LAND_SEEDED;
			mCropSeeded = eCrop.Corn;
			f_CropsManager.mCropSeeded = eCrop.Corn;
			f_CropsManager.SetPlantScale (1);
		}
		// Runs after the level 3 and 7 setup, so the next state is derived from the seeded state.
		getAllChildOfLand ();

		Invoke ("SetLandData", 0.25f);
	}

	public void SetLandData()
	{
		ChangeAllChildToNewState (mTotalLandState);
	}

	void getAllChildOfLand()
	{
		if (_AllChilds == null) {
			_AllChilds = new List<GameObject> ();
			
		}
		int iCount = transform.childCount;
		for (int i = 0; i < iCount; i++) {
			_AllChilds.Add(transform.GetChild(i).gameObject);
		}
		iTotalChild = _AllChilds.Count;
		// Full progress needs half the children, rounded up: 9 children give 9 - (int)4.5 = 5
		// changes.
		iTotalChild = iTotalChild-(int)(iTotalChild/2f);
		setCurrentStateToChange ();
	}

	void CalculatePercentageCompleted()
	{
		if (_AllChilds == null)
			return;
		// Reaching 1 does not advance the field at once. The call that reaches 1 only reports 100,
		// and the next tile change lands here, resets the counter and advances. Outside GAME_GO,
		// progress stays at or above 1, so this branch repeats on later calls.
		if (f_PercentageCompleted >= 1) {
			iChildChnaged=0;
			if(GlobalVariables.mGameMode==eGAMEPLAY_MODE.FREESTYLE)
			{
				LevelsManager.Instance.CheckForLevelComplete();
             }
			if(GlobalVariables.mGameState!=eGAME_STATE.GAME_GO)
				return;
			ChangeLandBase ();
		}
		else
		{

			if (iTotalChild != 0) 
			{
				// For example, 3 counted changes out of 5 give 0.6, which is shown below as 60.
				f_PercentageCompleted = (float)iChildChnaged / iTotalChild;

			}
			
			if (GlobalVariables.mToolType != eTOOLTYPE.WHEAT_HARVESTER && GlobalVariables.mToolType != eTOOLTYPE.CORN_HARVESTER) {
				// Freestyle level 2 completes once 20 percent is reached, for example 1 change out
				// of 5.
				if (GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE && GlobalVariables.iCurrentLevel == 2) {
					if (f_PercentageCompleted >= 0.2f) {
						GamePlayManager.Instance.OnLevelCompleted ();
					}
				}
			

				GamePlayManager.Instance.UpdatePercentage (Mathf.RoundToInt(f_PercentageCompleted * 100f).ToString() );

			}
		}
	}

	//check the land state
	void setCurrentStateToChange()
	{
		switch (mTotalLandState) {
		case eLandState.LAND_NORMAL:
			{
				mNextLandState = eLandState.LAND_PLOWED;
			}
			break;
		case eLandState.LAND_PLOWED:
			{
				mNextLandState = eLandState.LAND_SEEDED;
			}
			break;
		case eLandState.LAND_SEEDED:
			{
				mNextLandState = eLandState.LAND_GROWN;
			}
			break;
		case eLandState.LAND_GROWN:
			{
				mNextLandState = eLandState.LAND_PLOWED;
			}
			break;
		}
	}
	
	//change the land base
	void ChangeLandBase()
	{
		// Each branch resets progress, switches the field state and restyles the tiles. The reset
		// at the end is reached only for a state that none of the branches handles.
		if (mTotalLandState == eLandState.LAND_NORMAL ||mTotalLandState == eLandState.LAND_GROWN) {
			if (f_PercentageCompleted >= 1) {
				f_PercentageCompleted = 0;
				mTotalLandState = eLandState.LAND_PLOWED;
				ChangeAllChildToNewState (eLandState.LAND_PLOWED);

				insCount =4;
				setCurrentStateToChange ();
				return;
			}
		}
		else if (mTotalLandState == eLandState.LAND_PLOWED) {
			if (f_PercentageCompleted >= 1) {
				f_PercentageCompleted = 0;

				mTotalLandState = eLandState.LAND_SEEDED;
				// The crop is the seed selected when seeding completes, and the crops manager gets
				// the seeding time in local time.
				mCropSeeded = GamePlayManager.Instance.mSelectedSeed;
				f_CropsManager.mTimeLandSeeded = DateTime.Now;
				f_CropsManager.mCropSeeded = mCropSeeded;
				if(mCropSeeded == eCrop.Corn)
				{
					f_CropsManager._IsCorn = true;
				}
				else
				{
					f_CropsManager._IsCorn = false;
				}

				ChangeAllChildToNewState (eLandState.LAND_SEEDED);
				setCurrentStateToChange ();
				insCount = 5;
				return;
			}
		}
		else if (mTotalLandState == eLandState.LAND_SEEDED) {
			if (f_PercentageCompleted >= 1) {
				f_PercentageCompleted = 0;
				mTotalLandState = eLandState.LAND_GROWN;
				ChangeAllChildToNewState (eLandState.LAND_GROWN);
				setCurrentStateToChange ();
				return;
			}
		}
		f_PercentageCompleted = 0;

	}

	void ChangeAllChildToNewState(eLandState mstate)
	{	
		// Passing false keeps this whole-field lookup from counting as a tile change.
		Material _LandBaseMat = getMaterialForState(mstate, false);
		
		for (int k=0;k< _AllChilds.Count;k++) {
			GameObject child = _AllChilds[k];
			// Every child must carry a FarmLandScript and a Renderer. Each child gets the new
			// state and material, has its renderer turned off and takes the current crop as its
			// harvested seed.
			child.GetComponent<FarmLandScript>().setTilesNewValue(mstate,_LandBaseMat);
			child.GetComponent<Renderer>().enabled = false;
			child.GetComponent<FarmLandScript>().mHarvestedSeed = mCropSeeded;
		}

		SetLandMaterial (mstate);

		if(GlobalVariables.mGameMode == eGAMEPLAY_MODE.FREESTYLE)
		{
			//time to update level
			LevelsManager.Instance.CheckForLevelComplete();
		}
	}

	//Decide and set the land plane
	void SetLandMaterial(eLandState mstate)
	{
		// A state outside the four handled ones leaves the plane's material null.
		Material _mat =null;
		switch (mstate) {
		case eLandState.LAND_NORMAL:
		case eLandState.LAND_GROWN:
			{
				_mat = t_NormalPlaneMat;
			}
			break;
		case eLandState.LAND_PLOWED:
			{
				_mat = t_PlowPlaneMat;
			}
			break;
		case eLandState.LAND_SEEDED:
			{
				_mat = t_SeedPlaneMat;
			}
			break;
		}
		g_Plane.GetComponent<Renderer> ().material = _mat;
	}

	public Material getMaterialForState(eLandState landState, bool isTileChanged = true)
	{
		Material _LandBaseMat = null;
		switch (landState) 
		{
		// Normal and grown land share the normal material; plowed and seeded land each have their
		// own.
		case eLandState.LAND_NORMAL:
		case eLandState.LAND_GROWN:
		{
			_LandBaseMat  = t_NormalBaseMat;
		}
			break;
		case eLandState.LAND_PLOWED:
		{
			_LandBaseMat  = t_PlowBaseMat;
		}
			break;
		case eLandState.LAND_SEEDED:
		{
			_LandBaseMat  = t_SeedBaseMat;
		}
			break;
		}
		// A tile's lookup counts as one more changed tile and may recalculate progress, so
		// calling this has side effects; the whole land's lookup does not count.
		if (!isTileChanged)
			return _LandBaseMat;
		iChildChnaged++;
		if (GlobalVariables.mToolType != eTOOLTYPE.WHEAT_HARVESTER && GlobalVariables.mToolType != eTOOLTYPE.CORN_HARVESTER) 
		{
			CalculatePercentageCompleted ();
		}
		return _LandBaseMat;
	}

	public bool CheckForLAndAndToolInSameState()
	{
		state = mTotalLandState;
		tool = GlobalVariables.mToolType;
		bool bCanStartWorking=false;
		// Plowers suit normal or grown land, seeders suit plowed land, and both harvesters suit
		// seeded land; any other tool gets false.
		switch (GlobalVariables.mToolType) 
		{
		case eTOOLTYPE.PLOWER:
		case eTOOLTYPE.GESTIMPAL_PLOWER:
			{
				if(mTotalLandState ==eLandState.LAND_GROWN || mTotalLandState ==eLandState.LAND_NORMAL)
				{
					bCanStartWorking = true;
				}
			}
			break;
		case eTOOLTYPE.SEEDER_WHEAT:
		case eTOOLTYPE.SEEDER_CORN:
			{
				if(mTotalLandState ==eLandState.LAND_PLOWED)
				{
					bCanStartWorking = true;
				}
			}
			break;
		case eTOOLTYPE.CORN_HARVESTER:
			{
				if(mTotalLandState ==eLandState.LAND_SEEDED)
				{
					bCanStartWorking = true;
				}
			}
			break;
		case eTOOLTYPE.WHEAT_HARVESTER:
			{
				if(mTotalLandState ==eLandState.LAND_SEEDED)
				{
					bCanStartWorking = true;
				}
			}
			break;
		}
		return bCanStartWorking;

	}
}
