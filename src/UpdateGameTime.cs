/*
 * Once per second, adds 1 to the player's time. When the sky clock's date passes the last sampled
 * date within an hour, it counts a survived day and adds "survive" quest progress.
 */
using UnityEngine;
using System.Collections;

public class UpdateGameTime : MonoBehaviour 
{
    const long TIME = 1;
    System.DateTime last;
	void Start () 
	{
		StartCoroutine(UpdateTime());
	}
	
	IEnumerator UpdateTime()
	{
		while(true)
		{
            MyPlayer.instance.time += TIME;
            System.DateTime now = TOD_Sky.Instance.Cycle.DateTime;
            // last starts at the default DateTime, so on the first tick the gap far exceeds an
            // hour and no day is counted.
            if (now.Date > last.Date && now - last < System.TimeSpan.FromHours(1))
            {
                MyPlayer.instance.daysCount++;
                MyPlayer.instance.quests.AddProgress("survive");
            }
            last = now;
			yield return new WaitForSeconds(1);
		}
	}
}
