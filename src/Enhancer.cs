/*
 * Extension helpers for picking a random element, formatting numbers with group separators,
 * wrapping text in Unity rich-text color tags, and copying objects deeply through binary
 * serialization.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Enhancer
{

	public const string COLOR_EQUIP_MAGIC = "#00ffffa0";
	
	private static readonly System.Random rand = new System.Random();

	/// <summary>
	/// Single-pass draw: the k-th element replaces the pick with chance 1/k, so with 3 elements the
	/// third wins 1/3 and the second survives as 1/2·2/3 = 1/3; an empty sequence returns
	/// default(T).
	/// </summary>
	public static T Random<T>(this System.Collections.Generic.IEnumerable<T> arg)
	{
		T current = default(T);
		int count = 0;
		foreach (T element in arg)
		{
			count++;
			if (rand.Next(count) == 0)
			{
				current = element;
			}
		}
		return current;
	}

	public static T Random<T>(this System.Collections.Generic.IEnumerable<T> arg, int randId)
	{
		T current = default(T);
		int count = 0;
		foreach (T element in arg)
		{
			count++;
			if (rand.Next(count) == 0)
			{
				current = element;
			}
		}
		return current;
	}

	//10000 -> 10,000
	public static string WithComma(this object self)
	{
		// The 0 placeholder keeps zero as "0", and the group separator follows the current
		// culture.
		return string.Format("{0:#,##0}", self);
	}

	public static string WithColor(this string self, string color){
		return "<color=" + color + ">" + self + "</color>";
	}

	public static object DeepCopy(this object target) {
		object result;
		var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		var ms = new System.IO.MemoryStream();
		try {
			// オブジェクトをバイナリへドンと変換
			bf.Serialize(ms, target);
			// The stream must be rewound after Serialize or Deserialize would start reading at its
			// end; types in the graph must be serializable, or Serialize throws.
			ms.Position = 0;
			// バイナリからオブジェクトへ変換
			result = bf.Deserialize(ms);
		}
		finally {
			ms.Close();
		}
		return result;
	}
}
