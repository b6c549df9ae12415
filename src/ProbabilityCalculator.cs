/*
 * Draws random numbers for loot and rarity rolls: each roll reseeds Unity's shared Random from
 * four cryptographic bytes, then maps the value in [0,1] onto outcomes through cumulative
 * thresholds.
 */
using UnityEngine;

using System;
using System.Security.Cryptography;

public static class ProbabilityCalculator {

	private const double RARE1 = 0.5;
	private const double RARE2 = 0.2;
	private const double RARE3 = 0.02;

    public static double GetRandomValue() {
		byte[] buff = new byte[4];
		RNGCryptoServiceProvider csp = new RNGCryptoServiceProvider();
		csp.GetBytes(buff);

		int seed = BitConverter.ToInt32(buff, 0);
		// Reseeding changes the global Random state seen by any other code that uses
		// UnityEngine.Random.
		UnityEngine.Random.seed = seed;

		return UnityEngine.Random.value;
	}

	public static bool Judge(double probability){		
		// Returns true when the roll is at most probability, so 0.3 succeeds about 30% of the
		// time.
		if(GetRandomValue() > probability){
			return false;
		}
		return true;
	}

	public static Equip.Rarity DecideEquipRarity(){
		double val = GetRandomValue ();
		// The thresholds are tested from smallest up, so a roll of 0.1 misses 0.02 but is under
		// 0.2 and gives Rare; overall Legend is 2%, Rare 18%, Magic 30% and Normal 50%.
		if (val < RARE3) {
			return Equip.Rarity.Legend;
		} else if (val < RARE2) {
			return Equip.Rarity.Rare;
		}else if (val < RARE1) {
			return Equip.Rarity.Magic;
		}else{
			return Equip.Rarity.Normal;
		}
	}

	public static int NormalTreasureType(){
		double val = GetRandomValue ();

		// Gives 2 for 8% of rolls, 1 for 17% and 0 for the remaining 75%.
		if (val < 0.08) {
			return 2;
		}else if(val < 0.25){
			return 1;
		}else{
			return 0;
		}
	}

	public static int BossTreasureType(){
		double val = GetRandomValue ();

		if (val < 0.3) {
			return 2;
		} else{
			return 1;
		}
	}

	public static int DecideRarityForEquipEffect(){
		double val = GetRandomValue ();

		if (val < 0.05) {
			return 3;
		}else if(val < 0.25){
			return 2;
		}else{
			return 1;
		}
	}
	public static int DecideRarityForAttributeWeak(){
		double val = GetRandomValue ();
		if(val < 0.4){
			return 2;
		}

		return 1;
	}

	public static int DecideRarityForAttributeNormal(){
		double val = GetRandomValue ();
		if(val < 0.05){
			return 3;
		}else if(val < 0.4){
			return 2;
		}

		return 1;
	}
	public static int DecideRarityForAttributeStrong(){
		double val = GetRandomValue ();
		if(val < 0.9){
			return 2;
		}

		return 3;
	}
}
