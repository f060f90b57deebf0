/*
 * A PvP list item that starts an opponent search. A click is ignored during a match or a pending
 * search; otherwise it marks the search, shows Searching and asks WWWManager for a match.
 */
using UnityEngine;

public class PvPItemButton : MonoBehaviour
{
	public UILabel label;

	public void OnClickMatch()
	{
		GameManager game = SingletonMono<GameManager>.Instance;
		if(game.isPvPMode || game.searchingOpponent) return;

		// Set before the request, so another click during the search is refused.
		game.searchingOpponent = true;
		label.text = Locale.Text("Searching");
		SingletonMono<WWWManager>.Instance.SearchOpponent(this);
	}

	public void SetDisable()
	{
		GetComponent<UIButton>().isEnabled = false;
		label.text = Locale.Text("Match");
	}

	public void SetEnable()
	{
		GetComponent<UIButton>().isEnabled = true;
		label.text = Locale.Text("Match");
	}

	public void SetBattleButton()
	{
		label.text = Locale.Text("Battle");
	}
}
