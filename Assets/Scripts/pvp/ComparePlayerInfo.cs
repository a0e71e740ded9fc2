/*
 * Sorts players marked in game ahead of those not in game; any other pair compares as equal.
 */
using System.Collections;
using System.Collections.Generic;

public class ComparePlayerInfo : IComparer<BriefPlayersInfo>
{
	public ComparePlayerInfo(){}
	
    public int Compare(BriefPlayersInfo info1, BriefPlayersInfo info2)
    {
        if(info1.inGame && info2.inGame == false)
        {
            return -1;
        }
        if(info1.inGame == false && info2.inGame)
        {
            return 1;
        }
        return 0;
    }
}
