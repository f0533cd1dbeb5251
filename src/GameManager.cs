/*
 * At start, registers itself as the shared instance and sets the game state to GAME_GO. After
 * that, it toggles the reverse-gear flag whenever a left click lands on the gear texture.
 */
using System;
using System.Linq;

using UnityEngine;

public class GameManager : MonoBehaviour {

    public GUITexture _gear;
    public static GameManager Instance;

    public bool mb_IsReverse = false;

	// Use this for initialization
	void Start () {
        Instance = this;
        GlobalVariables.mGameState = eGAME_STATE.GAME_GO;
    }
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetMouseButtonDown(0))
        {
            // GetScreenRect is in screen pixels, the same space as Input.mousePosition.
            if(_gear.GetScreenRect().Contains(Input.mousePosition))
            {
                OnChangeGearClick();
            }
        }
	}

    private void OnChangeGearClick()
    {
        if(mb_IsReverse)
        {            
            mb_IsReverse = false;
        }
        else
        {
            mb_IsReverse = true;
        }
    }
}
