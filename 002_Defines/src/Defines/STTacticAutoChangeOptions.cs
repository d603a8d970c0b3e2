/*
 * Holds automatic change settings; the constructor creates an empty change-set list so callers can
 * add entries without a null check.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Defines
{
    /// <summary> 자동교체 설정 </summary>
    public class STTacticAutoChangeOptions
    {
        public int _iIsAllOptionEnable;
        public List<vsmMatchFormation.PLAYER_AUTO_CHANGE_SET> _listChangeSet;

        public STTacticAutoChangeOptions()
        {
            _listChangeSet = new List<vsmMatchFormation.PLAYER_AUTO_CHANGE_SET>();
        }
    }

}
