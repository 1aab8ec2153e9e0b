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
		// Blank lines and lines starting with # are skipped.
		foreach (string line in Resources.Load<TextAsset> ("Items").text.Split ('\n')) {
			string[] cells = line.Trim ().Split (',');
			switch (cells [0]) {
			case "Weapon":
				ReadWeapon (cells);
				break;
			case "Head":
				ReadArmour (cells, heads);
				break;
			case "Body":
				ReadArmour (cells, bodies);
				break;
			case "Shoes":
				ReadArmour (cells, shoes);
				break;
			}
		}
	}

	// Weapon,name,character,type,typeAni,typeIdle,damage1..damage5,price1..price5
	void ReadWeapon (string[] cells) {
		WeaponData data = new WeaponData ();
		data.name = cells [1];
		data.character = cells [2];
		data.type = cells [3];
		data.typeAni = int.Parse (cells [4]);
		data.typeIdle = int.Parse (cells [5]);
		for (int level = 0; level < 5; level++) {
			data.damage [level] = float.Parse (cells [6 + level], CultureInfo.InvariantCulture);
			data.price [level] = float.Parse (cells [11 + level], CultureInfo.InvariantCulture);
		}
		weapons [data.name] = data;
	}

	// Head|Body|Shoes,id,name,character,price
	void ReadArmour (string[] cells, Dictionary<string, ArmourData> table) {
		ArmourData data = new ArmourData ();
		data.id = cells [1];
		data.name = cells [2];
		data.character = cells [3];
		data.price = float.Parse (cells [4], CultureInfo.InvariantCulture);
		table [data.id] = data;
	}

	/// <summary>
	/// Takes a shop item name such as "Dagger Level 3": the weapon is the part before " Level",
	/// and all five levels are filled, the caller picking its own.
	/// </summary>
	public void LoadWeapons (string name) {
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
		table.TryGetValue (id, out data);
		return data;
	}
}
