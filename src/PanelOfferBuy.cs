/*
 * Shows a time-limited purchase offer with its localized price and a live countdown.
 * MyGameManager.offerTime holds the offer's end time in seconds, and 0 means it has never been
 * shown. Enabling the panel starts a new 72-hour window when none is running. A balance update
 * stores the current time and hides the panel.
 */
using System;
using BelnoFen.Utility;
using UnityEngine;
using UnityEngine.UI;

public class PanelOfferBuy:MonoBehaviour
{
	/// <summary>
	/// 259200 seconds is 72 hours.
	/// </summary>
	private const long OFFER_LENGTH=259200;
	private const string OFFER_ITEM_NAME="offer1";
	public Text textTime=null;
	public Text textCost=null;
	private DateTime dataEnd;
	
	private void OnDisable()
	{
		Events.instance.RemoveListener<EventUpdateBalance>(UpdateBalanceListener);
	}
	private void UpdateBalanceListener(EventUpdateBalance arg)
	{
		// Storing the current time means the end is already reached, so the next OnEnable starts a
		// fresh window and FirstShow no longer opens the panel.
		MyGameManager.offerTime=MyUtils.getTimeSec();
		Hide();
	}
	private void OnEnable()
	{
		string cost=MApplication.instance.iap.GetLocalizedPriceString(OFFER_ITEM_NAME);

		// With no price string, the offer is not shown at all.
		if (cost==string.Empty)
		{
			Hide();
			return;
		}

		long timeNow=MyUtils.getTimeSec();
		long timeEnd=MyGameManager.offerTime;

		if (timeEnd==0 || timeNow>=timeEnd)
		{
			MyGameManager.offerTime=timeEnd=timeNow+OFFER_LENGTH;
		}

		textCost.text=cost;
		// Remaining seconds become a local DateTime so Update can count down by the clock; 3600
		// seconds left gives an end one hour from now.
		dataEnd=DateTime.Now.AddSeconds(timeEnd-timeNow);
		Events.instance.AddListener<EventUpdateBalance>(UpdateBalanceListener);
	}
	private void Update()
	{
		TimeSpan span=dataEnd-DateTime.Now;
		// Fields are not zero-padded, so 26 hours, 5 minutes and 3 seconds show as "26:5:3".
		textTime.text=string.Format("{0}:{1}:{2}",(int)span.TotalHours,span.Minutes,span.Seconds);

		if (span.Seconds<0)
		{
			long timeEnd;
			var timeNow=MyUtils.getTimeSec();

			MyGameManager.offerTime=timeEnd=timeNow+OFFER_LENGTH;

			dataEnd=DateTime.Now.AddSeconds(timeEnd-timeNow);
		}
	}
	public void BtnBuy()
	{
		MApplication.instance.iap.Buy(OFFER_ITEM_NAME);
	}
	public virtual void Hide()
	{
		gameObject.SetActive(false);
	}
	public virtual void Show()
	{
		gameObject.SetActive(true);
	}
	public void FirstShow()
	{
		if (MyGameManager.offerTime==0)
		{
			Show();
		}
	}
}
