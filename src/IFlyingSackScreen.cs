/*
 * The flying sack takes its coin amount and bet, a coin target and a close action, then
 * StartMoving.
 */
using System;
using UnityEngine;

public interface IFlyingSackScreen
{
	void informAboutCoinTargetPosition(Vector3 targetPosition);
	void StartMoving();
	void setOnClosedAction(Action<long, bool> action);
	void setInitialCoinAmount(long coinAmount, int totalBet);
}
