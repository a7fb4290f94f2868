/*
 * Holds one winning line's result (the line number, the winning symbols as Vector2 values, the win
 * amount and the symbol type), all set once in the constructor and read-only from outside
 * afterwards.
 */
using System.Collections.Generic;

public class LineWinData {
	//
	// Constructors
	//
	public LineWinData (int winningLine, List<UnityEngine.Vector2> winningSymbols, long winAmount, OddsData.SYMBOLS symbolType)
	{
		this.symbolType = symbolType;
		this.winAmount = winAmount;
		this.winningLine = winningLine;
		// The caller's list is stored by reference, not copied, so later changes to it show up
		// here.
		this.winningSymbols = winningSymbols;
	}

	private long _winAmount;
	private int _winningLine;
	private OddsData.SYMBOLS _symbolType;
	private List<UnityEngine.Vector2> _winningSymbols;

	//
	// Properties
	//
	public long winAmount {
		get {
			return this._winAmount;
		}
		private set {
			this._winAmount = value;
		}
	}
	
	public int winningLine {
		get {
			return this._winningLine;
		}
		private set {
			this._winningLine = value;
		}
	}
	
	public OddsData.SYMBOLS symbolType {
		get {
			return this._symbolType;
		}
		private set {
			this._symbolType = value;
		}
	}
	
	public List<UnityEngine.Vector2> winningSymbols {
		get {
			return this._winningSymbols;
		}
		private set {
			this._winningSymbols = value;
		}
	}
}
