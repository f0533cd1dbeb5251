/*
 * At start, compares today's date with a date stored in PlayerPrefs to keep a count of consecutive
 * days of play.
 */
using UnityEngine;
using System;

public class DailyBonusHandler : MonoBehaviour {

    int continuousDayCount = 0;

	// Use this for initialization
	void Start () {
        CheckForPreviousAndCurrentPlayerEntry();
	}

     bool CheckForPreviousAndCurrentPlayerEntry()
    {
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("PreviousTimePlayerEnterIntoGame")))
        {
            continuousDayCount = 1;
        }
        else
        {
            DateTime _previousDate = DateTime.Parse(PlayerPrefs.GetString("PreviousTimePlayerEnterIntoGame"));
            DateTime _currentDate = DateTime.Today;  
            TimeSpan _diff =  _currentDate - _previousDate;

            // DateTime.Today is midnight, so a stored date with a time part gives fractional days:
            // exactly 1 extends the run, over 1 restarts it at 1, and anything less, such as 0.5,
            // returns false with the count unchanged.
            double _daysPassed = _diff.TotalDays;
            if(_daysPassed > 1)
            {
                continuousDayCount = 1;
            }
            else if(_daysPassed == 1)
            {
                continuousDayCount++;
            }
            else
            {
                return false;
            }
        }

        return true;
     }	
}
