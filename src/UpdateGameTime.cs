using UnityEngine;
using System.Collections;

public class UpdateGameTime : MonoBehaviour 
{
    const long TIME = 1;
	void Start () 
	{
		StartCoroutine(UpdateTime());
	}
	
	IEnumerator UpdateTime()
	{
		while(true)
		{
            MyPlayer.instance.time += TIME;
			yield return new WaitForSeconds(1);
		}
	}
}
