// Stand-in for the game's server, which cannot be had here: records each request and answers it.
using System.Collections.Generic;
using System.Text.Json.Nodes;

public static class GameServer
{
	public static List<string> requests = new List<string>();

	// "ok", except "match": the requesting user's data sent back as an opponent named "Rival".
	public static string Request(string api, string data)
	{
		requests.Add(api + " " + data);
		if(api != "match") return "ok";
		JsonNode opponent = JsonNode.Parse(data);
		opponent["userName"] = "Rival";
		return opponent.ToJsonString();
	}
}
