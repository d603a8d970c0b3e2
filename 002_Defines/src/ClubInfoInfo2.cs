/*
 * Fills a club info panel from a team record and shared buff state. MoveIn only forwards to
 * SetUniform, which enables the uniform and squad buttons, loads the home and away uniform images,
 * shows the matching item name and the squad count, then draws an icon, a day count and an arc for
 * each of the two buffs. Code that reaches the panel through the static reference must check for
 * null, because it is empty before Start has run and after DeDestroy.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// Panel for the team's uniform, squad size and attack/defence buff timers. The static _this is set
/// in Start and cleared by DeDestroy.
/// </summary>
public class ClubInfoInfo2 : MonoBehaviour
{
    public static ClubInfoInfo2 _this;
    
    public T3BaseButton     _btnUniform;
    public T3DynamicFont    _dfontUniformName;
    public exSprite         _sprUniformHome;
    public exSprite         _sprUniformAway;	
	public T3DynamicFont    _dfontUniformItemName;

    public T3BaseButton     _btnPlayer;
    public T3DynamicFont    _dfontPlayerTitle;
    public T3DynamicFont    _dfontPlayerName;
    public T3DynamicFont    _dfontPlayerCount;

    public exSprite         _sprBuffFP;                                 //공격 버프
    public T3CircleMesh     _circleLeftDayFP;
    public T3DynamicFont    _dfontLeftDayFP;
    
    public exSprite         _sprBuffDP;                                 //수비 버프
    public T3CircleMesh     _circleLeftDayDP;
    public T3DynamicFont    _dfontLeftDayDP;


    public static void DeDestroy() 
    {
        _this = null;        
    }

    void Awake()
    {
        //선수단
        AMiscGame.SetGameText( _dfontPlayerTitle, 546 ); // "선수단"
    }
    void Start()
    {
        _this = this;                    
    }
    #region Uniform Info
    public void SetUniform(Defines.STTeamInfo stTeamInfo)
    {
        _btnUniform.SetCollide(true);
        //유니폼
        AMisc.SetTextDynamic(_dfontUniformName, StringData.GetStringFromGameText( T3Lua.GetString("SCLUBINFO_INFO2",1)) ); // "유니폼"
        
        // The indexer throws if the team's uniform id has no entry, so iUniform must be a key of
        // dicUniformInfo before SetUniform is called.
        Defines.STUniformInfo stUniformInfo = SharedData.dicUniformInfo[stTeamInfo.iUniform];
        if( stUniformInfo != null )
        {
            // Both images are requested by a name built from the uniform info, e.g. a home id of
            // 12 asks for "uni12", with the same "uniform" argument.
            AMisc.SetImageByWeb( _sprUniformHome.gameObject, string.Format("uni{0}",stUniformInfo.iUniformHP), "uniform" );
            AMisc.SetImageByWeb( _sprUniformAway.gameObject, string.Format("uni{0}",stUniformInfo.iUniformAP), "uniform" );
        }
		
		//emblem		
		var stItem = SharedData.listItems.Find(element=>(element._iItemParam1 == stTeamInfo.iUniform));
		// The item list is searched for the first item whose first parameter equals the uniform
		// id; with no match the label is cleared so a name from an earlier call does not remain.
		if (null != stItem)
		{
            AMisc.SetTextDynamic(_dfontUniformItemName,stItem._strItemName);		
		}
		else
		{			
            AMisc.SetTextDynamic(_dfontUniformItemName,string.Empty);		
		}
		
        //선수단
        _btnPlayer.SetCollide(true);
        AMisc.SetTextDynamic(_dfontPlayerName, StringData.GetStringFromGameText( T3Lua.GetString("SCLUBINFO_INFO2",2)) ); // "선수단"
        // Current count in white over the maximum in grey, e.g. 23 players with a maximum of 30
        // shows "23/30".
        AMisc.SetTextDynamic(_dfontPlayerCount, string.Format("<c:ffffffff>{0}</c>/<c:888888ff>{1}</c>", stTeamInfo.listPlayer.Count, stTeamInfo.iMaxPlayerCount));

		//buff FP
		if (0 != SharedData.iBuffFP)
		{
			// A non-zero id means an attack buff is active, and its icon name is built from that
			// id.
			AMisc.SetImageByWeb(_sprBuffFP.gameObject,string.Format("item{0}c", SharedData.iBuffFP),"item");

			var iLeftDayFP = SharedData.iBuffFPLeftDay;
			var iMaxDayFP = SharedData.iBuffFPLeftDayMax;
            AMisc.SetTextDynamic(_dfontLeftDayFP, iLeftDayFP.ToString(), Color.yellow );
            // The arc is the share of days left, e.g. 3 of 7 days gives (360/7)*3 ≈ 154.3 degrees;
            // both day values are read from shared data on every call.
            var fCirAngleFP = (360f / iMaxDayFP) * iLeftDayFP;
            _circleLeftDayFP.Create(18, 22, 0f);
            _circleLeftDayFP.SetColor(Color.yellow);
            _circleLeftDayFP.SetAngle(fCirAngleFP);
		}
		else
		{
			// Without a buff the icon gets the shared transparent texture and the arc is rebuilt
			// at angle 0, so a value from an earlier call does not stay visible.
			AMisc.SetImage(_sprBuffFP,AMiscGame._texTrans,false);

            AMisc.SetTextDynamic(_dfontLeftDayFP, "0", Color.yellow );
            _circleLeftDayFP.Create(18, 22, 0f);
            _circleLeftDayFP.SetColor(Color.yellow);
            _circleLeftDayFP.SetAngle(0f);
        }

		//buf DP
		if (0 != SharedData.iBuffDP)
		{		
			// Same steps as the attack buff above, driven by the defence buff fields of
			// SharedData.
			AMisc.SetImageByWeb(_sprBuffDP.gameObject,string.Format("item{0}c", SharedData.iBuffDP),"item");

			var iLeftDayDP = SharedData.iBuffDPLeftDay;
			var iMaxDayDP = SharedData.iBuffDPLeftDayMax;
            AMisc.SetTextDynamic(_dfontLeftDayDP, iLeftDayDP.ToString(), Color.yellow );
            var fCirAngleDP = (360f / iMaxDayDP) * iLeftDayDP;
            _circleLeftDayDP.Create(18, 22, 0f);
            _circleLeftDayDP.SetColor(Color.yellow);
            _circleLeftDayDP.SetAngle(fCirAngleDP);
		}
		else
		{			
			AMisc.SetImage(_sprBuffDP,AMiscGame._texTrans,false);

            AMisc.SetTextDynamic(_dfontLeftDayDP, "0", Color.yellow );
            _circleLeftDayDP.Create(18, 22, 0f);
            _circleLeftDayDP.SetColor(Color.yellow);
            _circleLeftDayDP.SetAngle(0f);
		}
    }
    #endregion
    /// <summary>
    /// WindowMoveIn
    /// </summary>    
    public void MoveIn(Defines.STTeamInfo stTeamInfo)
    {
        // 유니폼/선수단
        SetUniform(stTeamInfo);
    }
}
