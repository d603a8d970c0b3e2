/*
 * Scene controller for the trade screen that switches between the trade list page and the InTrade
 * page. Awake publishes the instance through the static _this, and DeDestroy clears it. Touch tags
 * slide the two pages sideways and raise or lower the main menu status bar. SetPriceList and
 * SetMProbability append rows to public lists for other code to read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Defines;

public class STrade : GameScene
{
	public struct TradePrice
	{
		public int		Potential;
		public int		Fund;
		public int		DPoint;
	}

	public struct TradeMProbability
	{
		public int		Materialtype;
		public int		Attribute;
		public int		Probability;
	}

	public static STrade _this;
	public InTrade _stInTrade = null;
	public TradeList _stTradeList = null;
	public List<TradePrice> _listPrice = new List<TradePrice>();
	public List<TradeMProbability> _listMProbability = new List<TradeMProbability>();


	/// <summary>
	/// True while the InTrade page is shown. It only becomes true in the tag 5920 branch, which
	/// also creates _stInTrade when it is missing, so the 8000 branch can use _stInTrade.
	/// </summary>
	public bool PageState = false;

	public static void DeDestroy()
	{
		_this = null;
	}
	public override void Start()
	{
		base.Start();
		SMainMenu._this._scrStatusBar.Down();

	}

	public override void Awake()
	{
		base.Awake ();
		_this = this;
	}


	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch( button.iTag )
		{
		// The first open instantiates the InTrade prefab while a progress indicator is shown.
		// Later opens reactivate the existing object and attach it to this scene again. In both
		// cases the list then slides to x -1300 and InTrade to x 0.
		case 5920:
			PageState = true;

			if(null == _stInTrade)
			{
				AMisc.Progress(true,true, -1);
				_stInTrade = InTrade.InstantiatePrefab(gameObject);
			}

			else
			{
				this._stInTrade.gameObject.SetActive(true);
				_stInTrade.SetSubScene (this.gameObject);
			}

			this._stTradeList.gameObject.transform.localPosition = new Vector3(-1300,_stTradeList.gameObject.transform.position.y, _stTradeList.gameObject.transform.position.z);
			this._stInTrade.gameObject.transform.localPosition = new Vector3(0,_stInTrade.gameObject.transform.position.y, _stInTrade.gameObject.transform.position.z);

			SMainMenu._this._scrStatusBar.Up();

			break;
		case 8000:
			// Does nothing unless InTrade is shown. Otherwise it stops any iTween on this object,
			// resets its x to 0 and swaps the pages back, moving the list to x 0 and InTrade to x
			// 1500.
			if (PageState)
			{
				this.PageState = false;
				iTween.Stop (gameObject);
				this.gameObject.transform.position = new Vector3(0,this.gameObject.transform.position.y, this.gameObject.transform.position.z);

				this._stTradeList.gameObject.transform.localPosition = new Vector3(0,_stTradeList.gameObject.transform.position.y, _stTradeList.gameObject.transform.position.z);
				this._stInTrade.gameObject.transform.localPosition = new Vector3(1500,_stInTrade.gameObject.transform.position.y, _stInTrade.gameObject.transform.position.z);
				SMainMenu._this._scrStatusBar.Down();
			}
			break;
		}
	}

	/// <summary>
	/// Appends one row per call. Rows accumulate, because no code in this class removes them.
	/// </summary>
	public void SetPriceList(int Potential,int Fund,int DPoint)
	{
		TradePrice tprice = new TradePrice();

		tprice.Potential = Potential;
		tprice.Fund = Fund ;
		tprice.DPoint = DPoint;

		_listPrice.Add (tprice);
	}

	/// <summary>
	/// Appends one row per call, holding the given material type, attribute and probability.
	/// </summary>
	public void SetMProbability(int Materialtype,int Attribut,int Probability)
	{
		TradeMProbability tpro = new TradeMProbability();
		tpro.Materialtype = Materialtype;
		tpro.Attribute = Attribut;
		tpro.Probability = Probability;
		_listMProbability.Add (tpro);
	}
}
