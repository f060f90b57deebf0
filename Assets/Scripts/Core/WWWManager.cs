/*
 * Sends the game's requests through GameServer.Request: gift use, ad logs, saves and the PvP
 * match. SearchOpponent waits for the answer, stores it as opponentUserData, loads its portrait,
 * shows its name and opens the PvP container for the clicked item.
 */
using UnityEngine;

// The client of the game's server.
public class WWWManager : SingletonMono<WWWManager>
{
	public void SendConsumeGift()
	{
		GameServer.Request("consumeGift", Singleton<DataManager>.Instance.userData.userName);
	}

	public void ADLog(AssetType type)
	{
		GameServer.Request("adLog", type.ToString());
	}

	public void SaveUserData(UserData data)
	{
		GameServer.Request("saveUserData", JsonUtility.ToJson(data));
	}

	public void SearchOpponent(PvPItemButton item)
	{
		DataManager data = Singleton<DataManager>.Instance;
		// The player's own data is sent, and the answer is parsed into a new UserData.
		data.opponentUserData = JsonUtility.FromJson<UserData>(GameServer.Request("match", JsonUtility.ToJson(data.userData)));
		data.opponentUserData.LoadPortrait();
		SingletonMono<UIManager>.Instance.opponentName.text = data.opponentUserData.userName;
		SingletonMono<UIManager>.Instance.ShowPvPContainer(item);
	}
}
