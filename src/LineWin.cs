/*
 * Holds one line win as an IWin, with its type fixed to LINE and its amount set only at
 * construction.
 */
using UnityEngine;

public class LineWin : IWin
{
	WIN_TYPE type;
	long winAmount;
		
	public LineWin (long winAmount)
	{
		this.type = WIN_TYPE.LINE;
		this.winAmount = winAmount;
	}
	
	public WIN_TYPE getWinType ()
	{
		return type;
	}
	
	public long getWinAmount ()
	{
		return winAmount;
	}

}
