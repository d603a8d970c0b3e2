/*
 * Shows, for each of three lineups, a strength figure with two arc meters and six per-category
 * values with a hexagon graph. Start sets each lineup's name and strength caption once; MoveIn
 * then, for every lineup that has a CStrength entry, reads that lineup's team color bonus and
 * passes it with the player list to SetStrength and SetHexagon. _listStength is indexed by the
 * lineup's byte value, so list position n belongs to the lineup whose value is n, and missing
 * trailing entries only skip those lineups.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ClubInfoInfo3 : MonoBehaviour
{
    [System.Serializable()]
    public class CStrength
    {
        public T3CircleMesh _Circle;
        public T3CircleMesh _CirclePlus;
        public T3DynamicFont _dfontStrength;
        public T3DynamicFont _dfontStengthPlus;

        public HexGraph _HexGraph;
        public T3DynamicFont _dfontOFF;
        public T3DynamicFont _dfontTEC;
        public T3DynamicFont _dfontGK;
        public T3DynamicFont _dfontDEF;
        public T3DynamicFont _dfontMEN;
        public T3DynamicFont _dfontPHY;

        public T3DynamicFont _dfontLineUpName;
        public T3DynamicFont _dfontStrengthFont;
    }
    
    public List<CStrength> _listStength;

    void Start() 
    {
        for (Defines.E_LINEUP eLineUp = Defines.E_LINEUP.FIRST; (byte)eLineUp < 3; ++eLineUp)
        {
            if (_listStength.Count <= (byte)eLineUp)
                continue;

            var stStrength = _listStength[(byte)eLineUp];
                        
            int iGameTextKey = 0;
            // THIRD has no color of its own in the switch below, so its caption keeps this yellow.
            Color colorName = Color.yellow;

            #region CreateFonts
            switch (eLineUp)
            {
            case Defines.E_LINEUP.FIRST: 
                iGameTextKey = 213; //"1조"
                colorName = Color.yellow;
                break;
            case Defines.E_LINEUP.SECOND: 
                iGameTextKey = 214; //"2조"
                colorName = Color.cyan;
                break;
            case Defines.E_LINEUP.THIRD: 
                iGameTextKey = 215; //"3조"
                break;
            }

            AMiscGame.SetGameText( stStrength._dfontLineUpName, iGameTextKey ); // "1조"
            // The strength caption comes from game text 484, tinted with the lineup color chosen
            // above.
            AMiscGame.SetGameText(stStrength._dfontStrengthFont,484, colorName);
            #endregion
        }
        
    }


    /// <summary>
    /// WindowMoveIn
    /// </summary>
    public void MoveIn(Defines.STTeamInfo stTeamInfo)
    {
        for (Defines.E_LINEUP eLineUp = Defines.E_LINEUP.FIRST; (byte)eLineUp < 3; ++eLineUp)
        {
            if (_listStength.Count <= (byte)eLineUp)
                continue;

            // The color bonus is taken from the shared team record, while the players come from
            // the stTeamInfo argument.
            Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicTeamColor = AMiscGame.GetTeamColorEffect (SharedData.stTeamInfo.GetTeamColor(eLineUp));
            #region Set Stengths
            SetStrength(eLineUp, stTeamInfo.listPlayer , dicTeamColor);
            #endregion
            #region Set Hexagons
            SetHexagon(eLineUp, stTeamInfo.listPlayer, dicTeamColor);
            #endregion
        }
    }

    /// <summary>
    /// 로스터
    /// </summary>
    /// <param name="eLineUp"></param>
    public void SetStrength(Defines.E_LINEUP eLineUp, List<Defines.STPlayer> listPlayer, Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicTeamColor)
    {
        Texture2D texImgGreen = null;
        Texture2D texImgRed = null;

        if (_listStength.Count <= (byte)eLineUp)
            return;

        float fPower = AMiscGame.GetFormationStrength(eLineUp, listPlayer);
        var stStrength = _listStength[(byte)eLineUp];

        if (eLineUp == 0)
            texImgGreen = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_l");
        else
            if (eLineUp == Defines.E_LINEUP.SECOND)
                texImgGreen = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_f");
            else
                texImgGreen = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_f");

        #region Set Stength
        AMisc.SetTextDynamic(stStrength._dfontStrength, fPower.ToString(), new Color(1.0f, 1.0f, 1.0f));
        // The arc is power over the shared maximum, e.g. power 60 with a maximum of 120 gives 180
        // degrees; the same angle then rotates the ring.
        float fAngle = 360 * ( fPower / SharedData.fStrengthMax );
        stStrength._Circle.SetImage(texImgGreen);
        stStrength._Circle.Create(36,57, 360.0f);
        stStrength._Circle.SetAngle(fAngle);
        // Resetting the local rotation first makes the Rotate below set the angle instead of
        // adding to the one from the previous call.
        stStrength._Circle.gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        stStrength._Circle.gameObject.transform.Rotate(0.0f, 0.0f, fAngle);
        #endregion

        #region Set StengthPlus
        float fPowerPlus = AMiscGame.GetStrengthPlus(dicTeamColor);
        if (null == texImgRed)
            texImgRed = (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_p");
        // The bonus text is truncated to an integer, e.g. 7.8 shows "+7", while the arc below uses
        // the unrounded value.
        AMisc.SetTextDynamic(stStrength._dfontStengthPlus, string.Format("+{0}", (int)fPowerPlus), new Color(1.0f, 0.0f, 0.0f));
        // The bonus arc covers base plus bonus, so power 60 with bonus 12 and a maximum of 120
        // reaches 216 degrees.
        float fAnglePlus = 360 * ((fPower + fPowerPlus) / SharedData.fStrengthMax);
        stStrength._CirclePlus.SetImage(texImgRed);
        stStrength._CirclePlus.Create(36, 57, 360.0f);
        stStrength._CirclePlus.SetAngle(fAnglePlus);
        stStrength._CirclePlus.gameObject.transform.Rotate(0.0f, 0.0f, fAnglePlus);
        #endregion
    }

    /// <summary>
    /// Builds one category label: a color tag for the lineup, the category name from game text
    /// iKey, then the base value and, in red, the bonus plus team color. E.g. base 50, bonus 3 and
    /// color 2 on FIRST gives "&lt;c:ffff00ff&gt;name\n50&lt;/c&gt;&lt;c:ff0000ff&gt;+5&lt;/c&gt;".
    /// </summary>
    private void SetHexagon(Defines.E_LINEUP eLineUp, int iValue, int iValue2, int iTeamColor, int iKey, ref T3DynamicFont dfont)
    {
        string strMsg = "";
        switch (eLineUp)
        {
        case Defines.E_LINEUP.FIRST:
            strMsg += "<c:ffff00ff>";
            break;
        case Defines.E_LINEUP.SECOND:
            strMsg += "<c:00ffffff>";
            break;
        case Defines.E_LINEUP.THIRD:
            strMsg += "<c:ffffffff>";
            break;
        }
        if (StringData.dicGameText.ContainsKey(iKey))
        {
            // Keys 207 and 211, used for OFF and DEF, keep the value on the name's line after two
            // spaces; every other key puts it on a new line.
            if (iKey == 207 || iKey == 211)
                strMsg += StringData.dicGameText[iKey].GetDesc() + "  {0}</c><c:ff0000ff>+{1}</c>";
            else {
                strMsg += StringData.dicGameText[iKey].GetDesc() + "\n{0}</c><c:ff0000ff>+{1}</c>";
            }
        }
        else
        {
            // Without game text for the key only the numbers are shown, still ending with the
            // closing tags.
            strMsg += "{0}</c><c:ff0000ff>+{1}</c>";
        }
        AMisc.SetTextDynamic(dfont, string.Format(strMsg, iValue, iValue2 + iTeamColor));

    }

    public void SetHexagon(Defines.E_LINEUP eLineUp, List<Defines.STPlayer> listPlayer, Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicTeamColor)
    {                
        // Only players whose formation index for this lineup is below 18 count toward the values.
        List<Defines.STPlayer> listFormation = listPlayer.Where(row => 18 > row.GetTeamFormationIdx(eLineUp) ).ToList();
        var dic = AMiscGame.GetGraph(listFormation);

        var dicPlus = AMiscGame.GetGraphPlus(listFormation);

        // Unlike SetStrength there is no bounds check here, so callers must pass a lineup that has
        // a CStrength entry, as MoveIn does.
        var stStrength = _listStength[(byte)eLineUp];

        #region CreateFonts
        // Each of dic, dicPlus and dicTeamColor must contain all six categories, or the lookup
        // throws.
        SetHexagon(eLineUp, (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF]), (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF]), dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF], 207, ref stStrength._dfontOFF);
        SetHexagon(eLineUp, (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC]), (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC]), dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC], 208, ref stStrength._dfontTEC);
        SetHexagon(eLineUp, (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK]), (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK]), dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK], 212, ref stStrength._dfontGK);
        SetHexagon(eLineUp, (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF]), (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF]), dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF], 211, ref stStrength._dfontDEF);
        SetHexagon(eLineUp, (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN]), (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN]), dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN], 210, ref stStrength._dfontMEN);
        SetHexagon(eLineUp, (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY]), (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY]), dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY], 209, ref stStrength._dfontPHY);
        #endregion

        #region SetHexGraph

        // Points run OFF, TEC, GK, DEF, MEN, PHY; each is base plus bonus plus team color, the
        // same total the matching label shows in two parts, e.g. 50 + 3 + 2 = 55.
        int[] values = new int[] { 
                (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF]) + (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF]) + dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF],
                (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC]) + (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC]) + dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC],
                (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK]) + (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK]) + dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK],
                (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF])+ (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF]) + dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF],
                (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN])+ (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN]) + dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN],
                (int)(dic[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY])+ (int)(dicPlus[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY]) + dicTeamColor[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY],            
            };

        stStrength._HexGraph.gameObject.SetActive(true);
        stStrength._HexGraph.Set(values);
        #endregion
    }
}
