/*
 * Grants 400 Money at most once per requiredTime seconds, keeping the time of the last grant in
 * PlayerPrefs as a seconds value from ConvertDateTimeToSeconds.
 */
using UnityEngine;

public class dailyMoney : MonoBehaviour {

    public int requiredTime;
	// Use this for initialization
	void Start ()
    {
        
	}

    public void GiveMoney()
    {
        // A missing key reads back as empty, so the first call ever grants at once and starts the
        // timer.
        if (PlayerPrefs.GetString("lastPrize") != string.Empty)
        {
            Debug.Log(">   "+PlayerPrefs.GetString("lastPrize"));

            double lastTime = double.Parse(PlayerPrefs.GetString("lastPrize"));

            if (ConvertDateTimeToSeconds(System.DateTime.Now) - lastTime >= requiredTime)
            {
                PlayerPrefs.SetString("lastPrize", string.Empty + ConvertDateTimeToSeconds(System.DateTime.Now));
                PlayerPrefs.SetFloat("Money", PlayerPrefs.GetFloat("Money") + 400);
            }
        }
        else
        {
            Debug.Log(">>   " + PlayerPrefs.GetString("lastPrize"));
            PlayerPrefs.SetFloat("Money", PlayerPrefs.GetFloat("Money") + 400);

            PlayerPrefs.SetString("lastPrize", string.Empty + ConvertDateTimeToSeconds(System.DateTime.Now));

        }
    }


    /// <summary>
    /// Counts every year as 365 days and adds the day of year, so results only mean something as
    /// differences: 23:00 on day 5 and 01:00 on day 6 differ by 7200, and day 365 to day 1 of the
    /// next year adds 31536000 minus 364 times 86400, which is 86400.
    /// </summary>
    public double ConvertDateTimeToSeconds(System.DateTime dateTimeToConvert)
    {
        var secondsInMinute = 60;
        var secondsInHour = 60 * secondsInMinute;
        var secondsInADay = 24 * secondsInHour;
        double secondsInAYear = 365 * secondsInADay;

        double totalSeconds =
            dateTimeToConvert.Year * secondsInAYear
            + dateTimeToConvert.DayOfYear * secondsInADay
            + dateTimeToConvert.Hour * secondsInHour
            + dateTimeToConvert.Minute * secondsInMinute
            + dateTimeToConvert.Second;


        return totalSeconds;

    }
}
