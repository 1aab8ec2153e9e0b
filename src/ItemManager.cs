using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The shop catalogue. Awake reads Resources/Items.txt, one item a line, comma separated, whose
/// first cell is the kind: Weapon, Head, Body or Shoes. Each Load method copies one item into the
/// public fields below, and a name that matches nothing leaves them as they were.
/// </summary>
public class ItemManager : MonoBehaviour {

	public static ItemManager current;

	// Filled by LoadWeapons. typeWeapon is "Twin" or "Single" and typeIdle is zero-based.
	[HideInInspector] public string nameWeapon;
	[HideInInspector] public string nameChar;
	[HideInInspector] public string typeWeapon;
	[HideInInspector] public int typeAni;
	[HideInInspector] public int typeIdle;
	[HideInInspector] public float damage1, damage2, damage3, damage4, damage5;
	[HideInInspector] public float price1, price2, price3, price4, price5;

	// Filled by LoadHeads, LoadBodies and LoadShoes.
	[HideInInspector] public string nameHead, nameHeadChar, idHead;
	[HideInInspector] public float priceHead;
	[HideInInspector] public string nameBody, nameBodyChar, idBody;
	[HideInInspector] public float priceBody;
	[HideInInspector] public string nameShoes, nameShoesChar, idShoes;
	[HideInInspector] public float priceShoes;

	class WeaponData {
		public string name, character, type;
		public int typeAni, typeIdle;
		public float[] damage = new float[5];
		public float[] price = new float[5];
	}

	class ArmourData {
		public string id, name, character;
		public float price;
	}

	// Weapons are keyed by weapon name ("Dagger"), armour by id ("Head1").
	Dictionary<string, WeaponData> weapons = new Dictionary<string, WeaponData> ();
	Dictionary<string, ArmourData> heads = new Dictionary<string, ArmourData> ();
	Dictionary<string, ArmourData> bodies = new Dictionary<string, ArmourData> ();
	Dictionary<string, ArmourData> shoes = new Dictionary<string, ArmourData> ();

	void Awake () {
		current = this;
		TextAsset items = Resources.Load<TextAsset> ("Items");
		if (items == null) {
			Debug.Log ("ItemManager: Resources/Items.txt not found, the shop has no items");
		} else {
			ParseCatalogue (items.text);
		}
	}

	/// <summary>
	/// Blank lines and lines starting with # are skipped. A line with an unknown kind, the wrong
	/// number of cells or a cell that is not a number where one is due is logged and skipped.
	/// </summary>
	void ParseCatalogue (string text) {
		string[] lines = text.Split ('\n');
		for (int i = 0; i < lines.Length; i++) {
			string line = lines [i].Trim ();
			if (line == string.Empty || line.StartsWith ("#")) {
				continue;
			}
			string[] cells = line.Split (',');
			for (int c = 0; c < cells.Length; c++) {
				cells [c] = cells [c].Trim ();
			}
			bool read = false;
			switch (cells [0]) {
			case "Weapon":
				read = ReadWeapon (cells);
				break;
			case "Head":
				read = ReadArmour (cells, heads);
				break;
			case "Body":
				read = ReadArmour (cells, bodies);
				break;
			case "Shoes":
				read = ReadArmour (cells, shoes);
				break;
			}
			if (!read) {
				Debug.Log ("ItemManager: skipped line " + (i + 1) + " of Items.txt: " + line);
			}
		}
	}

	// Weapon,name,character,type,typeAni,typeIdle,damage1..damage5,price1..price5
	bool ReadWeapon (string[] cells) {
		if (cells.Length != 16 || (cells [3] != "Twin" && cells [3] != "Single")) {
			return false;
		}
		WeaponData data = new WeaponData ();
		data.name = cells [1];
		data.character = cells [2];
		data.type = cells [3];
		if (!int.TryParse (cells [4], NumberStyles.Integer, CultureInfo.InvariantCulture, out data.typeAni)
			|| !int.TryParse (cells [5], NumberStyles.Integer, CultureInfo.InvariantCulture, out data.typeIdle)) {
			return false;
		}
		for (int level = 0; level < 5; level++) {
			if (!ReadNumber (cells [6 + level], out data.damage [level])
				|| !ReadNumber (cells [11 + level], out data.price [level])) {
				return false;
			}
		}
		weapons [data.name] = data;
		return true;
	}

	// Head|Body|Shoes,id,name,character,price
	bool ReadArmour (string[] cells, Dictionary<string, ArmourData> table) {
		if (cells.Length != 5) {
			return false;
		}
		ArmourData data = new ArmourData ();
		data.id = cells [1];
		data.name = cells [2];
		data.character = cells [3];
		if (!ReadNumber (cells [4], out data.price)) {
			return false;
		}
		table [data.id] = data;
		return true;
	}

	bool ReadNumber (string cell, out float number) {
		return float.TryParse (cell, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
	}

	/// <summary>
	/// Takes a shop item name such as "Dagger Level 3": the weapon is the part before " Level",
	/// and all five levels are filled, the caller picking its own.
	/// </summary>
	public void LoadWeapons (string name) {
		if (name == null) {
			return;
		}
		int levelAt = name.IndexOf (" Level");
		string weapon = levelAt >= 0 ? name.Substring (0, levelAt) : name;
		WeaponData data;
		if (!weapons.TryGetValue (weapon, out data)) {
			return;
		}
		nameWeapon = data.name;
		nameChar = data.character;
		typeWeapon = data.type;
		typeAni = data.typeAni;
		typeIdle = data.typeIdle;
		damage1 = data.damage [0];
		damage2 = data.damage [1];
		damage3 = data.damage [2];
		damage4 = data.damage [3];
		damage5 = data.damage [4];
		price1 = data.price [0];
		price2 = data.price [1];
		price3 = data.price [2];
		price4 = data.price [3];
		price5 = data.price [4];
	}

	public void LoadHeads (string id) {
		ArmourData data = FindArmour (heads, id);
		if (data == null) {
			return;
		}
		nameHead = data.name;
		nameHeadChar = data.character;
		idHead = data.id;
		priceHead = data.price;
	}

	public void LoadBodies (string id) {
		ArmourData data = FindArmour (bodies, id);
		if (data == null) {
			return;
		}
		nameBody = data.name;
		nameBodyChar = data.character;
		idBody = data.id;
		priceBody = data.price;
	}

	public void LoadShoes (string id) {
		ArmourData data = FindArmour (shoes, id);
		if (data == null) {
			return;
		}
		nameShoes = data.name;
		nameShoesChar = data.character;
		idShoes = data.id;
		priceShoes = data.price;
	}

	ArmourData FindArmour (Dictionary<string, ArmourData> table, string id) {
		ArmourData data;
		if (id == null || !table.TryGetValue (id, out data)) {
			return null;
		}
		return data;
	}
}
