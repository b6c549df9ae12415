/*
 * Flat save records with short field names, and a SaveGamedata that converts between them and live
 * Player and Equip objects. The list constructor flattens players and equipment for saving, while
 * Players() and Equips() rebuild them. Soul equipment is stored by name and base stats, while
 * other equipment is stored by database id with rarity, uprate and effect IDs, then regenerated
 * through GameManager.instance.equipDatabase. Equips() therefore needs that database to be ready.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSavedata{
	public int id;
	public string nm;
	public int lv;
	public int ce;
	public int hp;
	public int atk;
	public int def;
	public double gd;
	public double ev;
	public string race;
	public string img;
	public int pot;
	public int pos;
	public List<string> attr;
	public double hpur;
	public double aur;
	public double dur;
	public int asi;
    public int on;
}
public class EquipSavedata{
	public int id;
	public int pid;
	public int rty;
	public double ur;
	public int fav;

	/// <summary>
	/// Starts as an empty list so the saving constructor can add effect IDs straight away.
	/// </summary>
	public List<int> efs = new List<int>();
}

public class SoulEquipSaveddata{
	public int pid;
	public string nm;
	public int hp;
	public int atk;
	public int def;
	public int fav;
}

public class SaveGamedata{
	public List<PlayerSavedata> pds;
	public List<EquipSavedata> eqs;

	public List<SoulEquipSaveddata> sos;

	/// <summary>
	/// The fields from here down are left at their defaults by the list constructor.
	/// </summary>
	public List<int> cpi;
	public int pid;
	public int mny;

	public List<int> souls;
	public int st;
	public int stp;
	public string tm;
	public string rtm;
	public List<int> sl;

	public float bgm;
	public float se;

	public int gst;
	public int ast;

	public SaveGamedata(){}

	public SaveGamedata(List<Player> players, List<Equip> equips){
		this.pds = new List<PlayerSavedata>();
		foreach(Player p in players){
			PlayerSavedata psd = new PlayerSavedata();
			psd.id = p.Id;
			psd.nm = p.Name;
			psd.lv = p.Level;
			psd.ce = p.CurrentExp;
			psd.hp = p.HP;
			psd.atk = p.ATK;
			psd.def = p.DEF;
			psd.gd = p.Guard;
			psd.ev = p.Evade;
			psd.race = p.Race;
			psd.img = p.Image;
			psd.pot = p.Potential;
			psd.pos = p.Position;
			psd.attr = p.Attribute;
			psd.hpur = p.hpUprate;
			psd.aur = p.atkUprate;
			psd.dur = p.defUprate;
			// Stores only the active skill's ID, so activeSkill must not be null here.
			psd.asi = p.activeSkill.ID;
			pds.Add(psd);
		}


		this.eqs = new List<EquipSavedata>();
		this.sos = new List<SoulEquipSaveddata>();
		foreach(Equip e in equips){
			// Soul equipment goes to sos and all other kinds go to eqs; favorite is saved as 1 or
			// 0.
			if(e.kind == Equip.Kind.Soul){
				SoulEquipSaveddata soulSave = new SoulEquipSaveddata();
				soulSave.pid = e.EquipPlayerID;
				soulSave.nm = e.Name;
				soulSave.hp = e.BaseHP;
				soulSave.atk = e.BaseATK;
				soulSave.def = e.BaseDEF;
				soulSave.fav = e.IsFavorite ? 1 : 0;
				sos.Add(soulSave);
			}else{
				EquipSavedata epd = new EquipSavedata();
				epd.id = e.ID;
				epd.pid = e.EquipPlayerID;
				epd.rty = (int)e.rarity;
				epd.ur = e.Uprate;
				epd.fav = e.IsFavorite ? 1 : 0;
				foreach(EquipEffect ee in e.effects){
					epd.efs.Add(ee.ID);
				}
				eqs.Add(epd);
			}


		}
	}

	public List<Player> Players(){
		List<Player> res= new List<Player>();
		foreach(PlayerSavedata psd in pds){
			res.Add(new Player(psd));
		}
		return res;
	}

	public List<Equip> Equips(){
		List<Equip> res= new List<Equip>();
		foreach(EquipSavedata esd in eqs){
			// The equipment is regenerated from its database id, and the saved owner, rarity,
			// uprate and favorite flag are then written over it.
			Equip e = GameManager.instance.equipDatabase.GenerateById(esd.id);
			e.EquipPlayerID = esd.pid;
			e.rarity = (Equip.Rarity)esd.rty;
			e.Uprate = esd.ur;

			// Any stored value other than 1 loads as not favorite.
			if (esd.fav == 1) {
				e.IsFavorite = true;
			}else{
				e.IsFavorite = false;
			}

			foreach(int i in esd.efs){
				// Each saved effect ID is turned back into an EquipEffect through the database, in
				// its saved order.
				e.effects.Add(GameManager.instance.equipDatabase.GenerateEffectByID(i));
			} 

			res.Add(e);
		}

		// Soul equipment is appended after all regular equipment, so the returned order groups the
		// two kinds rather than keeping the order they had when saved.
		foreach(SoulEquipSaveddata soulSave in this.sos){
			bool isFavorite = false;
			if(soulSave.fav == 1){
				isFavorite = true;
			}
			res.Add(new Equip(soulSave.nm, soulSave.hp, soulSave.atk, soulSave.def, isFavorite, soulSave.pid));
		}
		return res;
	}
}
