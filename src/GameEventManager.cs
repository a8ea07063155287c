/*
 * Links game events to their handlers. Each static event has a Trigger method that raises it, and
 * a null check skips the call when no handler is subscribed, since an event with no handlers is
 * null. Handlers run synchronously, in subscription order, inside the Trigger call, so a handler
 * that triggers another event nests that call; GameController depends on this when it enters the
 * revive menu. Subscribers must remove themselves, because static events keep their handlers
 * alive.
 */
using UnityEngine;

public static class GameEventManager
{
	public delegate void GameEvent();

	public static event GameEvent GameInit;
	public static event GameEvent GameStart;
	public static event GameEvent WaitForRevive;
	public static event GameEvent GameRevived;
	public static event GameEvent GameOver;

	public static event GameEvent SuperPower;
	public static event GameEvent FreezePower;
	public static event GameEvent FreezePowerOver;

	public static event GameEvent SoundOnOff;
	public static event GameEvent CoinUpdate;

	public static event GameEvent GiveVideoAward;
	/// <summary>
	/// Raised by GameController's rewarded-ad listener after a completed video. GameController
	/// answers by raising GameRevived.
	/// </summary>
	public static event GameEvent VideoWatchForRevive;


	public static void TriggerGameInit()
	{
		if (GameInit != null)
		{
			GameInit();
		}
	}

	public static void TriggerGameStart()
	{
		if (GameStart != null)
		{
			GameStart();
		}
	}

	public static void TriggerWaitForRevive()
	{
		if (WaitForRevive != null)
		{
			WaitForRevive();
		}
	}

	public static void TriggerGameRevived()
	{
		if (GameRevived != null)
		{
			GameRevived();
		}
	}

	public static void TriggerGameOver()
	{
		if (GameOver != null)
		{
			GameOver();
		}
	}

	public static void TriggerSuperPower()
	{
		if (SuperPower != null)
		{
			SuperPower();
		}
	}

	public static void TriggerFreezePower()
	{
		if (FreezePower != null)
		{
			FreezePower();
		}
	}
	
	public static void TriggerFreezePowerOver()
	{
		if (FreezePowerOver != null)
		{
			FreezePowerOver();
		}
	}

	public static void TriggerSoundChange()
	{
		if (SoundOnOff != null)
		{
			SoundOnOff();
		}
	}

	public static void TriggerCoinUpdate()
	{
		if (CoinUpdate != null)
		{
			CoinUpdate();
		}
	}

	public static void TriggerGiveVideoAward()
	{
		if (GiveVideoAward != null)
		{
			GiveVideoAward();
		}
	}
	
	public static void TriggerVideoWatchedForRevive()
	{
		if (VideoWatchForRevive != null)
		{
			VideoWatchForRevive();
		}
	}

}
