/*
 * Holds fixed message strings for prompts and notifications, plus color names set per rarity.
 */
using UnityEngine;
using UnityEngine.UI;

public static class TextMaster
{
	public static string DISMISS = "将其解雇吗？\r\r";
	public static string ADDPLAYER = "让其成为同伴吗？\r";
	public static string MAXPLAYER = "角色数已最大\r\r\r\r\r\r";

	public static string COLOR_LEGEND = "red";
	public static string COLOR_Rare = "orange";
	public static string COLOR_Magic = "aqua";


}
