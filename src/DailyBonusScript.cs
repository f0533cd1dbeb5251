/*
 * Decides at startup whether the daily bonus is offered and keeps a consecutive-day streak in
 * PlayerPrefs. It compares today with the date saved on the previous launch, sets
 * GlobalVariables.isDailyBonusAvaliable, and then overwrites the saved date and streak, so gaps
 * are measured from the last launch rather than from the last claim.
 */
using UnityEngine;
using System;

public class DailyBonusScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        if (!PlayerPrefs.HasKey(GlobalVariables._dailyBonusStrin))
        {
            GlobalVariables.isDailyBonusAvaliable = true;
            // On a first run the streak starts at 1 and the bonus is marked unclaimed.
            PlayerPrefs.SetString(GlobalVariables._dailyBonusStrin, DateTime.Today.ToString());
            PlayerPrefs.SetInt(GlobalVariables._dailyBonusDaysCount, 1);
            PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, 0);
        }
        else
        {
            DateTime currentDate = DateTime.Today;
            DateTime oldDate = DateTime.Parse(PlayerPrefs.GetString(GlobalVariables._dailyBonusStrin));
            TimeSpan differenceDate = currentDate - oldDate;
            int daysCount = PlayerPrefs.GetInt(GlobalVariables._dailyBonusDaysCount);
            // Both dates are midnight values, so TotalDays is a whole number. Example: last launch
            // Monday, now Tuesday gives 1, and the streak goes from 3 to 4.
            if (differenceDate.TotalDays == 1)
            {
                daysCount++;
                GlobalVariables.isDailyBonusAvaliable = true;
                PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, 0);
            }
            else if (differenceDate.TotalDays <= 0)
            {
                if (PlayerPrefs.GetInt(GlobalVariables._dailyBonusClaimed) == 0)
                    GlobalVariables.isDailyBonusAvaliable = true;
                else
                    GlobalVariables.isDailyBonusAvaliable = false;
            }
            else
            {
                PlayerPrefs.SetInt(GlobalVariables._dailyBonusClaimed, 0);
                daysCount = 1;
                GlobalVariables.isDailyBonusAvaliable = true;
            }
            PlayerPrefs.SetString(GlobalVariables._dailyBonusStrin, currentDate.ToString());
            PlayerPrefs.SetInt(GlobalVariables._dailyBonusDaysCount, daysCount);
        }

    }
}
