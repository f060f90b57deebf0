/*
 * Starts the game and keeps its global state. Start loads the save before initialising the UI and
 * spawning stage units, since both read the loaded data. Update copies gameSpeed into Unity's time
 * scale every frame, and the PvP flags and coroutine run a timed match and return to the stage.
 */
using System.Collections;
using UnityEngine;

public class GameManager : SingletonMono<GameManager>
{
	public float gameSpeed = 1.0f;
	public bool isPvPMode;
	public bool isPauseBattle;
	public bool searchingOpponent;
	const float PVP_BATTLE_TIME = 30.0f;

	// The program's start.
	void Start()
	{
		Singleton<DataManager>.Instance.Load();
		SingletonMono<UIManager>.Instance.Init();
		SingletonMono<UnitManager>.Instance.StartStageBattle();
	}

	void Update()
	{
		// Rewritten every frame, so a time scale set elsewhere lasts one frame; at 2.0
		// WaitForSeconds and tweens run twice as fast.
		Time.timeScale = gameSpeed;
	}

	public bool IsPauseBattle()
	{
		return isPauseBattle;
	}

	public void SetPausePlayBattle(bool pause)
	{
		isPauseBattle = pause;
	}

	public void SetPvPMode(bool pvpMode)
	{
		isPvPMode = pvpMode;
	}

	public float GetGameSpeedFactor()
	{
		return gameSpeed;
	}

	public void StartPvP()
	{
		StartCoroutine(coPvPBattle());
	}

	// The ally wins when its battle power is at least the opponent's.
	IEnumerator coPvPBattle()
	{
		// Scaled time: at gameSpeed 2 the 30 seconds pass in 15 real seconds.
		yield return new WaitForSeconds(PVP_BATTLE_TIME);

		DataManager data = Singleton<DataManager>.Instance;
		// Equal powers count as a win: 30 against 30 adds one to win.
		if(data.userData.GetTotalBattlePower() >= data.opponentUserData.GetTotalBattlePower()) data.userData.win++;
		else data.userData.loose++;
		data.SaveToPrefab();

		// The result is saved before PvP mode ends and the stage units are spawned again.
		SetPvPMode(false);
		SingletonMono<UIManager>.Instance.SetPvPButtonsEnable();
		SingletonMono<UnitManager>.Instance.StartStageBattle();
	}
}
