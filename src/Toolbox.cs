/*
 * Repeats ★ num times, so 3 gives three stars and 0 or less gives an empty string.
 */
using UnityEngine;

public static class Toolbox
{
	//スター表示
	public static string ConvertNumToStar(int num)
	{
		string str = string.Empty;
		for (int i = 0; i < num; i++) {
			str += "★";
		}

		return str;
	}
}
